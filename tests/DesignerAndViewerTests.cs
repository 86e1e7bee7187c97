/*
 * Exercises the designer, viewer and preview-control paths of the ListLabel component through its
 * events. Each test builds a component with Reports.New, attaches handlers that record tags into a
 * list or set answers on their event arguments, then runs Design or Print. It compares the
 * recorded sequence, the entries of ll.Core.Log, the saved project file and the stored help texts
 * or button states with fixed expectations. The order of each expected list is part of the
 * assertion, so handlers have to be attached before Design or Print runs.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using evrilix.ListLabel9;

public class DesignerAndViewerTests
{
    [Fact]
    public void DesignerRunRaisesTheDesignerEventsAndKeepsTheirAnswers()
    {
        ListLabel ll = Reports.New(LlProject.List);
        ll.Variables.Add("Title", "Report");
        // The edit handler passed here stores "ink=blue" as the object's parameters, and both the
        // saved project line and the later DrawUserObject events are expected to carry that
        // string.
        ll.Variables.AddUserObject("Sign", "Signature", null, delegate(object sender, EditUserObjectEventArgs e)
        {
            Assert.NotEqual(IntPtr.Zero, e.DesignerWindow.Handle);
            e.Parameters = "ink=blue";
        });
        ll.Fields.Add("No", 1);
        ArrayList seen = new ArrayList();
        // Each handler appends a tag to seen, so the final assertion fixes which events fire
        // during Design and in what order; DrawPage, for example, is expected twice, around the
        // user object's draw.
        ll.EnableMenu += delegate(object sender, EnableMenuEventArgs e) { seen.Add("enable " + (e.Handle != IntPtr.Zero) + " " + (e.DesignerWindow.Handle != IntPtr.Zero)); };
        ll.ModifyMenu += delegate(object sender, ModifyMenuEventArgs e) { seen.Add("modify " + (e.Handle != IntPtr.Zero)); };
        ll.GetVariableHelpText += delegate(object sender, VariableHelpTextEventArgs e) { e.HelpText = "help on " + e.Name; };
        // The handler given to AddUserObject takes precedence over this event: the expected
        // sequence holds no "edit event" entry.
        ll.EditUserObject += delegate { seen.Add("edit event"); };
        ll.ShowHelp += delegate(object sender, ShowHelpEventArgs e)
        {
            seen.Add("help " + e.HelpType);
            // Marking help as processed keeps a "Help shown" entry out of ll.Core.Log, unlike the
            // next test, where no ShowHelp handler answers.
            e.IsProcessed = true;
        };
        // This handler leaves IsProcessed unset, so the designer still performs the menu item
        // itself and logs "Menu item done: 1".
        ll.SelectMenu += delegate { seen.Add("menu"); };
        ll.DrawPage += delegate(object sender, DrawPageEventArgs e) { seen.Add("page " + e.IsDesignerPreview); };
        ll.DrawUserObject += delegate(object sender, DrawUserObjectEventArgs e) { seen.Add("draw " + e.Parameters); };

        ll.Design();

        Assert.Equal(new object[] { "enable True True", "modify True", "help Context", "menu", "page True", "draw ink=blue", "page True" }, seen.ToArray());
        // GetVariableHelpText is asked for each variable, the user object included, and each
        // answer is kept in HelpTexts under the variable's name.
        Assert.Equal("help on Title", ll.Core.HelpTexts["Title"]);
        Assert.Equal("help on Sign", ll.Core.HelpTexts["Sign"]);
        Assert.Equal(new object[] { "Menu item done: 1" }, ll.Core.Log.ToArray());
        Assert.Contains("UserObject\tSign\tink=blue", File.ReadAllLines(ll.AutoProjectFile));

        // Print reuses the saved project, so the parameters chosen in the designer reach
        // DrawUserObject again.
        seen.Clear();
        ll.Print();
        Assert.Contains("draw ink=blue", seen.ToArray());
    }

    [Fact]
    public void WithoutRegisteredHandlersTheEventsAnswerAndTheDesignerDoesItsOwnPart()
    {
        ListLabel ll = Reports.New(LlProject.Label);
        // Passing true makes this the dialog kind of user object without delegates, so editing has
        // to be answered by the EditUserObject event, whose Parameters end up in the saved project
        // line.
        ll.Variables.AddUserObject("Sign", "", true);
        ArrayList seen = new ArrayList();
        ll.EditUserObject += delegate(object sender, EditUserObjectEventArgs e)
        {
            seen.Add(e.Name);
            e.Parameters = "by event";
        };
        // Claiming the menu item means no "Menu item done" entry, which leaves only the help entry
        // the designer writes when no ShowHelp handler exists.
        ll.SelectMenu += delegate(object sender, SelectMenuEventArgs e) { e.IsProcessed = true; };

        ll.Design();

        Assert.Equal(new object[] { "Sign" }, seen.ToArray());
        Assert.Equal(new object[] { "Help shown: context 1" }, ll.Core.Log.ToArray());
        Assert.Contains("UserObject\tSign\tby event", File.ReadAllLines(ll.AutoProjectFile));
    }

    [Fact]
    public void ViewerRunAsksEachButtonsStateAndClicksTheEnabledOnes()
    {
        ListLabel ll = Reports.New(LlProject.List, "Table\tTable\tNo");
        ll.Fields.Add("No", 1);
        ArrayList clicked = new ArrayList();
        ll.ViewerButtonState += delegate(object sender, ViewerButtonStateEventArgs e)
        {
            Assert.NotEqual(IntPtr.Zero, e.ViewerWindow.Handle);
            // Only button 2 is disabled; every other button is expected to be clicked in order 1,
            // 3, 4, and the disabled state is recorded in ViewerButtonStates.
            if (e.Id == 2)
                e.State = LlViewerButtonState.Disabled;
        };
        ll.ViewerButtonClicked += delegate(object sender, ViewerButtonClickedEventArgs e)
        {
            clicked.Add(e.Id);
            // Only button 1 is claimed as processed, so the viewer does its own work for buttons 3
            // and 4, and the log holds one "Viewer button done" entry for each of them.
            e.IsProcessed = e.Id == 1;
        };

        ll.Print();

        Assert.Equal(new object[] { 1, 3, 4 }, clicked.ToArray());
        Assert.Equal(LlViewerButtonState.Disabled, ll.Core.ViewerButtonStates[2]);
        Assert.Equal(new object[] { "Viewer button done: Send to", "Viewer button done: Zoom" }, ll.Core.Log.ToArray());
    }

    [Fact]
    public void PreviewControlShowsThePrintedPagesThroughAListLabelDocument()
    {
        ListLabel ll = Reports.New(LlProject.List, "Table\tTable\tNo");
        int records = 0;
        // DefineFields is raised once per record; records runs from 0 to 119 and IsLastRecord
        // turns true on the 120th call, which the assertions expect to fill three pages.
        ll.DefineFields += delegate(object sender, DefineElementsEventArgs e)
        {
            ll.Fields.Add("No", records);
            e.IsLastRecord = ++records == 120;
        };
        // With PreviewControl set, no viewer may run: if this handler were ever called, the print
        // would fail.
        ll.ViewerButtonState += delegate { throw new InvalidOperationException("no viewer with a preview control"); };
        PrintPreviewControl control = new PrintPreviewControl();
        ll.PreviewControl = control;

        ll.Print();

        ListLabelDocument document = Assert.IsType<ListLabelDocument>(control.Document);
        Assert.Equal(3, document.Pages.Length);
        // Mono prints only to an installed printer: run the document's print loop on a bitmap
        BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        // The protected begin-print step runs once before the page loop, as a real print job would
        // call it.
        typeof(PrintDocument).GetMethod("OnBeginPrint", flags).Invoke(document, new object[] { new PrintEventArgs() });
        int printed = 0;
        using (Bitmap paper = new Bitmap(827, 1169))
        using (Graphics graphics = Graphics.FromImage(paper))
        {
            PrintPageEventArgs e;
            // Each round clears the bitmap, passes margins inset 40 pixels inside the 827 by 1169
            // page and prints one page; the loop ends when HasMorePages comes back false, which
            // must happen after exactly three pages.
            do
            {
                graphics.Clear(Color.White);
                e = new PrintPageEventArgs(graphics, new Rectangle(40, 40, 747, 1089), new Rectangle(0, 0, 827, 1169), new PageSettings());
                typeof(PrintDocument).GetMethod("OnPrintPage", flags).Invoke(document, new object[] { e });
                printed++;
            }
            while (e.HasMorePages);
            // Only the last page drawn remains on the bitmap, so the ink check looks at that
            // page's top-left content area.
            Assert.True(Reports.HasInk(paper, new Rectangle(40, 40, 160, 40)));
        }
        Assert.Equal(3, printed);
    }
}
