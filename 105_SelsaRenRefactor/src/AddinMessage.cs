/*
 * Decides whether a DevExpress button may run its action: a string Tag that isn't empty blocks the
 * action and is shown as an info message.
 */
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Refactor
{
    public partial class AddinMessage
    {
        public static bool IsBtnActionAllowed(SimpleButton button)
        {
            var message = button.Tag as string;
            if (!string.IsNullOrEmpty(message))
            {
                var parent = button.TopLevelControl as Form;
                if (parent != null)
                    MetroMessage.Info(parent, message);
                // The action stays blocked even when the button has no parent form, in which case
                // no message appears.
                return false;
            }
            return true;
        }
    }
}
