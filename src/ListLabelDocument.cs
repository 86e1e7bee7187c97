using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace evrilix.ListLabel9
{
    /// <summary>
    /// A PrintDocument that draws the pages of the last print, one per PrintPage; give it to a
    /// PrintPreviewControl or PrintPreviewDialog, or set it as the component's PreviewControl.
    /// </summary>
    [ToolboxItem(true)]
    public class ListLabelDocument : PrintDocument
    {
        private string[] m_Pages = new string[0];
        private int m_Page;

        /// <summary>
        /// The page image files of the print.
        /// </summary>
        [Browsable(false)]
        public string[] Pages
        {
            get { return m_Pages; }
            set { m_Pages = value; }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            m_Page = 0;
            base.OnBeginPrint(e);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            if (m_Page < m_Pages.Length)
            {
                using (Image page = Image.FromFile(m_Pages[m_Page]))
                    e.Graphics.DrawImage(page, e.PageBounds);
                m_Page++;
            }
            e.HasMorePages = m_Page < m_Pages.Length;
        }
    }
}
