using DevExpress.XtraEditors;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Switches the shared message helpers over to the skinned message box.
    /// </summary>
    public static class MetroMessageBox
    {
        public static void TurnOn()
        {
            MetroMessageInternal.OnShowMessage = (owner, text, caption, buttons, icon, checkUACNeeded) =>
                XtraMessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
