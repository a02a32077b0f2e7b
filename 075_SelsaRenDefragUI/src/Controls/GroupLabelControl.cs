/*
 * A DevExpress label whose text is drawn with a font size three larger than its appearance
 * default.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
namespace SelsaRen.Defrag.UI.Controls
{
    [ToolboxItem(true)]
    public class GroupLabelControl : LabelControl
    {
        public GroupLabelControl()
        {
            Appearance.FontSizeDelta = 3;
        }
    }
}
