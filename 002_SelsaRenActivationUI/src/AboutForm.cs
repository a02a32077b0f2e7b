using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Activation.UI.Classes;
using SelsaRen.Activation.UI.Properties;

namespace SelsaRen.Activation.UI
{
	/// <summary>
	/// Defines the form for displaying program and licensing about information.
	/// </summary>
	public class AboutForm : DevExpress.XtraEditors.XtraForm
	{
		#region Fields 

		/// <summary>
		/// Shared by every instance and copied into lblLicensedTo only in the constructor. It stays
		/// visible only when the manager is null and per-server mode is off, because
		/// DisplayUserInfo overwrites the label in every other case.
		/// </summary>
		private static string s_licenceText = "";

		/// <summary>
		/// May be null; DisplayUserInfo and UpdateActivateButton both test for that before reading
		/// State.
		/// </summary>
		private readonly ActivationManager r_manager;
		private readonly bool r_perServerActivation;
		private readonly string r_serverName;
		private System.ComponentModel.IContainer components;

		private DevExpress.XtraEditors.LabelControl lblCopyright;
		private DevExpress.XtraEditors.LabelControl lblVersion;
		private DevExpress.XtraEditors.LabelControl lblLicensedTo;
		private DevExpress.XtraEditors.SimpleButton btnActivate;
		private TableLayoutPanel tlpBottom;
		private DevExpress.XtraEditors.HyperlinkLabelControl lblCustomerService;
		private DevExpress.XtraEditors.LabelControl lblProductName;
		private DevExpress.XtraEditors.HyperlinkLabelControl lblLicenseAgreement;
		/// <summary>
		/// Zero keeps LicenceInfo empty, and any value above zero adds an edition line. The value
		/// is also passed on to ActivationForm.
		/// </summary>
		private int m_minorVersion;

		#endregion Fields 

		#region Constructors  (1)


		/// <summary>
		/// Only reachable through the static Show methods. InitializeComponent must run before the
		/// labels are set, since the label fields are null until it creates them.
		/// </summary>
		private AboutForm(ActivationManager manager, string serverName, bool perServerActivation, int minorVersion)
		{
			r_manager = manager;
			r_serverName = serverName;
			r_perServerActivation = perServerActivation;
			m_minorVersion = minorVersion;

			InitializeComponent();

			lblCopyright.Text = Rebranding.Copyright;
			lblLicensedTo.Text = s_licenceText;
		}

		#endregion Constructors 

		#region Properties 

        /// <summary>
        /// Gets or sets the additional string that provides information about the current licence.
        /// </summary>
        public static string AdditionalLicenceInfo { get; set; }


		/// <summary>
		/// Gets or sets the text for the licence.
		/// </summary>
		public static string LicenceText
		{
			get { return s_licenceText; }
			set { s_licenceText = value; }
		}

        /// <summary>
        /// Gets a value indicating whether the <see cref="ActivationManager"/> has 
        /// a floating licence that is currently activated on the machine.
        /// </summary>
		private bool IsActiveFloatingLicense { get { return r_manager != null && r_manager.State == ActivationState.Active && r_manager.IsFloatingLicense; } }

		#endregion Properties 

		#region Methods 

		// Public Methods 

        /// <summary>
        /// Creates and displays the AboutForm in non-modal mode using the optionally specified owner window.
        /// </summary>
        /// <param name="owner">An implementation of <see cref="IWin32Window"/> that represents the owner window.</param>
        /// <param name="manager">The <see cref="ActivationManager"/></param>
        /// <param name="icon">An instance of an <see cref="Icon"/> to display in the main window.</param>
        public static void Show(IWin32Window owner, ActivationManager manager, Icon icon)
		{
			// Overloads without a server pass false, so no server text appears. Minor version 0
			// hides the edition line.
			Show(owner, manager, icon, null, false, 0);
		}

