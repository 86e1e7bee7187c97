/*
 * Tests designer functions and designer objects registered on a ListLabel component. The Function
 * helper builds a DesignerFunction with one named parameter per given type. Each test attaches
 * CheckFunctionSyntax, EvaluateFunction or the object events, runs Design and then Print on the
 * same project file, and compares what the handlers recorded, the errors raised through
 * EvaluateError, ll.Core.Log and the saved project lines.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using Xunit;
using evrilix.ListLabel9;

public class DesignerExtensionTests
{
    /// <summary>
    /// Parameters are named "parameter 0", "parameter 1" and so on; the array length fixes the
    /// argument count that calls are checked against, as in "Positive takes 1 parameters, not 2".
    /// </summary>
    static DesignerFunction Function(string name, params LlParamType[] types)
    {
        DesignerFunction function = new DesignerFunction();
        function.FunctionName = name;
        function.Parameters = new DesignerFunctionParameter[types.Length];
        for (int i = 0; i < types.Length; i++)
            function.Parameters[i] = new DesignerFunctionParameter(types[i], "parameter " + i);
        return function;
    }

    [Fact]
    public void AFunctionCalledInAProjectIsCheckedInTheDesignerAndEvaluatedAtPrint()
    {
        // Show wraps Twice, so Show receives Twice's result: Amount 2.5 doubled gives 5, recorded
        // as "shown 5".
        ListLabel ll = Reports.New(LlProject.List, "Text\tDoubled\tShow(Twice(Amount))");
        ll.Variables.Add("Amount", 2.5);
        DesignerFunction twice = Function("Twice", LlParamType.Double);
        DesignerFunction show = Function("Show", LlParamType.String);
        ArrayList seen = new ArrayList();
        // The check records the runtime type of its argument, which is expected to be Double, as
        // the parameter type declares.
        twice.CheckFunctionSyntax += delegate(object sender, CheckFunctionSyntaxEventArgs e) { seen.Add("check " + e.Name + " " + e.Parameters[0].GetType().Name); };
        twice.EvaluateFunction += delegate(object sender, EvaluateFunctionEventArgs e) { e.ResultValue = 2 * (double)e.Parameters[0]; };
        show.EvaluateFunction += delegate(object sender, EvaluateFunctionEventArgs e) { seen.Add("shown " + e.Parameters[0]); };
        ll.DesignerFunctions.Add(twice);
        ll.DesignerFunctions.Add(show);

        ll.Design();
        // In the designer, Twice's syntax check is recorded and Show still evaluates; at print
        // only the evaluation appears, so checks are expected during Design only.
        Assert.Equal(new object[] { "check Twice Double", "shown 5" }, seen.ToArray());
        seen.Clear();
        ll.Print();
        Assert.Equal(new object[] { "shown 5" }, seen.ToArray());
    }

    [Fact]
    public void FailedChecksAndBadCallsRaiseEvaluateError()
    {
        // The five project lines each hit one case: a check that rejects -1, too many arguments, a
        // string where a Double is expected, an unknown function, and a valid call whose
        // evaluation reports an error.
        ListLabel ll = Reports.New(LlProject.List,
            "Text\tA\tPositive(Minus)", "Text\tB\tPositive(1, 2)", "Text\tC\tPositive(\"abc\")", "Text\tD\tNowhere(1)", "Text\tE\tPositive(3)");
        ll.Variables.Add("Minus", -1);
        DesignerFunction positive = Function("Positive", LlParamType.Double);
        positive.CheckFunctionSyntax += delegate(object sender, CheckFunctionSyntaxEventArgs e)
        {
            if ((double)e.Parameters[0] < 0)
                e.ErrorText = "Positive needs a positive number";
        };
        // Setting ErrorText during evaluation turns the call into an EvaluateError at print
        // instead of a result.
        positive.EvaluateFunction += delegate(object sender, EvaluateFunctionEventArgs e) { e.ErrorText = "no result for " + e.Parameters[0]; };
        ll.DesignerFunctions.Add(positive);
        ArrayList errors = new ArrayList();
        ll.EvaluateError += delegate(object sender, ExpressionErrorEventArgs e) { errors.Add(e.ErrorText); };

        ll.Design();

        // Only the first four errors are compared, in project order, so the valid call E stays out
        // of the range.
        Assert.Equal(new object[] {
            "Positive needs a positive number", "Positive takes 1 parameters, not 2", "Parameter 1 of Positive is not of type Double",
            "Unknown function 'Nowhere'" }, errors.GetRange(0, 4).ToArray());
        errors.Clear();
        ll.Print();
        Assert.Contains("no result for 3", errors.ToArray());
    }

    [Fact]
    public void ADesignerObjectIsCreatedEditedAndDrawnWithItsEditedState()
    {
        // No project lines are written, so the designer starts from an empty project and the
        // created object is what gets saved.
        ListLabel ll = Reports.New(LlProject.List);
        DesignerObject chart = new DesignerObject();
        chart.ObjectName = "Chart";
        ArrayList seen = new ArrayList();
        chart.CreateDesignerObject += delegate(object sender, CreateDesignerObjectEventArgs e)
        {
            seen.Add("create " + e.Name);
            // The state set on creation is handed to the edit event, and the edited state is what
            // both the draw event and the saved project line carry.
            e.State = "bars=3";
        };
        chart.EditDesignerObject += delegate(object sender, EditDesignerObjectEventArgs e)
        {
            seen.Add("edit " + e.State);
            e.State += ";color=red";
            // ObjectChanged shows up in ll.Core.Log as "Updated view: ObjectChanged".
            e.UpdateView = DesignerObjectUpdateView.ObjectChanged;
        };
        chart.DrawDesignerObject += delegate(object sender, DrawDesignerObjectEventArgs e)
        {
            seen.Add("draw " + e.State + " " + e.IsDesignerPreview);
            // Filling the clip rectangle black is what the ink check after Print finds in the
            // first page file around 50,50.
            e.Graphics.FillRectangle(Brushes.Black, e.ClipRectangle);
        };
        ll.DesignerObjects.Add(chart);

        ll.Design();
        Assert.Equal(new object[] { "create Chart", "edit bars=3", "draw bars=3;color=red True" }, seen.ToArray());
        Assert.Equal(new object[] { "Updated view: ObjectChanged", "Help shown: context 1", "Menu item done: 1" }, ll.Core.Log.ToArray());
        Assert.Equal(new string[] { "DesignerObject\tChart\tbars=3;color=red" }, File.ReadAllLines(ll.AutoProjectFile));

        seen.Clear();
        ll.Print();
        Assert.Equal(new object[] { "draw bars=3;color=red False" }, seen.ToArray());
        Assert.True(Reports.HasInk(ll.Core.PageFiles[0], new Rectangle(50, 50, 20, 20)));

        // With the object definitions removed, a second Design still writes the same project line,
        // so the saved object outlives its handlers.
        ll.DesignerObjects.Clear();
        ll.Design();
        Assert.Equal(new string[] { "DesignerObject\tChart\tbars=3;color=red" }, File.ReadAllLines(ll.AutoProjectFile));
    }
}
