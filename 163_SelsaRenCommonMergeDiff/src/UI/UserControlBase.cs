using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.UI
{
    /// <summary>
    /// Base of the viewer's controls: keys pressed in a control run the shortcut commands bound to its type.
    /// </summary>
    public class UserControlBase : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The viewer's shared settings.
        /// </summary>
        protected Configuration.Configuration ConfigInstance => Configuration.Configuration.INSTANCE;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (Configuration.Configuration.INSTANCE.Shortcuts.ExecuteCommand(keyData, this))
            {
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