        /// <summary>
        /// Creates and displays the AboutForm in non-modal mode using the optionally specified owner window.
        /// </summary>
        /// <param name="owner">An implementation of <see cref="IWin32Window"/> that represents the owner window.</param>
        /// <param name="manager">The <see cref="ActivationManager"/></param>
        /// <param name="icon">An instance of an <see cref="Icon"/> to display in the main window.</param>
        /// <param name="minorVersion">The minor version to present in the About form.</param>
        public static void Show(IWin32Window owner, ActivationManager manager, Icon icon, int minorVersion)
		{
			Show(owner, manager, icon, null, false, minorVersion);
		}

        /// <summary>
        /// Creates and displays the AboutForm in non-modal mode using the optionally specified owner window.
        /// </summary>
        /// <param name="owner">An implementation of <see cref="IWin32Window"/> that represents the owner window.</param>
        /// <param name="manager">The <see cref="ActivationManager"/></param>
        /// <param name="icon">An instance of an <see cref="Icon"/> to display in the main window.</param>
        public static void Show(IWin32Window owner, ActivationManager manager, Icon icon, string serverName)
		{
			// Passing a server name always selects per-server mode, even when the name is null or
			// empty.
			Show(owner, manager, icon, serverName, true, 0);
		}

        /// <summary>
        /// Creates and displays the AboutForm in non-modal mode using the optionally specified owner window.
        /// </summary>
        /// <param name="owner">An implementation of <see cref="IWin32Window"/> that represents the owner window.</param>
        /// <param name="manager">The <see cref="ActivationManager"/></param>
        /// <param name="icon">An instance of an <see cref="Icon"/> to display in the main window.</param>
        /// <param name="serverName">The server name to display in the window caption.</param>
        /// <param name="minorVersion">The minor version to present in the About form.</param>
        public static void Show(IWin32Window owner, ActivationManager manager, Icon icon, string serverName, int minorVersion)
		{
			Show(owner, manager, icon, serverName, true, minorVersion);
        }


		// Private Methods 

		internal static string GetEvaluationExpiredMessage(string serverName)
		{
            // With no server a single space fills the slot; otherwise the name sits on its own
            // line between blank lines, e.g. "srv1" gives " for server \n\nsrv1\n\n".
            return String.Format(GuiStrings.EvaluationExpiredFmt, 
                String.IsNullOrEmpty(serverName) ? " " : String.Format(" for server \n\n{0}\n\n", serverName));
        }

		internal static string GetEvaluationMessage(ActivationManager manager, string serverName)
		{
		    // Only more than one day gets the plural suffix: 5 gives "s", while 1 or 0 gives "".
		    // The manager must be non-null here.
		    return String.Format(GuiStrings.EvaluationFmt, 
               String.IsNullOrEmpty(serverName) ? "" : String.Format(" for server\n\n{0}", serverName),
		       manager.TrialDaysLeft,
		       manager.TrialDaysLeft > 1 ? "s" : "");
        }

		internal static string GetExtendedEvaluationMessage(ActivationManager manager, string serverName)
		{
		    // The expiry date uses the current culture's short date format.
		    return String.Format(GuiStrings.ExtendedEvaluationFmt, 
                String.IsNullOrEmpty(serverName) ? "" : String.Format(" for server\n\n{0}", serverName), 
                manager.KeyExpirationDate.ToShortDateString());
        }

	    protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// In the designer there is no product info or manager to read, so nothing past
			// base.OnLoad runs.
			if (DesignMode)
			{
				return;
            }

		    lblProductName.Text = ActivationProductInfo.ProductName;
            lblVersion.Text = ActivationProductInfo.FormatVersion;

            DisplayUserInfo();
        }

