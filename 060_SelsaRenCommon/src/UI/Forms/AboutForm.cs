using System;
using System.Drawing;
using System.Text;
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Properties;

namespace SelsaRen.Common.UI.Forms
{
	/// <summary> About form. </summary>
	internal class AboutForm : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Count of licences in use; any negative value hides the licences-used row, otherwise it
		/// is shown next to the manager's licence total.
		/// </summary>
		int m_activeLicenses;
		/// <summary>
		/// May be null, which DisplayUserInfo shows as a not-connected message and
		/// UpdateActivateButton answers by hiding the button.
		/// </summary>
		ActivationManager m_manager;

		System.ComponentModel.IContainer components;
		DevExpress.XtraEditors.LabelControl lblCopyright;
		DevExpress.XtraEditors.LabelControl lblVersion;
		DevExpress.XtraEditors.LabelControl lblLicensedTo;
		DevExpress.XtraEditors.SimpleButton btnActivate;
		DevExpress.XtraEditors.LabelControl lblProductName;
		DevExpress.XtraEditors.HyperlinkLabelControl lblLicenseAgreement;
		DevExpress.XtraLayout.LayoutControl lcMain;
		DevExpress.XtraLayout.LayoutControlGroup lgMain;
		DevExpress.XtraLayout.LayoutControlItem lcLicensedTo;
		DevExpress.XtraLayout.LayoutControlItem lcProductName;
		DevExpress.XtraLayout.LayoutControlItem lcVersion;
		DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		DevExpress.XtraLayout.LayoutControlItem lciActivate;
		DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		DevExpress.XtraEditors.LabelControl lblEdition;
		DevExpress.XtraLayout.LayoutControlItem lcEdition;
		DevExpress.XtraEditors.LabelControl lblServer;
		DevExpress.XtraLayout.LayoutControlItem lcServer;
		DevExpress.XtraEditors.LabelControl lblNumberOfLicenses;
		DevExpress.XtraLayout.LayoutControlItem lcNumberOfLicenses;
		DevExpress.XtraEditors.LabelControl lblSupport;
		DevExpress.XtraLayout.LayoutControlItem lcSupport;
		DevExpress.XtraEditors.LabelControl lblImage;
		DevExpress.XtraLayout.LayoutControlItem lcImage;

		/// <summary> Initializes a new instance of the <see cref="AboutForm"/> class. </summary>
		/// <param name="manager"> The manager. </param>
		/// <param name="activeLicenses"> The active licenses. </param>
		internal AboutForm(ActivationManager manager, int activeLicenses)
		{
			// Must run first, since SetIcons and SetProductIcon write to layout items that it
			// creates.
			InitializeComponent();

			SetIcons();

			m_manager = manager;
			m_activeLicenses = activeLicenses;
			lblCopyright.Text = "©" + " 2021 Northwind Tools Inc." + Environment.NewLine + "ALL RIGHTS RESERVED.";

			SetProductIcon();
		}

		/// <summary> The free product shown instead of the licensed one, or null. </summary>
		internal IProductInfo FreeProduct { get; set; }

		/// <summary>
		/// True only for a non-null manager that is Active on a floating licence; it decides both
		/// the button caption and what a click does.
		/// </summary>
		bool IsActiveFloatingLicense => m_manager != null && m_manager.State == ActivationState.Active && m_manager.IsFloatingLicense;

		/// <summary> Handles the Load event of the About form. </summary>
		/// <param name="e"> <see cref="EventArgs"/> instance containing the event data. </param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// In the designer, skip the runtime lookups of product and licence data.
			if (DesignMode)
				return;

