// Stand-in for DevExpress XtraEditors: the horizontal and vertical scroll bars (the WinForms ones)
namespace DevExpress.XtraEditors
{
    public class HScrollBar : System.Windows.Forms.HScrollBar
    {
    }

    public class VScrollBar : System.Windows.Forms.VScrollBar
    {
        /// <summary>Kept as set.</summary>
        public float Opacity { get; set; } = 1F;
    }
}