	    /// <summary>
	    /// Every run of control characters becomes one space. Leading ones are dropped because
	    /// lastSpace starts true, and a trailing one leaves a single space, e.g. "A\r\nB\n" gives
	    /// "A B ".
	    /// </summary>
	    private static string RemoveControlChars(string source)
        {
			if (String.IsNullOrEmpty(source))
			{
				return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
			bool lastSpace = true;
			foreach (char c in source)
			{
				if (Char.IsControl(c))
				{
					if (!lastSpace)
					{
						sb.Append(" ");
						lastSpace = true;
					}
				}
				else
				{
					sb.Append(c);
					lastSpace = false;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// When per-server mode is off the server name is discarded, so the server wording can
		/// never appear. The using block disposes the form after ShowDialog returns.
		/// </summary>
		private static void Show(IWin32Window owner, ActivationManager manager, Icon icon, string serverName, 
            bool perServerActivation, int minorVersion)
		{
			AboutForm window;
			if (perServerActivation)
			{
				window = new AboutForm(manager, serverName, true, minorVersion);
			}
			else
			{
				window = new AboutForm(manager, null, false, minorVersion);
			}

			using (window)
			{
				window.Icon = icon;
				window.ShowDialog(owner);
			}
		}

	    private void AboutForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				// KeyPreview, set in InitializeComponent, routes keys from child controls here.
				// Handled stops the key from reaching them after the form closes.
				e.Handled = true;
				Close();
			}			
		}

	    private void AboutForm_KeyUp(object sender, KeyEventArgs e)
		{
			// Releasing Ctrl+Alt+Shift+F12 throws an exception out of the key handler.
			if (e.Alt && e.Control && e.Shift && e.KeyCode == Keys.F12)
			{
				throw new Exception("Intentionally generated exception - for testing purposes only");
			}
		}

	    private void btnActivate_Click(object sender, EventArgs e)
		{
            // Deactivation takes precedence over activation. Both paths call DisplayUserInfo
            // afterwards, so the button and text reflect the manager's new state.
            if (IsActiveFloatingLicense)
			{
				Deactivator.Deactivate(r_manager, this);
				DisplayUserInfo();
				return;
            }

		    if (r_perServerActivation)
		    {
				// The per-server choice made in Show is kept, so ActivationForm gets the same
				// server name and minor version as this form.
				ActivationForm.Show(this, r_manager, Icon, r_serverName, m_minorVersion);
			}
		    else
		    {
				ActivationForm.Show(this, r_manager, Icon, m_minorVersion);
			}			

            DisplayUserInfo();
		}

		private void DisplayUserInfo()
		{            
			// The button is refreshed before the null check, so it is hidden even when there is no
			// manager.
			UpdateActivateButton();

            if (r_manager == null)
            {
                // With a null manager outside per-server mode the label keeps the constructor's
                // text and the caption stays "About".
                if (r_perServerActivation)
                {
                    lblLicensedTo.Text = GuiStrings.NotConnectedToServer;
                    Text = "Product is activated";
                }
                Invalidate();
            }
            else
            {                
                // A state not listed here leaves the caption and label as they were.
                switch (r_manager.State)
                {
                    case ActivationState.Active:
                        // For example, RegistrationInformation "Name\r\nOrg" becomes "Licensed to:
                        // Name Org", followed by the edition line or an empty line.
                        lblLicensedTo.Text = String.Format("Licensed to: {0}\n{1}", RemoveControlChars(r_manager.RegistrationInformation), LicenceInfo());                        
                        Text = "Product is activated";
                        break;
                    case ActivationState.Evaluation:
                        Text = "Evaluation";
                        lblLicensedTo.Text = GetEvaluationMessage(r_manager, r_serverName);
                        break;
                    case ActivationState.ExtendedEvaluation:
                        Text = "Extended evaluation";
                        lblLicensedTo.Text = GetExtendedEvaluationMessage(r_manager, r_serverName);
                        break;
                    case ActivationState.Expired:
                        Text = "Activation required";
                        lblLicensedTo.Text = GetEvaluationExpiredMessage(r_serverName);
                        break;
                }

                Invalidate();
            }
		}

        private void lblCustomerService_LinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            // The address gets a mailto prefix so the browser call opens a mail client instead of
            // a web page.
            Utils.OpenBrowser(Utils.AddMailtoPrefix(Rebranding.CustomerServiceEmail));
        }

        private void lblLicenseAgreement_LinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            Utils.OpenBrowser(Rebranding.LicenseLink);
        }

