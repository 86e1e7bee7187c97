/*
 * Checks the callbacks raised while ListLabel prints a project. These cover the drawing events for
 * the page, the project, objects, user objects, and table lines and fields, the HideObject switch,
 * the Evaluate and EvaluateError events, and the printer and device-context events. Each test
 * writes its project through Reports.New, attaches handlers that record tags or draw on the
 * Graphics they receive, calls Print, and checks the recorded order and the pixels of the page
 * files in ll.Core.PageFiles.
 */
using System.Collections;
using System.Drawing;
using Xunit;
using evrilix.ListLabel9;

public class PrintCallbackTests
{
    [Fact]
    public void DrawCallbacksReachTheirEventsWithTheProjectsDataAndDrawOnThePage()
    {
        // Project lines are tab separated into type, name and contents; for user objects the third
        // field is what the draw events receive as Parameters.
        ListLabel ll = Reports.New(LlProject.List,
            "Text\tTitle\tTitle", "UserObject\tStamp\tround", "UserObject\tSeal\tsquare", "Table\tTable\tNo\tName");
        ll.Variables.Add("Title", "Report");
        // Stamp has its own draw delegate, so the general DrawUserObject event is not expected to
        // fire for it; only Seal, which has no delegate, produces a "user" entry.
        ll.Variables.AddUserObject("Stamp", "PAID", delegate(object sender, DrawUserObjectEventArgs e)
        {
            Assert.Equal("round|PAID", e.Parameters + "|" + e.Contents);
        }, null);
        ll.Variables.AddUserObject("Seal", "OK", false);
        ll.Fields.Add("No", 1);
        ll.Fields.Add("Name", "Pen");
        ArrayList seen = new ArrayList();
        ll.DrawPage += delegate(object sender, DrawPageEventArgs e)
        {
            seen.Add("page " + e.IsBeforePaint + " " + e.IsDesignerPreview);
            // Red is painted only before the page content; the pixel check at 5,5 expects it to
            // survive everything drawn afterwards.
            if (e.IsBeforePaint)
                e.Graphics.FillRectangle(Brushes.Red, 0, 0, 10, 10);
        };
        ll.DrawProject += delegate(object sender, DrawProjectEventArgs e) { seen.Add("project " + e.IsBeforePaint + " " + e.ClipRectangle.X); };
        ll.DrawObject += delegate(object sender, DrawObjectEventArgs e) { seen.Add(e.ObjectType + " " + e.Name + " " + e.IsBeforePaint); };
        ll.DrawUserObject += delegate(object sender, DrawUserObjectEventArgs e) { seen.Add("user " + e.Name + " " + e.Parameters + " " + e.Contents); };
        ll.DrawTableLine += delegate(object sender, DrawTableLineEventArgs e) { seen.Add("line " + e.LineType + " " + e.PageLineIndex); };
        ll.DrawTableField += delegate(object sender, DrawTableFieldEventArgs e)
        {
            seen.Add("field " + e.LineType + " " + e.FieldIndex);
            e.Graphics.DrawRectangle(Pens.Blue, e.ClipRectangle);
        };

        ll.Print();

        // The expected order nests each before/after pair: the page wraps the project, whose clip
        // starts at x 40, the project wraps the objects, and the table's header line with its two
        // fields comes before the body line.
        Assert.Equal(new string[] {
            "page True False", "project True 40",
            "Text Title True", "Text Title False",
            "UserObject Stamp True", "UserObject Stamp False",
            "UserObject Seal True", "user Seal square OK", "UserObject Seal False",
            "Table Table True", "line Header 0", "field Header 0", "field Header 1",
            "line Body 0", "field Body 0", "field Body 1",
            "Table Table False", "project False 40", "page False False" }, seen.ToArray());
        string page = ll.Core.PageFiles[0];
        using (Bitmap bitmap = new Bitmap(page))
            Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
    }

