using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Refactor
{
    public class AddinMessage
    {
        #region FIELDS AND PROPERTIES
        public static readonly MetroMessageBase s_instance = new MetroMessageBase(AddinInfo.Instance);

        public static MetroMessageBase Instance
        {
            get
            {
                return s_instance;
            }
        }
        #endregion FIELDS AND PROPERTIES

        #region METHODS
        /// <summary>
        /// A non-empty string Tag marks the button as blocked: the Tag text is shown as an info
        /// message and the caller must skip the action. A null, empty or non-string Tag lets the
        /// action run.
        /// </summary>
        public static bool IsBtnActionAllowed(Button button)
        {
            if (button.Tag is string && !string.IsNullOrEmpty(button.Tag as string))
            {
                // The message needs an owner form, so a button not yet placed on a form is still
                // blocked, only silently.
                if (button.TopLevelControl is Form)
                {
                    Instance.Info((Form)button.TopLevelControl, button.Tag as string);
                }
                
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same rule as the Button overload, for DevExpress SimpleButton.
        /// </summary>
        public static bool IsBtnActionAllowed(SimpleButton button)
        {
            if (button.Tag is string && !string.IsNullOrEmpty(button.Tag as string))
            {
                if (button.TopLevelControl is Form)
                {
                    Instance.Info((Form)button.TopLevelControl, button.Tag as string);
                }
                return false;
            }
            return true;
        }
        #endregion METHODS        
    }
}
