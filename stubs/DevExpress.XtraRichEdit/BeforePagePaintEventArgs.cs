// Stand-in for DevExpress.XtraRichEdit's page paint event: a handler may give the painter that draws the page.
using System;
using DevExpress.XtraRichEdit.API.Layout;

namespace DevExpress.XtraRichEdit
{
    public delegate void BeforePagePaintEventHandler(object sender, BeforePagePaintEventArgs e);

    public class BeforePagePaintEventArgs : EventArgs
    {
        public PagePainter Painter { get; set; }
    }
}