    [Fact]
    public void HideObjectKeepsTheObjectOffThePage()
    {
        ListLabel ll = Reports.New(LlProject.List, "Text\tTitle\tTitle", "UserObject\tStamp\t", "Table\tTable\tNo");
        // The long title and the wide number make sure the hidden text would leave ink across the
        // checked band if it were drawn.
        ll.Variables.Add("Title", "WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
        int drawn = 0, after = 0;
        ll.Variables.AddUserObject("Stamp", "", delegate { drawn++; }, null);
        ll.Fields.Add("No", "8888888888");
        ll.DrawObject += delegate(object sender, DrawObjectEventArgs e)
        {
            // Every object except the table is hidden; only one after-paint call is counted, so
            // hidden objects are expected to skip their after-paint event, and the Stamp delegate
            // never runs.
            e.HideObject = e.ObjectType != LlObjectType.Table;
            if (!e.IsBeforePaint)
                after++;
        };

        ll.Print();

        Assert.Equal(0, drawn);
        Assert.Equal(1, after);
        // The top band, where the title would be, stays blank, while the lower band is expected to
        // show the table's ink.
        Assert.False(Reports.HasInk(ll.Core.PageFiles[0], new Rectangle(40, 40, 700, 20)));
        Assert.True(Reports.HasInk(ll.Core.PageFiles[0], new Rectangle(40, 140, 700, 20)));
    }

    [Fact]
    public void EvaluateAnswersReachTheExpressionAndErrorsRaiseEvaluateError()
    {
        // The four expressions cover an Evaluate answer passed into Show, an Evaluate that reports
        // an error, an unknown name, and a call missing its closing parenthesis.
        ListLabel ll = Reports.New(LlProject.List,
            "Text\tA\tShow(Evaluate(\"2+3\"))", "Text\tB\tEvaluate(\"bad\")", "Text\tC\tMissing", "Text\tD\tShow(\"x\"");
        DesignerFunction show = new DesignerFunction();
        show.FunctionName = "Show";
        show.Parameters = new DesignerFunctionParameter[] { new DesignerFunctionParameter(LlParamType.String, "value") };
        ArrayList shown = new ArrayList(), errors = new ArrayList();
        show.EvaluateFunction += delegate(object sender, EvaluateFunctionEventArgs e) { shown.Add(e.Parameters[0]); };
        ll.DesignerFunctions.Add(show);
        ll.Evaluate += delegate(object sender, EvaluateEventArgs e)
        {
            Assert.True(e.Evaluate);
            // When HasError is set, ErrorText is passed on to EvaluateError; otherwise NewValue
            // becomes the result, so Show receives "five".
            if (e.Contents == "bad")
            {
                e.HasError = true;
                e.ErrorText = "cannot evaluate bad";
            }
            else
                e.NewValue = "five";
        };
        ll.EvaluateError += delegate(object sender, ExpressionErrorEventArgs e) { errors.Add(e.ErrorText); };

        ll.Print();

        Assert.Equal(new object[] { "five" }, shown.ToArray());
        // The errors arrive in project order: the Evaluate failure, then the unknown name, then
        // the parse error.
        Assert.Equal(new object[] { "cannot evaluate bad", "Unknown variable or field 'Missing'", "Missing ')' in Show(\"x\"" }, errors.ToArray());
    }

    [Fact]
    public void HostPrinterPaperAndDCPropertiesReachThePrintJob()
    {
        ListLabel ll = Reports.New(LlProject.List, "Table\tTable\tNo");
        ll.Fields.Add("No", 1);
        ArrayList seen = new ArrayList();
        ll.HostPrinter += delegate(object sender, HostPrinterEventArgs e)
        {
            Assert.True(e.IsFirstPage);
            // After these two settings, the printed page file is expected to come out 1169 by 500
            // pixels.
            e.Orientation = 2;
            e.PaperSizeX = 5000;
        };
        ll.ChangeDCPropertiesCreate += delegate(object sender, ChangeDCPropertiesCreateEventArgs e) { seen.Add("create " + (e.Handle != System.IntPtr.Zero)); };
        ll.ChangeDCPropertiesDoc += delegate(object sender, ChangeDCPropertiesDocEventArgs e) { seen.Add("doc " + (e.Handle != System.IntPtr.Zero)); };
        ll.ChangeDCPropertiesPage += delegate(object sender, ChangeDCPropertiesPageEventArgs e) { seen.Add("page " + (e.Handle != System.IntPtr.Zero)); };

        ll.Print();

        // Each device-context event is expected once, with a non-zero handle, in the order create,
        // document, page.
        Assert.Equal(new object[] { "create True", "doc True", "page True" }, seen.ToArray());
        using (Bitmap page = new Bitmap(ll.Core.PageFiles[0]))
            Assert.Equal(new Size(1169, 500), page.Size);
    }
}
