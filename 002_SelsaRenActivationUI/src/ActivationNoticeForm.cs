/*
 * Decides whether the product may run and, if not, shows a notice dialog offering community mode,
 * evaluation or extension, activation or purchase. The static CheckActivation overloads all funnel
 * into one private method, which returns OK at once when the license is valid and runnable or an
 * allowed community file exists. Otherwise it builds the form, and OnLoad adjusts the gallery
 * items to the manager's state. The item click handler sets DialogResult and may set
 * m_performActivation. After the dialog closes, a non-OK result with that flag set hands control
 * to ActivationForm.Show.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using SelsaRen.Activation.UI.Classes;
using SelsaRen.Activation.UI.Properties;

namespace SelsaRen.Activation.UI
{
    /// <summary>
    /// ActivationNoticeForm dialog
    /// </summary>
    public sealed partial class ActivationNoticeForm : DevExpress.XtraEditors.XtraForm
    {
        #region Fields (1) 

        /// <summary>
        /// Null or empty keeps the gallery group caption hidden; otherwise it is shown as "Server:
        /// name".
        /// </summary>
        private readonly string m_serverName;
        private readonly ActivationManager r_activationManager;
        /// <summary>
        /// Set only by the Activate item and read through PerformActivation by the static
        /// CheckActivation after the dialog closes.
        /// </summary>
        private bool m_performActivation;
        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Private, so instances come only from the static CheckActivation. A null manager is
        /// rejected before InitializeComponent runs.
        /// </summary>
        private ActivationNoticeForm(ActivationManager manager, string serverName)
        {
            if (manager == null)
                throw new ArgumentNullException();

            r_activationManager = manager;
            m_serverName = serverName;

            InitializeComponent();
        }
        #endregion Constructors 

        #region Properties (2)
        /// <summary>
        /// Perform activation on valid code
        /// </summary>
        internal bool PerformActivation
        {
            get { return m_performActivation; }
        }

        /// <summary>
        /// Displays the community mode option
        /// </summary>
        internal bool ShowCommunity { get; set; }
        #endregion Properties 

        #region Methods (4) 

        #region Public Methods (2)

        /// <summary>
        /// Shows activation notice messages and optionally performs activation
        /// </summary>
        /// <returns>Dialog result (cannot be neither "None" nor "Ignore")</returns>
        public static DialogResult CheckActivation(ActivationManager manager, System.Drawing.Icon icon = null, int minorVersion = 0, bool community = false)
        {
            // The cast picks the Form overload, giving a dialog with no owner.
            return CheckActivation((Form) null, manager, icon, minorVersion, community);
        }

        /// <summary>
        /// Shows activation notice messages and optionally performs activation
        /// </summary>
        /// <param name="owner">Owner <see cref="Form"/> (optional)</param>
        /// <returns>Dialog result (cannot be neither "None" nor "Ignore")</returns>
        public static DialogResult CheckActivation(Form owner, ActivationManager manager, System.Drawing.Icon icon = null, int minorVersion = 0, bool community = false)
        {
            // Without a server name, perServerActivation is passed as false.
            return CheckActivation(owner, manager, icon, null, false, minorVersion, community);
        }

        /// <summary>
        /// Shows activation notice messages and optionally performs activation
        /// </summary>
        /// <param name="owner">Owner <see cref="Form"/> (optional)</param>
        /// <param name="serverName">Name of the monitored SQL Server (per server activation)</param>
        /// <returns>Dialog result (cannot be neither "None" nor "Ignore")</returns>
        public static DialogResult CheckActivation(Form owner, ActivationManager manager, System.Drawing.Icon icon, string serverName, int minorVersion = 0, bool community = false)
        {
            // Supplying a server name turns on perServerActivation.
            return CheckActivation(owner, manager, icon, serverName, true, minorVersion, community);
        }

        #endregion Public Methods 

        #region Form Methods (3)

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Starts with the community item hidden and four rows. Only the Expired state with
            // ShowCommunity restores it and five rows.
            gcMain.Gallery.Groups[0].Items[0].Visible = false;
            gcMain.Gallery.RowCount = 4;
            gcMain.Gallery.ShowGroupCaption = false;
            
            if (!string.IsNullOrEmpty(m_serverName))
            {
                gcMain.Gallery.ShowGroupCaption = true;
                gcMain.Gallery.Groups[0].Caption = string.Format("Server: {0}", m_serverName);
            }

            // Only Trial, Extended and Expired are handled; any other state disposes the form and
            // throws while it loads.
            switch (r_activationManager.State)
            {
                case ActivationState.Trial:
                    SetTitle(GuiStrings.Evaluation, r_activationManager.TrialDaysLeft);
                    break;
                    
                case ActivationState.Extended:
                    // TimeSpan.Days truncates, so an expiration 2.7 days ahead shows 2. A past
                    // date gives a negative count.
                    SetTitle(GuiStrings.ExtendedEvaluation, (r_activationManager.KeyExpirationDate - DateTime.Now).Days);
                    break;
                
                case ActivationState.Expired:
                    this.Text = GuiStrings.EvaluationExpired;

                    if (ShowCommunity)
                    {
                        gcMain.Gallery.Groups[0].Items[0].Visible = true;
                        gcMain.Gallery.RowCount = 5;
                    }

                    // Only the caption and image change; the item's Value stays 1, so the click
                    // handler's case 1 serves both "Evaluate" and "Extend evaluation".
                    gcMain.Gallery.Groups[0].Items[1].Image = Resources.Mail_Unlock;
                    gcMain.Gallery.Groups[0].Items[1].Caption = "Extend evaluation";
                    break;
                    
                default:
                    Dispose();
                    throw new Exception("Invalid status.");
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            
            // Runs after the form is visible, so the warning appears over the notice with it as
            // owner.
            if (r_activationManager != null && r_activationManager.LicenseTampered)
            {
                Messages.Warning(this, GuiStrings.ReactivatePrompt, r_activationManager.ProductName);   
            }
        }
        #endregion Form Methods 

        #region Private Methods (10)

        private static DialogResult CheckActivation(Form owner, ActivationManager manager, System.Drawing.Icon icon,
            string serverName, bool perServerActivation, int minorVersion, bool communityMode)
        {
            if (manager == null)
                throw new ArgumentNullException();
            
            // && binds tighter than ||, so this means (Valid and runnable) or (community mode
            // requested and the community file present).
            if (manager.State == ActivationState.Valid && manager.IsRunnable ||
                communityMode && manager.HasCommunityFile())
            {
                return DialogResult.OK;
            }

            var performActivation = false;
            DialogResult dialogResult;
            using (var form = new ActivationNoticeForm(manager, serverName))
            {
                form.Icon = icon;
                form.ShowCommunity = communityMode;

                // A dialog with no owner is shown in the taskbar so the user can find it.
                if (owner == null)
                {
                    form.Icon = icon;
                    form.ShowInTaskbar = true;
                }

                dialogResult = form.ShowDialog(owner);

                // The Activate item closes with Cancel and sets the flag, so this pair of
                // conditions singles out that choice. The form is disposed before activation
                // starts.
                if (DialogResult.OK != dialogResult && form.PerformActivation)
                {
                    performActivation = true;
                }
            }

            // When activation was chosen, the activation dialog's result replaces the notice's
            // Cancel as the returned value.
            return performActivation ? ActivationForm.Show(owner, manager, icon, serverName, perServerActivation, minorVersion) : dialogResult;
        }

        private void ActivationNoticeForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form even when a child control has focus.
            if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void galleryControl1_Gallery_ItemClick(object sender, GalleryItemClickEventArgs e)
        {
            // Values 0 to 3 are boxed ints assigned to the gallery items; the cast relies on that.
            var responseIdx = (int)e.Item.Value;
            
            switch (responseIdx)
            {
                // This item is visible only for an expired evaluation with ShowCommunity. Saving
                // the file lets later community-mode checks return OK without a dialog.
                case 0: // Enable community mode
                    r_activationManager.SaveCommunityFile();
                    DialogResult = DialogResult.OK;
                    break;

                // If the manager already reports runnable, the dialog just closes with OK.
                // Otherwise a mailto with a subject naming product and version opens, and the
                // dialog ends with Cancel.
                case 1: // Extend evaluation
                    if (r_activationManager.IsRunnable)
                    {
                        DialogResult = DialogResult.OK;
                        return;
                    }
                    Utils.OpenBrowser(string.Format("{0}?subject={1} {2} evaluation extension", 
                        Utils.AddMailtoPrefix(Rebranding.CustomerServiceEmail), ActivationProductInfo.ProductName, ActivationProductInfo.FormatVersion));
                    DialogResult = DialogResult.Cancel;
                    break;

                // Cancel, not OK, is needed so that the caller's non-OK test together with the
                // flag starts the activation dialog.
                case 2: // Activate
                    m_performActivation = true;
                    DialogResult = DialogResult.Cancel;
                    break;

                case 3: // Purchase
                    Utils.OpenBrowser(Rebranding.LinkPurchase);
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }

        /// <summary>
        /// Opens the same customer service address as the extension request, without a subject.
        /// </summary>
        private void lblHelp_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            Utils.OpenBrowser(Utils.AddMailtoPrefix(Rebranding.CustomerServiceEmail));
        }
        #endregion Private Methods 

        #region Private Methods (2)

        /// <summary>
        /// The count and a plural suffix fill arguments 0 and 1 of GuiStrings.DaysLeft. For
        /// example, 3 gives "s" and 1 gives "". Zero or negative counts also get "".
        /// </summary>
        private void SetTitle(string text, int days)
        {
            Text = text + string.Format(GuiStrings.DaysLeft, days, days > 1 ? "s" : "");
        }
        #endregion Private Methods 
        #endregion Methods 
    }
}
