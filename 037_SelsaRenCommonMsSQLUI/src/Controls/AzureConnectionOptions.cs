/*
 * User control that collects an Azure Active Directory application ID and an optional redirect URL
 * for an SQL connection. Callers fill it through ClientId and RedirectUrl, clear it with Reset,
 * and call ValidateValues before using the values. The check box decides whether the redirect URL
 * is validated at all.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.UI.Properties;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.MsSQL.UI.Controls
{
    public partial class AzureConnectionOptions : DevExpress.XtraEditors.XtraUserControl
    {
        #region Constructors

        public AzureConnectionOptions()
        {
            InitializeComponent();
            Theming.EnableTextEditContextMenuTheme(this);
            // Must run after InitializeComponent because it writes to the designer-created
            // controls, replacing the link text set there with the localized string.
            InitializeControls();
        }

        #endregion

        #region Props

        public string ClientId { get => txtApplicationId.Text; set => txtApplicationId.Text = value; }

        public string RedirectUrl
        {
            get => txtRedirectURL.Text;
            set
            {
                txtRedirectURL.Text = value;
                // Keeps the check box in step with the value: assigning null or "" unchecks it,
                // and any other text checks it.
                ceUseRedirect.Checked = !string.IsNullOrEmpty(txtRedirectURL.Text);
            }
        }

        #endregion

        #region Methods

        public void Reset()
        {
            txtApplicationId.Text = txtRedirectURL.Text = string.Empty;
            ceUseRedirect.Checked = false;
        }

        private void hlAzureAppRegistration_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            try
            {
                // Opens the link target through the shell; any exception is swallowed, so a click
                // never shows an error.
                Process.Start(e.Link);
            }
            catch
            {
                //do noting
            }
        }

        private void InitializeControls()
        {
            itcApplicationId.SetTooltip(GuiStrings.ApplicationIdInfoTipDescription, "Application ID");
            itcRedirectURL.SetTooltip(GuiStrings.RedirectURLInfoTipDescription, "Redirect URL");
            hlAzureAppRegistration.Text = GuiStrings.AzureAppRegistrationLink;
        }

        public void ShowHideControls(bool show)
        {
            // Hides or shows the whole root layout group, so every field changes together.
            lcgAzureSqlConnectionOptions.Visibility = show ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Checks fields in order and stops at the first failure, showing a single warning.
        /// </summary>
        public bool ValidateValues()
        {
            if (string.IsNullOrEmpty(txtApplicationId.Text))
            {
                MetroMessage.Warning(this, string.Format(GuiStrings.EmptyField, "Application ID"));
                return false;
            }
            else if (!Guid.TryParse(txtApplicationId.Text, out Guid guidResult))
            {
                // Non-empty text such as "abc" lands here because Guid.TryParse rejects it.
                MetroMessage.Warning(this, string.Format(GuiStrings.InvalidFieldValue, "Application ID"));
                return false;
            }

            if (ceUseRedirect.Checked)
            {
                if (string.IsNullOrEmpty(txtRedirectURL.Text))
                {
                    MetroMessage.Warning(this, string.Format(GuiStrings.EmptyField, "Redirect URL"));
                    return false;
                }
                else if (!Uri.IsWellFormedUriString(txtRedirectURL.Text, UriKind.Absolute))
                {
                    // An absolute URI is required, so a relative path such as /callback fails
                    // here.
                    MetroMessage.Warning(this, string.Format(GuiStrings.InvalidFieldValue, "Redirect URL"));
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
