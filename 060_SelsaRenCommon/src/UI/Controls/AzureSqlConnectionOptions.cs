using SelsaRen.Common.UI.Forms;
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Properties;

namespace SelsaRen.Common.UI.Controls
{
    public partial class AzureSqlConnectionOptions : DevExpress.XtraEditors.XtraUserControl
    {
        public AzureSqlConnectionOptions()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the text editors it themes already exist.
            Theming.EnableTextEditContextMenuTheme(this);
            InitializeControls();
        }

        /// <summary>
        /// Gets or sets the selected client id value.
        /// </summary>
        /// <value>The selected client id.</value>
        public string ClientId
        {
            get
            {
                return txtApplicationId.Text;
            }
            set
            {
                txtApplicationId.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected redirect url value.
        /// </summary>
        /// <value>The selected redirect url value.</value>
        public string RedirectUrl
        {
            get
            {
                return txtRedirectURL.Text;
            }
            set
            {
                txtRedirectURL.Text = value;
            }
        }

        /// <summary>
        /// Resets the control.
        /// </summary>
        public void Reset()
        {
            txtApplicationId.Text = txtRedirectURL.Text = string.Empty;
        }

        /// <summary>
        /// Determines whether to show or hide this control.
        /// </summary>
        /// <param name="show">if set to <c>true</c> [show].</param>
        public void ShowHideControls(bool show)
        {
            // Hides the whole root layout group, so every item (title, link, fields and tips) is
            // shown or hidden together.
            lcgAzureSqlConnectionOptions.Visibility = show ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
        }

        /// <summary>
        /// Validates input values.
        /// </summary>
        /// <returns><c>True</c> if all validations passed otherwise <c>False</c>.</returns>
        public bool ValidateValues()
        {

            // Checks run in a fixed order and stop at the first failure, so the user sees one
            // warning at a time, empty fields before malformed ones.
            if (string.IsNullOrEmpty(txtApplicationId.Text))
            {
                MetroMessage.Warning(this, string.Format(GuiStrings.EmptyField, "Application ID"),
                    MessageBoxButtons.OK);
                return false;
            }

            if (string.IsNullOrEmpty(txtRedirectURL.Text))
            {
                MetroMessage.Warning(this, string.Format(GuiStrings.EmptyField, "Redirect URL"),
                    MessageBoxButtons.OK);
                return false; 
            }

            Guid clientId;
            // Guid.TryParse accepts several layouts (plain 32 hex digits, hyphenated, braced or
            // parenthesised), so any of these passes; the parsed value is not kept, and the raw
            // text stays in ClientId.
            if (!Guid.TryParse(txtApplicationId.Text, out clientId))
            {
                MetroMessage.Warning(this, string.Format(GuiStrings.InvalidFieldValue, "Application ID"),
                    MessageBoxButtons.OK);
                return false;
            }

            // Absolute only: a relative path such as "/callback" fails here, and so does text with
            // unescaped spaces, which IsWellFormedUriString rejects.
            if (!Uri.IsWellFormedUriString(txtRedirectURL.Text, UriKind.Absolute))
            {
                MetroMessage.Warning(this, string.Format(GuiStrings.InvalidFieldValue, "Redirect URL"),
                    MessageBoxButtons.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Open a link to the Azure app registrations when is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hlAzureAppRegistration_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            try
            {
                // The link comes from the hyperlink label's markup, which InitializeControls
                // replaces from resources, so the opened address follows that resource string.
                System.Diagnostics.Process.Start(e.Link);
            }
            catch
            {
                //Ignore any errors
            }
        }

        private void InitializeControls()
        {
            itcApplicationId.SetTooltip(GuiStrings.ApplicationIdInfoTipDescription, "Application ID");
            itcRedirectURL.SetTooltip(GuiStrings.RedirectURLInfoTipDescription, "Redirect URL");
            // Overwrites the designer's hyperlink markup; the resource text has to keep the href
            // markup or clicking will no longer raise a usable link.
            hlAzureAppRegistration.Text = GuiStrings.AzureAppRegistrationLink;
        }
    }
}