			// FreeProduct is read here, so it must be set before the form loads to change the name
			// and version.
			lblProductName.Text = FreeProduct?.ProductName ?? ProductInfo.Instance.ProductName;
			lblVersion.Text = FreeProduct?.FormatVersion ?? ProductInfo.Instance.FormatVersion;
			DisplayUserInfo();
		}

		/// <summary> The AboutForm_KeyDown event. </summary>
		/// <param name="sender"> The Source of the event </param>
		/// <param name="e"> <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the 
		/// event data. </param>
		private void AboutForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				// KeyPreview is set in InitializeComponent, so the form sees Escape before the
				// focused control does; marking it handled stops it going further.
				e.Handled = true;
				Close();
			}
		}

		private void AboutForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Added so we could test application level exception handling
			if (e.Alt && e.Control && e.Shift && e.KeyCode == System.Windows.Forms.Keys.F12)
			{
				throw new Exception("Intentionally generated exception - for testing purposes only");
			}
		}

		/// <summary>
		/// An active floating licence is released, otherwise the activation UI opens; either way
		/// the state may have changed, so the rows are rebuilt.
		/// </summary>
		private void btnActivate_Click(object sender, EventArgs e)
		{
			if (IsActiveFloatingLicense)
			{
				Deactivator.Deactivate(m_manager, this);
				DisplayUserInfo();
				return;
			}

			ActivationUI.ShowActivation(this, m_manager, false);
			DisplayUserInfo();
		}

		private void lblLicenseAgreement_LinkClicked(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
		{
			WebUtils.OpenBrowser(@"https://www.selsaren.example/eula.pdf");
		}

		/// <summary>
		/// Order matters: the button and support rows are reset first, then free or managerless
		/// cases exit early, and only then do the state-based rows run.
		/// </summary>
		void DisplayUserInfo()
		{
			UpdateActivateButton();		
			// Hidden by default; only the Active case below turns support back on through
			// UpdateSupport.
			SetSupportVisibility(false);

			// A free product wins over any manager state and shows a single centred caption with
			// no label text.
			if (FreeProduct != null || ProductInfo.Instance.IsFreeProduct)
			{
				lcLicensedTo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				lcLicensedTo.TextVisible = false;
				lblLicensedTo.Text = GuiStrings.FreeProduct;
				lblLicensedTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
				Invalidate();
				return;
			}
			else if (m_manager == null)
			{
				lcLicensedTo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				lcLicensedTo.TextVisible = false;
				lblLicensedTo.Text = GuiStrings.NotConnectedToServer;
				lblLicensedTo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
				Invalidate();
				return;
			}

			// The server row appears only when the manager reports a non-empty server name.
			lcServer.Visibility = !string.IsNullOrEmpty(m_manager.FullServerName) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			if (!string.IsNullOrEmpty(m_manager.FullServerName))
				lblServer.Text = m_manager.FullServerName;

			lcLicensedTo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
			lblEdition.Text = GetEdition();
			lcEdition.Visibility = !string.IsNullOrWhiteSpace(lblEdition.Text) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

			// Reset to hidden first so a repeat call with a negative count does not leave the row
			// from an earlier call.
			lcNumberOfLicenses.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			if (m_activeLicenses >= 0)
			{
				lcNumberOfLicenses.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
				lblNumberOfLicenses.Text = string.Format(Properties.GuiStrings.NumberOfLicensesUsed, m_activeLicenses, m_manager.NumberOfLicenses);
			}

			// States not listed here keep whatever licensed-to text the row already had.
			switch (m_manager.State)
			{
				case ActivationState.AcquiringLicense:
					lcLicensedTo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
					// While acquiring, the licensed-to row is hidden and the button is indented 20
					// pixels on the left instead.
					lciActivate.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
					break;
				case ActivationState.Active:
					lcLicensedTo.Text = GuiStrings.LisensedToCaption;
					lblLicensedTo.Text = RemoveControlChars(m_manager.RegistrationInformation);
					UpdateSupport();
					break;
				case ActivationState.TrialPeriod:
					lcLicensedTo.Text = GuiStrings.EvaluationCaption;
					// The second argument adds a plural suffix only above one day: 5 days left
					// passes "s", while 1 or 0 passes an empty string.
					lblLicensedTo.Text = string.Format(GuiStrings.ExpiresIn, m_manager.TrialDaysLeft, (m_manager.TrialDaysLeft > 1 ? "s" : ""));
					break;
				case ActivationState.Preview:
					// Falls back to the evaluation caption when the preview resource is null.
					lcLicensedTo.Text = GuiStrings.Preview ?? GuiStrings.EvaluationCaption;
					lblLicensedTo.Text = string.Format(GuiStrings.ExpiresIn, m_manager.TrialDaysLeft, (m_manager.TrialDaysLeft > 1 ? "s" : ""));
					break;
				case ActivationState.TrialExpired:
					lcLicensedTo.Text = GuiStrings.EvaluationCaption;
					lblLicensedTo.Text = GuiStrings.TrialPeriodHasExpired;
					// Extra top padding on the label and bottom padding on the button space out
					// the expired message.
					lblLicensedTo.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
					lciActivate.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 15, 0);
					break;
			}

			Invalidate();
		}

		/// <summary>
		/// Returns an empty string when the manager has no edition or the version matches neither
		/// case, and DisplayUserInfo then hides the edition row.
		/// </summary>
		private string GetEdition()
		{
			if (!m_manager.HasEdition)
				return "";

			switch (m_manager.Version)
			{
				case ActivationVersion.Standard: return GuiStrings.StandardVersion;
				case ActivationVersion.Professional: return GuiStrings.ProfessionalVersion;
			}
			return string.Empty;
		}

		void RefreshRenewal()
		{
			try
			{
				SelsaRen.Activation.Activate.Automatically(m_manager, m_manager.ProductKey);
			}
			catch (ActivationErrorException exception)
			{
				using (ActivationErrorForm errorForm = new ActivationErrorForm(exception))
					errorForm.ShowDialog(this);
				return;
			}

			if (SelsaRen.Activation.Activate.WebErrorOccured)
			{
				System.Windows.Forms.DialogResult result = MetroMessage.Question(this, GuiStrings.NetworkErrorActivateManually, System.Windows.Forms.MessageBoxButtons.YesNo);
				if (result == System.Windows.Forms.DialogResult.Yes)
					ActivationUI.ShowActivation(this, m_manager, true);
				return;
			}

			SetSupportText(m_manager.LicenseSubscriptionExpiration);
		}

		/// <summary>
		/// Turns each run of control characters into one space and drops leading ones; "A\r\nB"
		/// gives "A B", "\nA" gives "A", and "A\n" gives "A " with a trailing space.
		/// </summary>
		private static string RemoveControlChars(string source)
		{
			if (string.IsNullOrEmpty(source))
				return string.Empty;

			var result = new StringBuilder();
			bool wasLastCharControl = true;
			foreach (char current in source)
			{
				if (char.IsControl(current))
				{
					if (!wasLastCharControl)
					{
						result.Append(" ");
						wasLastCharControl = true;
					}
					continue;
				}
				result.Append(current);
				wasLastCharControl = false;
			}

			return result.ToString();
		}

		private void SetIcons()
		{
			lcSupport.Image = Icons.Information.Small();
		}
		/// <summary>
		/// Hides the image row when the product has no icon; otherwise the label shows the 48-pixel
		/// image.
		/// </summary>
		private void SetProductIcon()
		{
			Icons icon = ProductInfo.Instance.ProductId.ProductIcon();
			if (icon == Icons.None)
			{
				lcImage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				return;
			}
			lblImage.Appearance.Image = icon.Large48();
		}

		/// <summary>
		/// The date compared and shown is read from the manager; a future date gives an information
		/// icon, one within the last year a warning, and anything older an error, so one that
		/// passed three months ago shows the warning.
		/// </summary>
		void SetSupportText(DateTime supportExpireDateTime)
		{
			DateTime expireDate = m_manager.LicenseSubscriptionExpiration;

			if (expireDate > DateTime.Now)
			{
				lblSupport.Appearance.Image = Icons.Information.Small();
				lblSupport.Text = GuiStrings.SupportExpireEarly + expireDate.ToShortDateString();
			}
			else if (expireDate > DateTime.Now.AddYears(-1))
			{
				lblSupport.Appearance.Image = Icons.Warning.Small();
				lblSupport.Text = GuiStrings.SupportExpired + expireDate.ToShortDateString();
			}
			else
			{
				lblSupport.Appearance.Image = Icons.Error.Small();
				lblSupport.Text = GuiStrings.SupportExpiredLate + expireDate.ToShortDateString();
			}
		}

		void SetSupportVisibility(bool visible)
		{
			lcSupport.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
		}

		/// <summary>
		/// Shown unless the product is free, and then only when not yet active or on an active
		/// floating licence; an active fixed licence hides it, and a trial shows Activate.
		/// </summary>
		void UpdateActivateButton()
		{
			if (m_manager == null)
			{
				lciActivate.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
				return;
			}

			bool visible = !ProductInfo.Instance.IsFreeProduct && (m_manager.State != ActivationState.Active || IsActiveFloatingLicense);
			lciActivate.Visibility = visible ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

			if (IsActiveFloatingLicense)
			{
				btnActivate.Text = "Deactivate";
				btnActivate.Image = Icons.Deactivate.Small();
			}
			else
			{
				btnActivate.Text = "Activate";
				btnActivate.Image = Icons.Activate.Small();
			}
		}

		/// <summary>
		/// Shows the support row and its text only when a manager exists.
		/// </summary>
		void UpdateSupport()
		{
			SetSupportVisibility(false);
			if (m_manager == null)
				return;

			SetSupportVisibility(true);
			DateTime supportExpireDate = m_manager.LicenseSubscriptionExpiration;
			SetSupportText(supportExpireDate);
		}

		/// <summary> Clean up any resources being used. </summary>
		/// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer's component container only on an explicit dispose, not from a
			// finalizer.
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout; the edition, server, licence-count and licensed-to rows start hidden,
		/// and the label texts here are placeholders that the runtime code replaces.
		/// </summary>
		private void InitializeComponent()
		{
			lblLicensedTo = new DevExpress.XtraEditors.LabelControl();
			lcMain = new DevExpress.XtraLayout.LayoutControl();
			lblImage = new DevExpress.XtraEditors.LabelControl();
			lblSupport = new DevExpress.XtraEditors.LabelControl();
			lblLicenseAgreement = new DevExpress.XtraEditors.HyperlinkLabelControl();
			btnActivate = new DevExpress.XtraEditors.SimpleButton();
			lblCopyright = new DevExpress.XtraEditors.LabelControl();
			lblEdition = new DevExpress.XtraEditors.LabelControl();
			lblServer = new DevExpress.XtraEditors.LabelControl();
			lblNumberOfLicenses = new DevExpress.XtraEditors.LabelControl();
			lblVersion = new DevExpress.XtraEditors.LabelControl();
			lblProductName = new DevExpress.XtraEditors.LabelControl();
			lgMain = new DevExpress.XtraLayout.LayoutControlGroup();
			lcProductName = new DevExpress.XtraLayout.LayoutControlItem();
			lcVersion = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			lcEdition = new DevExpress.XtraLayout.LayoutControlItem();
			lcServer = new DevExpress.XtraLayout.LayoutControlItem();
			lcSupport = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			lcNumberOfLicenses = new DevExpress.XtraLayout.LayoutControlItem();
			lcLicensedTo = new DevExpress.XtraLayout.LayoutControlItem();
			lciActivate = new DevExpress.XtraLayout.LayoutControlItem();
			lcImage = new DevExpress.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)lcMain).BeginInit();
			lcMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)lgMain).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcProductName).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcVersion).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcEdition).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcServer).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcSupport).BeginInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcNumberOfLicenses).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcLicensedTo).BeginInit();
			((System.ComponentModel.ISupportInitialize)lciActivate).BeginInit();
			((System.ComponentModel.ISupportInitialize)lcImage).BeginInit();
			SuspendLayout();
			// 
			// lblLicensedTo
			// 
			lblLicensedTo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			lblLicensedTo.Location = new System.Drawing.Point(93, 120);
			lblLicensedTo.Name = "lblLicensedTo";
			lblLicensedTo.Size = new System.Drawing.Size(52, 13);
			lblLicensedTo.StyleController = lcMain;
			lblLicensedTo.TabIndex = 2;
			lblLicensedTo.Text = "John Smith";
			// 
			// lcMain
			// 
			lcMain.AllowCustomization = false;
			lcMain.AutoSize = true;
			lcMain.Controls.Add(lblImage);
			lcMain.Controls.Add(lblSupport);
			lcMain.Controls.Add(lblLicenseAgreement);
			lcMain.Controls.Add(btnActivate);
			lcMain.Controls.Add(lblCopyright);
			lcMain.Controls.Add(lblEdition);
			lcMain.Controls.Add(lblServer);
			lcMain.Controls.Add(lblNumberOfLicenses);
			lcMain.Controls.Add(lblLicensedTo);
			lcMain.Controls.Add(lblVersion);
			lcMain.Controls.Add(lblProductName);
			lcMain.Dock = System.Windows.Forms.DockStyle.Fill;
			lcMain.Location = new System.Drawing.Point(0, 0);
			lcMain.Name = "lcMain";
			lcMain.OptionsView.UseParentAutoScaleFactor = true;
			lcMain.Root = lgMain;
			lcMain.Size = new System.Drawing.Size(336, 294);
			lcMain.TabIndex = 13;
			lcMain.Text = "layoutControl1";
			// 
			// lblImage
			// 
			lblImage.Location = new System.Drawing.Point(12, 12);
			lblImage.Name = "lblImage";
			lblImage.Size = new System.Drawing.Size(218, 13);
			lblImage.StyleController = lcMain;
			lblImage.TabIndex = 15;
			// 
			// lblSupport
			// 
			lblSupport.AllowHtmlString = true;
			lblSupport.Appearance.Options.UseImage = true;
			lblSupport.Cursor = System.Windows.Forms.Cursors.Default;
			lblSupport.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			lblSupport.Location = new System.Drawing.Point(32, 179);
			lblSupport.Name = "lblSupport";
			lblSupport.Size = new System.Drawing.Size(136, 13);
			lblSupport.StyleController = lcMain;
			lblSupport.TabIndex = 12;
			lblSupport.Text = "Support will expire on [date]";
			// 
			// lblLicenseAgreement
			// 
			lblLicenseAgreement.Appearance.BackColor = System.Drawing.Color.Transparent;
			lblLicenseAgreement.Appearance.Options.UseBackColor = true;
			lblLicenseAgreement.Cursor = System.Windows.Forms.Cursors.Hand;
			lblLicenseAgreement.Location = new System.Drawing.Point(234, 269);
			lblLicenseAgreement.Name = "lblLicenseAgreement";
			lblLicenseAgreement.Size = new System.Drawing.Size(90, 13);
			lblLicenseAgreement.StyleController = lcMain;
			lblLicenseAgreement.TabIndex = 10;
			lblLicenseAgreement.TabStop = true;
			lblLicenseAgreement.Text = "License agreement";
			lblLicenseAgreement.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(lblLicenseAgreement_LinkClicked);
			// 
			// btnActivate
			// 
			btnActivate.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			btnActivate.Appearance.Options.UseFont = true;
			btnActivate.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			btnActivate.Location = new System.Drawing.Point(151, 116);
			btnActivate.MaximumSize = new System.Drawing.Size(68, 22);
			btnActivate.MinimumSize = new System.Drawing.Size(68, 22);
			btnActivate.Name = "btnActivate";
			btnActivate.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.False;
			btnActivate.Size = new System.Drawing.Size(68, 22);
			btnActivate.StyleController = lcMain;
			btnActivate.TabIndex = 0;
			btnActivate.Text = "Activate";
			btnActivate.Click += new EventHandler(btnActivate_Click);
			// 
			// lblCopyright
			// 
			lblCopyright.Appearance.BackColor = System.Drawing.Color.Transparent;
			lblCopyright.Appearance.Options.UseBackColor = true;
			lblCopyright.Location = new System.Drawing.Point(12, 256);
			lblCopyright.Name = "lblCopyright";
			lblCopyright.Size = new System.Drawing.Size(138, 26);
			lblCopyright.StyleController = lcMain;
			lblCopyright.TabIndex = 7;
			lblCopyright.Text = "© 2019 Northwind Tools Inc.\r\nALL RIGHTS RESERVED.";
			// 
			// lblEdition
			// 
			lblEdition.Location = new System.Drawing.Point(93, 82);
			lblEdition.Name = "lblEdition";
			lblEdition.Size = new System.Drawing.Size(58, 13);
			lblEdition.StyleController = lcMain;
			lblEdition.TabIndex = 2;
			lblEdition.Text = "Professional";
			// 
			// lblServer
			// 
			lblServer.Location = new System.Drawing.Point(93, 99);
			lblServer.Name = "lblServer";
			lblServer.Size = new System.Drawing.Size(32, 13);
			lblServer.StyleController = lcMain;
			lblServer.TabIndex = 2;
			lblServer.Text = "Server";
			// 
			// lblNumberOfLicenses
			// 
			lblNumberOfLicenses.Location = new System.Drawing.Point(93, 142);
			lblNumberOfLicenses.Name = "lblNumberOfLicenses";
			lblNumberOfLicenses.Size = new System.Drawing.Size(100, 13);
			lblNumberOfLicenses.StyleController = lcMain;
			lblNumberOfLicenses.TabIndex = 2;
			lblNumberOfLicenses.Text = "0 of 10 licenses used";
			// 
			// lblVersion
			// 
			lblVersion.Location = new System.Drawing.Point(93, 65);
			lblVersion.Name = "lblVersion";
			lblVersion.Size = new System.Drawing.Size(68, 13);
			lblVersion.StyleController = lcMain;
			lblVersion.TabIndex = 6;
			lblVersion.Text = "2010.01.0001";
			// 
			// lblProductName
			// 
			lblProductName.Appearance.FontSizeDelta = 10;
			lblProductName.Appearance.Options.UseFont = true;
			lblProductName.Location = new System.Drawing.Point(244, 12);
			lblProductName.Name = "lblProductName";
			lblProductName.Size = new System.Drawing.Size(80, 29);
			lblProductName.StyleController = lcMain;
			lblProductName.TabIndex = 11;
			lblProductName.Text = "Product";
			// 
			// lgMain
			// 
			lgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			lgMain.GroupBordersVisible = false;
			lgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
				lcProductName,
				lcVersion,
				layoutControlItem4,
				lcEdition,
				lcServer,
				lcSupport,
				layoutControlItem7,
				lcNumberOfLicenses,
				lcLicensedTo,
				lciActivate,
				lcImage});
			lgMain.Name = "lgMain";
			lgMain.Size = new System.Drawing.Size(336, 294);
			lgMain.TextVisible = false;
			// 
			// lcProductName
			// 
			lcProductName.Control = lblProductName;
			lcProductName.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			lcProductName.FillControlToClientArea = false;
			lcProductName.Location = new System.Drawing.Point(232, 0);
			lcProductName.Name = "lcProductName";
			lcProductName.Size = new System.Drawing.Size(84, 33);
			lcProductName.TextSize = new System.Drawing.Size(0, 0);
			lcProductName.TextVisible = false;
			lcProductName.TrimClientAreaToControl = false;
			// 
			// lcVersion
			// 
			lcVersion.Control = lblVersion;
			lcVersion.Location = new System.Drawing.Point(0, 33);
			lcVersion.Name = "lcVersion";
			lcVersion.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 22, 2);
			lcVersion.Size = new System.Drawing.Size(316, 37);
			lcVersion.Text = "Version: ";
			lcVersion.TextSize = new System.Drawing.Size(58, 13);
			// 
			// layoutControlItem4
			// 
			layoutControlItem4.Control = lblCopyright;
			layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.BottomLeft;
			layoutControlItem4.Location = new System.Drawing.Point(0, 184);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 62, 2);
			layoutControlItem4.Size = new System.Drawing.Size(142, 90);
			layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem4.TextVisible = false;
			layoutControlItem4.TrimClientAreaToControl = false;
			// 
			// lcEdition
			// 
			lcEdition.Control = lblEdition;
			lcEdition.Location = new System.Drawing.Point(0, 70);
			lcEdition.Name = "lcEdition";
			lcEdition.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
			lcEdition.Size = new System.Drawing.Size(316, 17);
			lcEdition.Text = "Edition:";
			lcEdition.TextSize = new System.Drawing.Size(58, 13);
			lcEdition.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcServer
			// 
			lcServer.Control = lblServer;
			lcServer.Location = new System.Drawing.Point(0, 87);
			lcServer.Name = "lcServer";
			lcServer.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
			lcServer.Size = new System.Drawing.Size(316, 17);
			lcServer.Text = "Server:";
			lcServer.TextSize = new System.Drawing.Size(58, 13);
			lcServer.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcSupport
			// 
			lcSupport.Control = lblSupport;
			lcSupport.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			lcSupport.Location = new System.Drawing.Point(0, 147);
			lcSupport.Name = "lcSupport";
			lcSupport.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 22, 2);
			lcSupport.Size = new System.Drawing.Size(316, 37);
			lcSupport.Text = " test";
			lcSupport.TextSize = new System.Drawing.Size(0, 0);
			lcSupport.TextVisible = false;
			lcSupport.TrimClientAreaToControl = false;
			// 
			// layoutControlItem7
			// 
			layoutControlItem7.Control = lblLicenseAgreement;
			layoutControlItem7.ControlAlignment = System.Drawing.ContentAlignment.BottomRight;
			layoutControlItem7.Location = new System.Drawing.Point(142, 184);
			layoutControlItem7.Name = "layoutControlItem7";
			layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(82, 2, 62, 2);
			layoutControlItem7.Size = new System.Drawing.Size(174, 90);
			layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem7.TextVisible = false;
			layoutControlItem7.TrimClientAreaToControl = false;
			// 
			// lcNumberOfLicenses
			// 
			lcNumberOfLicenses.Control = lblNumberOfLicenses;
			lcNumberOfLicenses.Location = new System.Drawing.Point(0, 130);
			lcNumberOfLicenses.Name = "lcNumberOfLicenses";
			lcNumberOfLicenses.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 2, 2, 2);
			lcNumberOfLicenses.Size = new System.Drawing.Size(316, 17);
			lcNumberOfLicenses.Text = " ";
			lcNumberOfLicenses.TextSize = new System.Drawing.Size(58, 13);
			lcNumberOfLicenses.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcLicensedTo
			// 
			lcLicensedTo.Control = lblLicensedTo;
			lcLicensedTo.ControlAlignment = System.Drawing.ContentAlignment.MiddleLeft;
			lcLicensedTo.CustomizationFormText = "Licensed to:";
			lcLicensedTo.Location = new System.Drawing.Point(0, 104);
			lcLicensedTo.Name = "lcLicensedTo";
			lcLicensedTo.Padding = new DevExpress.XtraLayout.Utils.Padding(22, 4, 2, 2);
			lcLicensedTo.Size = new System.Drawing.Size(139, 26);
			lcLicensedTo.Text = "Licensed to:";
			lcLicensedTo.TextSize = new System.Drawing.Size(58, 13);
			lcLicensedTo.TrimClientAreaToControl = false;
			lcLicensedTo.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lciActivate
			// 
			lciActivate.Control = btnActivate;
			lciActivate.Location = new System.Drawing.Point(139, 104);
			lciActivate.MaxSize = new System.Drawing.Size(80, 26);
			lciActivate.MinSize = new System.Drawing.Size(80, 26);
			lciActivate.Name = "lciActivate";
			lciActivate.Size = new System.Drawing.Size(177, 26);
			lciActivate.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lciActivate.Text = " ";
			lciActivate.TextSize = new System.Drawing.Size(0, 0);
			lciActivate.TextVisible = false;
			// 
			// lcImage
			// 
			lcImage.Control = lblImage;
			lcImage.Location = new System.Drawing.Point(0, 0);
			lcImage.Name = "lcImage";
			lcImage.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 12, 2, 2);
			lcImage.Size = new System.Drawing.Size(232, 33);
			lcImage.TextSize = new System.Drawing.Size(0, 0);
			lcImage.TextVisible = false;
			// 
			// AboutForm
			// 
			Appearance.Options.UseFont = true;
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			AutoSize = true;
			AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			ClientSize = new System.Drawing.Size(482, 348);
			Controls.Add(lcMain);
			Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			KeyPreview = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "AboutForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "About";
			KeyDown += new System.Windows.Forms.KeyEventHandler(AboutForm_KeyDown);
			KeyUp += new System.Windows.Forms.KeyEventHandler(AboutForm_KeyUp);
			((System.ComponentModel.ISupportInitialize)lcMain).EndInit();
			lcMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)lgMain).EndInit();
			((System.ComponentModel.ISupportInitialize)lcProductName).EndInit();
			((System.ComponentModel.ISupportInitialize)lcVersion).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
			((System.ComponentModel.ISupportInitialize)lcEdition).EndInit();
			((System.ComponentModel.ISupportInitialize)lcServer).EndInit();
			((System.ComponentModel.ISupportInitialize)lcSupport).EndInit();
			((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
			((System.ComponentModel.ISupportInitialize)lcNumberOfLicenses).EndInit();
			((System.ComponentModel.ISupportInitialize)lcLicensedTo).EndInit();
			((System.ComponentModel.ISupportInitialize)lciActivate).EndInit();
			((System.ComponentModel.ISupportInitialize)lcImage).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
