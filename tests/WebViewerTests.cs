/*
 * Renders a ListLabelWebViewer into a string and checks the HTML object tag it writes. The tag
 * takes its id and name from the control ID, joins the cab URL and version with "#version=" in the
 * codebase, sets width and height, writes one param element per setting, and places the fallback
 * text just before the closing tag.
 */
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;
using evrilix.ListLabel9;

public class WebViewerTests
{
    [Fact]
    public void RendersTheObjectTagWithItsSettingsAndTheFallbackText()
    {
        ListLabelWebViewer viewer = new ListLabelWebViewer();
        viewer.ID = "viewer1";
        viewer.FileURL = "reports/list.ll";
        viewer.CabFileURL = "viewer.cab";
        viewer.CabFileVersion = "9,0,0,1";
        viewer.Width = new Unit("640");
        viewer.ToolBarEnabled = false;
        viewer.AsyncDownload = true;
        viewer.ActiveXNotSupportedText = "<p>No plugin</p>";

        StringWriter html = new StringWriter();
        viewer.RenderControl(new HtmlTextWriter(html));

        string tag = html.ToString();
        Assert.StartsWith("<object \n id=\"viewer1\"\n name=\"viewer1\"\n", tag);
        Assert.Contains(" codebase=\"viewer.cab#version=9,0,0,1\"\n", tag);
        // Width 640 is rendered in pixels, and height, which is never set here, is expected as
        // 300px.
        Assert.Contains(" width=\"640px\"\n height=\"300px\"\n", tag);
        Assert.Contains("<param name=\"FileURL\" value=\"reports/list.ll\">", tag);
        Assert.Contains("<param name=\"AsyncDownload\" value=\"True\">", tag);
        Assert.Contains("<param name=\"ToolBarEnabled\" value=\"False\">", tag);
        // ZoomEnabled and Enabled are never set here yet render as True.
        Assert.Contains("<param name=\"ZoomEnabled\" value=\"True\">", tag);
        Assert.EndsWith("<param name=\"Enabled\" value=\"True\">\n<p>No plugin</p>\n</object>\n", tag);
    }
}
