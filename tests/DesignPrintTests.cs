/*
 * Exercises the event-driven Design and Print paths, where the caller's DefineVariables and
 * DefineFields handlers fill ll.Variables and ll.Fields instead of a bound data source. List
 * printing raises DefineFields once per line until a handler sets IsLastRecord, and label printing
 * raises DefineVariables once per label. The tests count events, printed lines, progress values
 * and page files, and read back the project file that Design saves.
 */
using System.Collections;
using System.IO;
using Xunit;
using evrilix.ListLabel9;

public class DesignPrintTests
{
    [Fact]
    public void DesignDefinesInDesignModeAndSavesTheProjectWithTheDefinedNames()
    {
        ListLabel ll = Reports.New(LlProject.List);
        object userData = new object();
        int raised = 0;
        ll.DefineVariables += delegate(object sender, DefineElementsEventArgs e)
        {
            Assert.True(e.IsDesignMode);
            Assert.Same(userData, e.UserData);
            ll.Variables.Add("Customer", "Smith");
            raised++;
        };
        ll.DefineFields += delegate(object sender, DefineElementsEventArgs e)
        {
            Assert.True(e.IsDesignMode);
            ll.Fields.Add("Item", "Pen");
            ll.Fields.Add("Price", 1.5);
            raised++;
        };

        ll.Design(userData);
        ll.Design(userData);

        // Each Design call raises DefineVariables and DefineFields once: 2 calls × 2 events = 4.
        Assert.Equal(4, raised);
        // Running Design twice still leaves one Text line for the variable and one Table line
        // listing both fields.
        Assert.Equal(new string[] { "Text\tCustomer\tCustomer", "Table\tTable\tItem\tPrice" }, File.ReadAllLines(ll.AutoProjectFile));
    }

    [Fact]
    public void FieldsAnswerIsUsedFromTheLoadedProject()
    {
        ListLabel ll = Reports.New(LlProject.List, "Table\tTable\tItem\t\"Later: \"");
        ll.Fields.Add("Item", "Pen");
        ll.Fields.Add("Total", 3);
        ll.Variables.Add("Item", "x");
        ll.Design();
        ll.Fields.Add("Later", "y");

        Hashtable used = new Hashtable();
        foreach (Field f in ll.Fields)
            used[f.Name] = f.IsUsed();
        // Item and Total, defined before Design, report used. Later, added afterwards, does not,
        // even though its name appears inside the quoted text in the project line.
        Assert.Equal(true, used["Item"]);
        Assert.Equal(true, used["Total"]);
        Assert.Equal(false, used["Later"]);
        foreach (Variable v in ll.Variables)
            Assert.True(v.IsUsed());
        ll.Fields.Clear();
        Assert.Empty(ll.Fields);
    }

    [Fact]
    public void AnEmptyProjectFileNameIsAUserAbortAndAMissingProjectAnError()
    {
        ListLabel ll = Reports.New(LlProject.List);
        string file = ll.AutoProjectFile;
        ll.AutoProjectFile = "";
        // An empty AutoProjectFile makes Design throw the user-abort exception.
        Assert.Throws<LL_User_Aborted_Exception>(delegate { ll.Design(); });
        ll.AutoProjectFile = file;
        // With the name restored, Print fails with ListLabelException because the file does not
        // exist yet.
        ListLabelException error = Assert.Throws<ListLabelException>(delegate { ll.Print(); });
        Assert.Equal("Print failed: the project file was not found", error.Message);
    }

    [Fact]
    public void ListPrintGivesEveryRecordOnThePagesUntilIsLastRecord()
    {
        ListLabel ll = Reports.New(LlProject.List, "Text\tTitle\tTitle", "Table\tTable\tNo");
        int records = 0, options = 0, variables = 0;
        ArrayList lines = Reports.BodyLines(ll), meter = new ArrayList();
        ll.DefinePrintOptions += delegate { options++; };
        ll.DefineVariables += delegate(object sender, DefineElementsEventArgs e)
        {
            Assert.False(e.IsDesignMode);
            ll.Variables.Add("Title", "Numbers");
            variables++;
        };
        ll.DefineFields += delegate(object sender, DefineElementsEventArgs e)
        {
            ll.Fields.Add("No", records);
            e.ProgressPercent = records;
            // ProgressPercent is set before the increment, so the calls report 0 to 79 and
            // meter[79] is 79. The 80th call sets IsLastRecord, which ends the list after 80
            // lines.
            e.IsLastRecord = ++records == 80;
        };
        ll.InfoMeter += delegate(object sender, InfoMeterEventArgs e) { meter.Add(e.ProgressPercent); };

        ll.Print();

        // DefinePrintOptions and DefineVariables run once per print job, not once per line.
        Assert.Equal(1, options);
        Assert.Equal(1, variables);
        Assert.Equal(80, records);
        Assert.Equal(80, lines.Count);
        for (int i = 0; i < lines.Count; i++)
            Assert.Equal(i, lines[i]);
        Assert.Equal(79, meter[79]);
        // 80 lines fill two pages, and each page file must exist on disk.
        Assert.Equal(2, ll.Core.PageFiles.Length);
        Assert.All(ll.Core.PageFiles, delegate(string page) { Assert.True(File.Exists(page)); });
    }

    [Fact]
    public void ListPrintWithoutAFieldsHandlerPrintsOneLine()
    {
        // With no DefineFields handler, the fields already in ll.Fields print as a single line.
        ListLabel ll = Reports.New(LlProject.List, "Table\tTable\tNo");
        ll.Fields.Add("No", 1);
        ArrayList lines = Reports.BodyLines(ll);
        ll.Print();
        Assert.Single(lines);
    }

    [Fact]
    public void LabelPrintPrintsALabelPerDefineVariablesSeveralToAPage()
    {
        ListLabel ll = Reports.New(LlProject.Label, "Text\tName\tName");
        int records = 0, labels = 0;
        ll.DefineVariables += delegate(object sender, DefineElementsEventArgs e)
        {
            ll.Variables.Add("Name", "Label " + records);
            // The 12th call marks the last record, giving 12 labels.
            e.IsLastRecord = ++records == 12;
        };
        ll.DrawObject += delegate(object sender, DrawObjectEventArgs e)
        {
            if (e.IsBeforePaint)
                labels++;
        };
        ll.Print();
        Assert.Equal(12, labels);
        // The 12 labels fit on two pages, so several labels share a page.
        Assert.Equal(2, ll.Core.PageFiles.Length);
    }
}
