using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ScintillaNET;

namespace SelsaRen.Common.UI.Controls
{
    /// <summary>
    /// Script language the editor handles.
    /// </summary>
    public enum ScriptLanguage
    {
        SQL,
        VBScript
    }
}
