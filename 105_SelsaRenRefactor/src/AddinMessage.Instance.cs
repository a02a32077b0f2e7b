/*
 * Provides one shared message helper for the product, plus a check that blocks a button action
 * when the button's Tag holds text and shows that text instead.
 */
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.Refactor
{
    public partial class AddinMessage
    {
        #region FIELDS AND PROPERTIES
        /// <summary>
        /// Built once, when the class is first used, with the product name from AddinInfo.
        /// </summary>
        public static readonly SelsaRen.Common.UI.AddinMessage s_instance = new SelsaRen.Common.UI.AddinMessage(AddinInfo.Instance.ProductName);

        public static SelsaRen.Common.UI.AddinMessage Instance
        {
            get
            {
                return s_instance;
            }
        }
        #endregion FIELDS AND PROPERTIES

        #region METHODS
        /// <summary>
        /// Returns false when Tag is a non-empty string, after showing that text as info owned by
        /// the top-level form if there is one. Any other Tag, including null, allows the action.
        /// </summary>
        public static bool IsBtnActionAllowed(Button button)
        {
            if (button.Tag is string && !string.IsNullOrEmpty(button.Tag as string))
            {
                if (button.TopLevelControl is Form)
                {
                    // Inside a control that has no top-level Form, no message is shown, but the
                    // action is still blocked.
                    Instance.Info((Form)button.TopLevelControl, button.Tag as string);
                }
                
                return false;
            }
            return true;
        }

        #endregion METHODS        
    }
}