        /// <summary>
        /// Called only in the Active case, where the manager is non-null. A non-empty
        /// AdditionalLicenceInfo overrides the edition name, and any version other than Standard or
        /// Professional reads as Community.
        /// </summary>
        private string LicenceInfo()
        {
            if (m_minorVersion > 0)
            {
                if (!String.IsNullOrEmpty(AdditionalLicenceInfo))
                {
                    return AdditionalLicenceInfo;
                }

                switch (r_manager.Version)
                {
                    case ActivationVersion.Standard:
                        return "Standard version";
                    case ActivationVersion.Professional:
                        return "Professional version";
                    default:
                        return "Community version";
                }
            }

            return string.Empty;
        }

        private void UpdateActivateButton()
        {
            if (r_manager == null)
            {
                btnActivate.Visible = false;
                return;
            }

            // A fixed active licence hides the button. It shows when the licence is not active, or
            // when it is an active floating licence that can be released, which relabels it
            // Deactivate.
            btnActivate.Visible = r_manager.State != ActivationState.Active || IsActiveFloatingLicense;

            if (IsActiveFloatingLicense)
            {
                btnActivate.Text = "Deactivate";
                btnActivate.Image = Resources.Key_Remove;
            }
            else
            {
                btnActivate.Text = "Activate";
                btnActivate.Image = Resources.Key;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned by InitializeComponent, so this branch is skipped
            // unless something else creates it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// This method is used by the Form designer to initialize UI controls.
        /// </summary>
        private void InitializeComponent()
        {
			this.lblLicensedTo = new DevExpress.XtraEditors.LabelControl();
			this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
			this.lblCopyright = new DevExpress.XtraEditors.LabelControl();
			this.lblCustomerService = new DevExpress.XtraEditors.HyperlinkLabelControl();
			this.lblLicenseAgreement = new DevExpress.XtraEditors.HyperlinkLabelControl();
			this.lblVersion = new DevExpress.XtraEditors.LabelControl();
			this.lblProductName = new DevExpress.XtraEditors.LabelControl();
			this.btnActivate = new DevExpress.XtraEditors.SimpleButton();
			this.tlpBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblLicensedTo
			// 
			this.lblLicensedTo.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblLicensedTo.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblLicensedTo.Appearance.Options.UseBackColor = true;
			this.lblLicensedTo.Appearance.Options.UseFont = true;
			this.lblLicensedTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.lblLicensedTo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblLicensedTo.Location = new System.Drawing.Point(0, 0);
			this.lblLicensedTo.Name = "lblLicensedTo";
			this.lblLicensedTo.Padding = new System.Windows.Forms.Padding(23, 3, 23, 3);
			this.lblLicensedTo.Size = new System.Drawing.Size(426, 99);
			this.lblLicensedTo.TabIndex = 2;
			this.lblLicensedTo.Text = "Lisensed to: John Smith";
			// 
			// tlpBottom
			// 
			this.tlpBottom.AutoSize = true;
			this.tlpBottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpBottom.BackColor = System.Drawing.Color.Transparent;
			this.tlpBottom.ColumnCount = 2;
			this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 64F));
			this.tlpBottom.Controls.Add(this.lblCopyright, 0, 2);
			this.tlpBottom.Controls.Add(this.lblCustomerService, 0, 3);
			this.tlpBottom.Controls.Add(this.btnActivate, 1, 0);
			this.tlpBottom.Controls.Add(this.lblLicenseAgreement, 0, 4);
			this.tlpBottom.Controls.Add(this.lblVersion, 0, 1);
			this.tlpBottom.Controls.Add(this.lblProductName, 0, 0);
			this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.tlpBottom.Location = new System.Drawing.Point(0, 99);
			this.tlpBottom.Name = "tlpBottom";
			this.tlpBottom.Padding = new System.Windows.Forms.Padding(12);
			this.tlpBottom.RowCount = 5;
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpBottom.Size = new System.Drawing.Size(426, 134);
			this.tlpBottom.TabIndex = 12;
			// 
			// lblCopyright
			// 
			this.lblCopyright.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblCopyright.Appearance.Options.UseBackColor = true;
			this.lblCopyright.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCopyright.Location = new System.Drawing.Point(15, 59);
			this.lblCopyright.Name = "lblCopyright";
			this.lblCopyright.Size = new System.Drawing.Size(332, 13);
			this.lblCopyright.TabIndex = 7;
			this.lblCopyright.Text = "© 2017 SelsaRen LLC";
			// 
			// lblCustomerService
			// 
			this.lblCustomerService.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblCustomerService.Appearance.Options.UseBackColor = true;
			this.lblCustomerService.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblCustomerService.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblCustomerService.Location = new System.Drawing.Point(15, 87);
			this.lblCustomerService.Margin = new System.Windows.Forms.Padding(3, 12, 3, 3);
			this.lblCustomerService.Name = "lblCustomerService";
			this.lblCustomerService.Size = new System.Drawing.Size(332, 13);
			this.lblCustomerService.TabIndex = 9;
			this.lblCustomerService.TabStop = true;
			this.lblCustomerService.Text = "Customer service";
			this.lblCustomerService.HyperlinkClick += lblCustomerService_LinkClicked;
			// 
			// lblLicenseAgreement
			// 
			this.lblLicenseAgreement.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblLicenseAgreement.Appearance.Options.UseBackColor = true;
			this.lblLicenseAgreement.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblLicenseAgreement.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblLicenseAgreement.Location = new System.Drawing.Point(15, 106);
			this.lblLicenseAgreement.Name = "lblLicenseAgreement";
			this.lblLicenseAgreement.Size = new System.Drawing.Size(332, 13);
			this.lblLicenseAgreement.TabIndex = 10;
			this.lblLicenseAgreement.TabStop = true;
			this.lblLicenseAgreement.Text = "License agreement";
			this.lblLicenseAgreement.HyperlinkClick += lblLicenseAgreement_LinkClicked;
			// 
			// lblVersion
			// 
			this.lblVersion.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lblVersion.Appearance.Options.UseBackColor = true;
			this.lblVersion.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblVersion.Location = new System.Drawing.Point(15, 40);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(332, 13);
			this.lblVersion.TabIndex = 6;
			this.lblVersion.Text = "Version: 2010.01.0001";
			// 
			// lblProductName
			// 
			this.lblProductName.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblProductName.Appearance.Options.UseFont = true;
			this.lblProductName.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblProductName.Location = new System.Drawing.Point(15, 15);
			this.lblProductName.Name = "lblProductName";
			this.lblProductName.Size = new System.Drawing.Size(332, 19);
			this.lblProductName.TabIndex = 11;
			this.lblProductName.Text = "About";
			// 
			// btnActivate
			// 
			this.btnActivate.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnActivate.Appearance.Options.UseFont = true;
			this.btnActivate.AutoSize = true;
			this.btnActivate.Dock = System.Windows.Forms.DockStyle.Top;
			this.btnActivate.ImageOptions.Image = global::SelsaRen.Activation.UI.Properties.Resources.Key;
			this.btnActivate.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopCenter;
			this.btnActivate.Location = new System.Drawing.Point(353, 15);
			this.btnActivate.Name = "btnActivate";
			this.tlpBottom.SetRowSpan(this.btnActivate, 5);
			this.btnActivate.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			this.btnActivate.Size = new System.Drawing.Size(58, 53);
			this.btnActivate.TabIndex = 0;
			this.btnActivate.Text = "Activate";
			this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
			// 
			// AboutForm
			// 
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(426, 233);
			this.Controls.Add(this.lblLicensedTo);
			this.Controls.Add(this.tlpBottom);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AboutForm_KeyUp);
			this.tlpBottom.ResumeLayout(false);
			this.tlpBottom.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Methods 
	}
}
