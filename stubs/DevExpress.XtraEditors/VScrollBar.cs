// Stand-in for the DevExpress vertical scroll bar (XtraEditors, not served by NuGet): the WinForms scroll bar; the opacity is kept as set.
namespace DevExpress.XtraEditors
{
    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
        public float Opacity { get; set; } = 1F;
    }
}
