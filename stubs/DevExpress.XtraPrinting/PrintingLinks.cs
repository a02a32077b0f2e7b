// Stand-in for the DevExpress XtraPrinting WinForms library: the printing link of a control, printed through the system's
// print dialog as an image of the control.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DevExpress.XtraPrintingLinks
{
    public class PrintableComponentLink : Component
    {
        public PrintableComponentLink() { }
        public PrintableComponentLink(IContainer container) { container?.Add(this); }

        public Control Component { get; set; }
        public bool Landscape { get; set; }

        public void CreateDocument() { }

        public void Print()
        {
            if (Component == null)
                return;
            using (var bitmap = new Bitmap(Component.Width, Component.Height))
            using (var document = new PrintDocument())
            using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                Component.DrawToBitmap(bitmap, new Rectangle(Point.Empty, Component.Size));
                document.DefaultPageSettings.Landscape = Landscape;
                document.PrintPage += (s, e) => e.Graphics.DrawImage(bitmap, e.MarginBounds.Location);
                if (dialog.ShowDialog() == DialogResult.OK)
                    document.Print();
            }
        }
    }
}
