// Missing from the first commit: the add-in's action center, with the members its callers use (AddinTheming sets the skin it is drawn with).
using DevExpress.XtraEditors;

namespace SelsaRen.SourceControlUI.UI.Controls
{
    public partial class ActionCenter : XtraUserControl
    {
        public static string Skin { get; set; }
    }
}
