using System;
using System.Collections;
using System.Drawing;
using System.IO;
using evrilix.ListLabel9;

// Helpers of the tests: a component with a project file in a new temporary folder.
static class Reports
{
    public static ListLabel New(LlProject type, params string[] projectLines)
    {
        string folder = Path.Combine(Path.GetTempPath(), "ll9tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        ListLabel ll = new ListLabel();
        ll.AutoProjectType = type;
        ll.AutoProjectFile = Path.Combine(folder, type == LlProject.List ? "report.lst" : "report.lbl");
        if (projectLines.Length > 0)
            File.WriteAllLines(ll.AutoProjectFile, projectLines);
        return ll;
    }

    // the indexes of the table's body lines that the print draws
    public static ArrayList BodyLines(ListLabel ll)
    {
        ArrayList lines = new ArrayList();
        ll.DrawTableLine += delegate(object sender, DrawTableLineEventArgs e)
        {
            if (e.LineType == LlTableLineType.Body)
                lines.Add(e.LineIndex);
        };
        return lines;
    }

    // whether a rectangle of a page holds any dark pixel
    public static bool HasInk(string page, Rectangle area)
    {
        using (Bitmap bitmap = new Bitmap(page))
            return HasInk(bitmap, area);
    }

    public static bool HasInk(Bitmap bitmap, Rectangle area)
    {
        for (int x = area.Left; x < area.Right; x++)
            for (int y = area.Top; y < area.Bottom; y++)
                if (bitmap.GetPixel(x, y).GetBrightness() < 0.5f)
                    return true;
        return false;
    }
}
