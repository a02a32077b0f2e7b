// Stand-in for the DevExpress memo editor: a multi-line text edit with a vertical scroll bar.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
            AcceptsReturn = true;
        }
    }
}
