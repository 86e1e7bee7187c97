/*
 * Checks how ListLabel's variable collection defines values on the engine and which field type
 * each value gets, read back through ll.Core.GetVariableType. On enumeration, values come back as
 * strings, except handle values, which are kept as they are; null and DBNull become empty text.
 * User-object variables keep their handlers in dictionaries keyed by the lower-cased name.
 */
using System;
using System.Collections;
using Xunit;
using evrilix.ListLabel9;

public class VariableTests
{
    [Fact]
    public void VariablesAreDefinedOnTheEngineEnumeratedAndCleared()
    {
        ListLabel ll = new ListLabel();
        ll.Variables.Add("Customer", "Smith");
        ll.Variables.Add("Amount", 12.5);
        ll.Variables.Add("Due", "2026-12-24", LlFieldType.Date);
        // An explicit type overrides the inferred one, and with Drawing_hBitmap the IntPtr is kept
        // as it is instead of being turned into text.
        ll.Variables.Add("Logo", new IntPtr(42), LlFieldType.Drawing_hBitmap);

        Hashtable values = new Hashtable();
        foreach (Variable v in ll.Variables)
            values[v.Name] = v.Value;
        Assert.Equal(4, values.Count);
        Assert.Equal("Smith", values["Customer"]);
        Assert.Equal("12.5", values["Amount"]);
        Assert.Equal(new IntPtr(42), values["Logo"]);
        Assert.Equal(LlFieldType.Text, ll.Core.GetVariableType("Customer"));
        Assert.Equal(LlFieldType.Date, ll.Core.GetVariableType("Due"));
        Assert.Equal(LlFieldType.Drawing_hBitmap, ll.Core.GetVariableType("Logo"));

        ll.Variables.Clear();
        Assert.Empty(ll.Variables);
        // After Clear, the engine reports type 0 for a removed name.
        Assert.Equal((LlFieldType)0, ll.Core.GetVariableType("Customer"));
    }

    [Fact]
    public void DotNetValuesMapToTheirFieldTypes()
    {
        ListLabel ll = new ListLabel();
        // Each value lines up with the type at the same index: int, decimal, byte and long map to
        // Numeric, DateTime to Date and bool to Boolean, while null, DBNull and Guid fall back to
        // Text.
        object[] values = { "text", 3, 2.5m, (byte)1, 7L, new DateTime(2026, 1, 2), true, null, DBNull.Value, Guid.Empty };
        LlFieldType[] types = { LlFieldType.Text, LlFieldType.Numeric, LlFieldType.Numeric, LlFieldType.Numeric, LlFieldType.Numeric,
            LlFieldType.Date, LlFieldType.Boolean, LlFieldType.Text, LlFieldType.Text, LlFieldType.Text };
        for (int i = 0; i < values.Length; i++)
        {
            ll.Variables.Add("V" + i, values[i]);
            Assert.Equal(types[i], ll.Core.GetVariableType("V" + i));
        }
        Hashtable defined = new Hashtable();
        foreach (Variable v in ll.Variables)
            defined[v.Name] = v.Value;
        Assert.Equal("", defined["V7"]);
        Assert.Equal("", defined["V8"]);
        Assert.Equal("True", defined["V6"]);
    }

    [Fact]
    public void UserObjectHandlersAreKeyedByTheLowerCasedName()
    {
        ListLabel ll = new ListLabel();
        DrawUserObjectHandler first = delegate { };
        DrawUserObjectHandler second = delegate { };
        EditUserObjectHandler edit = delegate { };
        ll.Variables.AddUserObject("Logo", "a", first, null);
        // This name differs from the first only in case, so its handler replaces the first under
        // "logo" and the collection still holds one entry; the engine keeps the two names apart,
        // with Logo as the plain type and LOGO as the dialog type.
        ll.Variables.AddUserObject("LOGO", "b", second, edit);
        // The boolean overload picks the type directly: true gives the dialog type and false the
        // plain one.
        ll.Variables.AddUserObject("Stamp", "", true);
        ll.Variables.AddUserObject("Seal", "", false);

        Assert.Single(ll.UserObjects);
        Assert.Same(second, ll.UserObjects["logo"]);
        Assert.Same(edit, ll.UserObjectsDialogs["logo"]);
        Assert.Equal(LlFieldType.Drawing_UserObject, ll.Core.GetVariableType("Logo"));
        Assert.Equal(LlFieldType.Drawing_UserObject_Dialog, ll.Core.GetVariableType("LOGO"));
        Assert.Equal(LlFieldType.Drawing_UserObject_Dialog, ll.Core.GetVariableType("Stamp"));
        Assert.Equal(LlFieldType.Drawing_UserObject, ll.Core.GetVariableType("Seal"));
    }
}
