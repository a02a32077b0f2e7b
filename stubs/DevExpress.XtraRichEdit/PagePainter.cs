// Stand-in for DevExpress.XtraRichEdit.API.Layout's page painter: draws on the rich edit box's surface.
namespace DevExpress.XtraRichEdit.API.Layout
{
    public class PagePainter
    {
        public Canvas Canvas { get; set; }

        public virtual void DrawPage(LayoutPage page)
        {
        }
    }
}
