/*
 * Builds a three-row product table with the last price set to DBNull, binds it to a ListLabel
 * component as a list project stored in a temp subfolder, and writes field definitions, drawing
 * calls and progress to the console. AutoDesign opens the designer on the first row, then
 * AutoPrint prints every row and fills the ListLabelDocument set as PreviewControl. The page files
 * that result are listed, and the first one is given to a web viewer whose rendered HTML is
 * printed.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web.UI;
using evrilix.ListLabel9;

// Designs and prints a small list of the example's own data, then shows the web viewer's tag.
class Program
{
    static void Main()
    {
        DataTable products = new DataTable("Products");
        products.Columns.Add("Name", typeof(string));
        products.Columns.Add("Price", typeof(decimal));
        products.Rows.Add("Pencil", 0.80m);
        products.Rows.Add("Notebook", 2.50m);
        products.Rows.Add("Eraser", DBNull.Value);

        string folder = Path.Combine(Path.GetTempPath(), "ListLabel9Example");
        // The project file goes into this folder, so it must exist before the designer or printing
        // opens that path; CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(folder);
        ListLabel ll = new ListLabel();
        ll.DataSource = products;
        ll.AutoProjectType = LlProject.List;
        ll.AutoProjectFile = Path.Combine(folder, "products.lst");
        ListLabelDocument document = new ListLabelDocument();
        // This must be set before AutoPrint, because ShowPreview reads it at the end of printing
        // to fill document.Pages, which the loop below lists.
        ll.PreviewControl = document;

        ll.Variables.Add("Title", "Price list of " + DateTime.Today.ToShortDateString());
        ll.Variables.AddUserObject("Stamp", "PAID", new DrawUserObjectHandler(DrawStamp), null);
        ll.AutoDefineField += delegate(object sender, AutoDefineElementEventArgs e)
        {
            Console.WriteLine("field {0} = '{1}'", e.Name, e.Value);
        };
        ll.DrawObject += delegate(object sender, DrawObjectEventArgs e)
        {
            if (e.IsBeforePaint)
                Console.WriteLine("drawing {0} {1} at {2}", e.ObjectType, e.Name, e.ClipRectangle);
        };
        ll.InfoMeter += delegate(object sender, InfoMeterEventArgs e)
        {
            Console.WriteLine("progress {0}%", e.ProgressPercent);
        };

        ll.AutoDesign();
        ll.AutoPrint();

        foreach (string page in document.Pages)
            Console.WriteLine("page: " + page);

        ListLabelWebViewer viewer = new ListLabelWebViewer();
        viewer.ID = "viewer";
        // Pages[0] needs at least one printed page; its local path is turned into an absolute file
        // URI for the viewer.
        viewer.FileURL = new Uri(document.Pages[0]).AbsoluteUri;
        StringWriter html = new StringWriter();
        viewer.RenderControl(new HtmlTextWriter(html));
        Console.WriteLine(html);
    }

    static void DrawStamp(object sender, DrawUserObjectEventArgs e)
    {
        Rectangle r = e.ClipRectangle;
        // The ellipse is twice as wide as the clip is high: for a clip at (10, 20) with height 30
        // it spans 60 by 29, and the text starts at (25, 30).
        e.Graphics.DrawEllipse(Pens.Blue, r.X, r.Y, r.Height * 2, r.Height - 1);
        e.Graphics.DrawString(e.Contents, SystemFonts.DefaultFont, Brushes.Blue, r.X + r.Height / 2, r.Y + r.Height / 3);
    }
}
