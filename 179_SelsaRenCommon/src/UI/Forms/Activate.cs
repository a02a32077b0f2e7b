/*
 * Windows Forms activation dialog that shows a days-left bar, an activation-key box, a read-only
 * hardware ID box and a manual/automatic choice, and is opened modally through the static Show
 * overloads. Every Show overload ends in the nine-argument one, which returns OK at once when the
 * manager already reports Activated. Otherwise it builds the form, copies the caller's options
 * into its fields, runs ShowDialog and may restart the application afterwards. Closing is
 * coordinated through generateDialog: button handlers set it before closing, and OnClosing forces
 * Cancel for any other way of closing. Link labels made by GetLabel share hover state in
 * CurrentLink and CurrentLinkObject, and they open their link data with the shell when clicked.
 */
using System;
using System.Drawing;
using System.Management;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.AddIns;
using SelsaRen.Common.Activation;
using SelsaRen.Common.Serialization;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Common.UI.Forms
{
	/// <summary>
	/// Implements an Activation dialog box, allowing entry of an Activation Key
	/// </summary>
	public partial class Activate : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnFaqs;
		private System.Windows.Forms.Button btnEvalute;
		private System.Windows.Forms.ToolTip tooltip;
		private SelsaRen.Common.UI.Controls.HelpButton axHelpButton;
		private System.Windows.Forms.Label lblDaysLeft;
		private System.Windows.Forms.Button btnActivate;
		private System.Windows.Forms.Label lblThanks;
		private System.Windows.Forms.Label lblUnlockCode;
		private System.Windows.Forms.ProgressBar prbDays;
		private System.Windows.Forms.TextBox edtUnlockCode;
		private System.Windows.Forms.Label lblHardwareID;
		private System.Windows.Forms.TextBox edtHardwareID;
		private System.Windows.Forms.GroupBox gbxMainInformation;
		private System.Windows.Forms.PictureBox pbxLogo;
		private System.Windows.Forms.GroupBox gbxHelpfulLinks;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cmbActivationType;
		/// <summary>
		/// Combo box item that wraps one flag; ToString supplies the text the drop-down list shows,
		/// "Manual" for true and "Automatic" for false.
		/// </summary>
		private sealed class ActivationTypeNLSPair
		{
			private readonly bool bManual;

			public ActivationTypeNLSPair(bool manual)
			{
				bManual = manual;
			}

			/// <summary>
			/// Returns the wrapped flag; IsManualActivation reads and matches items through this
			/// property.
			/// </summary>
			public bool _Deleted
			{
				get { return bManual; }
			}

			public override string ToString()
			{
				return bManual ? "Manual" : "Automatic";
			}
		}

		/// <summary>
		/// Starts true, but Show overwrites it from its exitAppOnActivation argument before the
		/// dialog opens, and ShareActivationData may clear it.
		/// </summary>
		private bool bExitAppOnActivation = true;

		private bool bRestartDialog;
		private const string http_address_buy = "http://www.vendor.example/purchase_s.asp";
		internal const string http_address_create_key = "http://www.vendor.example/activation";
		private const string http_address_faqs = "http://www.vendor.example/faqs_activation.asp";
		private const string http_address_sales_faqs = "http://www.vendor.example/sales_faq.asp";

		private const string Message_RestartRequired = "The application must be restarted now to complete the activation process.";
		private const string Message_Succeeded = "This software has been successfully activated.";
		private const string Message_Succeeded_WithRestart = "The application will be restarted now to complete the activation process.";

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a managed dispose releases the container, which owns the tooltip created in
			// InitializeComponent.
			if (disposing)
				if (components != null)
					components.Dispose();

			base.Dispose(disposing);
		}

        /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnFaqs = new System.Windows.Forms.Button();
			this.btnEvalute = new System.Windows.Forms.Button();
			this.tooltip = new System.Windows.Forms.ToolTip(this.components);
			this.lblUnlockCode = new System.Windows.Forms.Label();
			this.edtUnlockCode = new System.Windows.Forms.TextBox();
			this.lblHardwareID = new System.Windows.Forms.Label();
			this.btnActivate = new System.Windows.Forms.Button();
			this.lblDaysLeft = new System.Windows.Forms.Label();
			this.lblThanks = new System.Windows.Forms.Label();
			this.prbDays = new System.Windows.Forms.ProgressBar();
			this.edtHardwareID = new System.Windows.Forms.TextBox();
			this.gbxMainInformation = new System.Windows.Forms.GroupBox();
			this.pbxLogo = new System.Windows.Forms.PictureBox();
			this.gbxHelpfulLinks = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmbActivationType = new System.Windows.Forms.ComboBox();
			this.axHelpButton = new SelsaRen.Common.UI.Controls.HelpButton();
			((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
			this.SuspendLayout();
			//
			// btnCancel
			//
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(606, 325);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 21);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.OnCancelClick);
			//
			// btnFaqs
			//
			this.btnFaqs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnFaqs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnFaqs.Location = new System.Drawing.Point(88, 325);
			this.btnFaqs.Name = "btnFaqs";
			this.btnFaqs.Size = new System.Drawing.Size(72, 21);
			this.btnFaqs.TabIndex = 0;
			this.btnFaqs.Text = "&Buy";
			this.btnFaqs.Click += new System.EventHandler(this.OnBuyClick);
			//
			// btnEvalute
			//
			this.btnEvalute.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEvalute.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEvalute.Location = new System.Drawing.Point(526, 325);
			this.btnEvalute.Name = "btnEvalute";
			this.btnEvalute.Size = new System.Drawing.Size(72, 21);
			this.btnEvalute.TabIndex = 1;
            this.btnEvalute.Text = "&Try";
			this.btnEvalute.Click += new System.EventHandler(this.OnEvaluateClick);
			//
			// lblUnlockCode
			//
			this.lblUnlockCode.AutoSize = true;
			this.lblUnlockCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblUnlockCode.Location = new System.Drawing.Point(175, 60);
			this.lblUnlockCode.Name = "lblUnlockCode";
			this.lblUnlockCode.Size = new System.Drawing.Size(78, 13);
			this.lblUnlockCode.TabIndex = 6;
			this.lblUnlockCode.Text = "Activation &Key:";
			this.tooltip.SetToolTip(this.lblUnlockCode, "Copy Activation Key exactly as it appears in order confirm");
			//
			// edtUnlockCode
			//
			this.edtUnlockCode.Location = new System.Drawing.Point(266, 56);
			this.edtUnlockCode.MaxLength = 32;
			this.edtUnlockCode.Name = "edtUnlockCode";
			this.edtUnlockCode.Size = new System.Drawing.Size(153, 20);
			this.edtUnlockCode.TabIndex = 7;
			this.tooltip.SetToolTip(this.edtUnlockCode, "Copy Activation Key exactly as it appears in order confirm");
			this.edtUnlockCode.TextChanged += new System.EventHandler(this.edtUnlockCode_TextChanged);
			//
			// lblHardwareID
			//
			this.lblHardwareID.AutoSize = true;
			this.lblHardwareID.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblHardwareID.Location = new System.Drawing.Point(175, 84);
			this.lblHardwareID.Name = "lblHardwareID";
			this.lblHardwareID.Size = new System.Drawing.Size(70, 13);
			this.lblHardwareID.TabIndex = 9;
			this.lblHardwareID.Text = "Hardware &ID:";
			//
			// btnActivate
			//
			this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnActivate.Location = new System.Drawing.Point(448, 55);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new System.Drawing.Size(72, 21);
			this.btnActivate.TabIndex = 8;
			this.btnActivate.Text = "&Activate";
			this.btnActivate.Click += new System.EventHandler(this.OnUpdateMyCopyClick);
			//
			// lblDaysLeft
			//
			this.lblDaysLeft.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDaysLeft.Location = new System.Drawing.Point(425, 29);
			this.lblDaysLeft.Name = "lblDaysLeft";
			this.lblDaysLeft.Size = new System.Drawing.Size(114, 16);
			this.lblDaysLeft.TabIndex = 5;
			this.lblDaysLeft.Text = "Days Left";
			this.lblDaysLeft.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// lblThanks
			//
			this.lblThanks.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblThanks.Location = new System.Drawing.Point(174, 8);
			this.lblThanks.Name = "lblThanks";
			this.lblThanks.Size = new System.Drawing.Size(365, 18);
			this.lblThanks.TabIndex = 3;
			this.lblThanks.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// prbDays
			//
			this.prbDays.Location = new System.Drawing.Point(174, 29);
			this.prbDays.Name = "prbDays";
			this.prbDays.Size = new System.Drawing.Size(245, 16);
			this.prbDays.TabIndex = 4;
			//
			// edtHardwareID
			//
			this.edtHardwareID.Location = new System.Drawing.Point(266, 80);
			this.edtHardwareID.Name = "edtHardwareID";
			this.edtHardwareID.ReadOnly = true;
			this.edtHardwareID.Size = new System.Drawing.Size(153, 20);
			this.edtHardwareID.TabIndex = 10;
			//
			// gbxMainInformation
			//
			this.gbxMainInformation.Location = new System.Drawing.Point(174, 128);
			this.gbxMainInformation.Name = "gbxMainInformation";
			this.gbxMainInformation.Padding = new System.Windows.Forms.Padding(4, 2, 2, 2);
			this.gbxMainInformation.Size = new System.Drawing.Size(503, 180);
			this.gbxMainInformation.TabIndex = 14;
			this.gbxMainInformation.TabStop = false;
			//
			// pbxLogo
			//
			this.pbxLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbxLogo.Location = new System.Drawing.Point(0, 0);
			this.pbxLogo.Name = "pbxLogo";
			this.pbxLogo.Size = new System.Drawing.Size(166, 315);
			this.pbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbxLogo.TabIndex = 10;
			this.pbxLogo.TabStop = false;
			//
			// gbxHelpfulLinks
			//
			this.gbxHelpfulLinks.Location = new System.Drawing.Point(549, 2);
			this.gbxHelpfulLinks.Name = "gbxHelpfulLinks";
			this.gbxHelpfulLinks.Padding = new System.Windows.Forms.Padding(8, 3, 3, 3);
			this.gbxHelpfulLinks.Size = new System.Drawing.Size(128, 124);
			this.gbxHelpfulLinks.TabIndex = 13;
			this.gbxHelpfulLinks.TabStop = false;
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(175, 108);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(84, 13);
			this.label1.TabIndex = 11;
			this.label1.Text = "Activation Type:";
			//
			// cmbActivationType
			//
			this.cmbActivationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbActivationType.Location = new System.Drawing.Point(266, 104);
			this.cmbActivationType.Name = "cmbActivationType";
			this.cmbActivationType.Size = new System.Drawing.Size(153, 21);
			this.cmbActivationType.TabIndex = 12;
			//
			// axHelpButton
			//
			this.axHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.axHelpButton.Font = new System.Drawing.Font("Tahoma", 8F);
			this.axHelpButton.Location = new System.Drawing.Point(8, 325);
			this.axHelpButton.Name = "axHelpButton";
			this.axHelpButton.Size = new System.Drawing.Size(72, 21);
			this.axHelpButton.TabIndex = 15;
			this.axHelpButton.TopicName = "Common/Activation_FAQs.htm";
			//
			// Activate
			//
			this.AcceptButton = this.btnActivate;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(686, 354);
			this.Controls.Add(this.cmbActivationType);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.gbxHelpfulLinks);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.pbxLogo);
			this.Controls.Add(this.btnEvalute);
			this.Controls.Add(this.gbxMainInformation);
			this.Controls.Add(this.btnFaqs);
			this.Controls.Add(this.edtHardwareID);
			this.Controls.Add(this.axHelpButton);
			this.Controls.Add(this.lblThanks);
			this.Controls.Add(this.btnActivate);
			this.Controls.Add(this.edtUnlockCode);
			this.Controls.Add(this.lblHardwareID);
			this.Controls.Add(this.lblUnlockCode);
			this.Controls.Add(this.lblDaysLeft);
			this.Controls.Add(this.prbDays);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Activate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Activate_Paint);
			((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Raised by ShareActivationData after the success message has been shown.
		/// </summary>
		internal static event EventHandler ActivationCompleted;

		/// <summary>
		/// Receives the serverName argument in Show; an empty string when the caller gives none.
		/// </summary>
		private string fileName = string.Empty;
		private static string helpFile;
		/// <summary>
		/// Show uses this as the help button topic unless it is null or empty, in which case it
		/// falls back to the FAQ address constant.
		/// </summary>
		private static string helpTopicName = http_address_faqs;

		private bool evaluationActive;

        /// <summary>
        /// Set by the button handlers just before they close the form, so OnClosing keeps the
        /// DialogResult they chose.
        /// </summary>
        private bool generateDialog;
        private bool canShowGuids;
		private Image Picture;

        /// <summary>
        /// Receives the variableLicenseSettings argument of Show, which is true only on the IAddIn
        /// overload path.
        /// </summary>
        private readonly bool suppressShowDialog;

        /// <summary>
        /// LinkLabel subclass that exposes the protected PointInLink, so the mouse handlers can
        /// find which link lies under the cursor.
        /// </summary>
        private class CustomLinkLabel : LinkLabel
        {
            public LinkLabel.Link GetLink(Point point)
            {
                // Returns null when the point is not over any link.
                return PointInLink(point.X, point.Y);
            }
        }

        private CustomLinkLabel CurrentLink;
        private LinkLabel.Link CurrentLinkObject;
        private int initialLicenseKeyRequestCount;

		private Activate(ActivationManager amgr, bool suppressShowDialog, int initialLicenseKeyRequestCount)
		{
            this.suppressShowDialog = suppressShowDialog;
			this.InitializeComponent();
            this.activationManger = amgr;
			this.Picture = null;

            // Flag false gives the "Automatic" item; it is added first and selected, so the dialog
            // opens with Automatic chosen.
            ActivationTypeNLSPair pair_manual = new ActivationTypeNLSPair(false);
            this.cmbActivationType.Items.Add(pair_manual);
            this.cmbActivationType.Items.Add(new ActivationTypeNLSPair(true));
            this.cmbActivationType.SelectedItem = pair_manual;

			this.initialLicenseKeyRequestCount = initialLicenseKeyRequestCount;
		}

        private string ActivationProductName
        {
            get
            {
                return this.activationManger.ProductName;
            }
        }

        /// <summary>
        /// base.OnClosing runs first, so handlers still see the earlier result. Any close not
        /// started by a button, such as the title bar close box, leaves generateDialog false and
        /// ends as Cancel.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            if (!generateDialog)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.activationManger != null)
            {
                // The per-product info keeps its own flag, so the warning below is shown once and
                // is not repeated on later openings while the data stays deleted.
                ProductActivationInfo info = ProductActivationInfo.GetInfo(this.activationManger.ProductName);
                if (this.activationManger.ActivationDataWasDeleted)
                {
                    if (!info.ActivationDataWasDeleted)
                    {
                        Messages.Show("Due to recent changes on your machine, the application's activation information is no longer valid. Please re-activate.");
                        // Marks the warning as shown; the else branch clears it again once the
                        // data is valid, which re-arms the warning for a later loss.
                        info.ActivationDataWasDeleted = true;
                    }
                }
                else
                {
                    // If the activation data is good, then set the info flag so we get the dialog the next
                    // time the activation data is bad.
                    info.ActivationDataWasDeleted = false;
                }
            }
        }

		/// <summary>
		/// Fills the two group boxes with alternating bold headings and body labels, placing
		/// clickable ranges inside the body text with Links.Add(start, length, data).
		/// </summary>
		private void InitializeHelpfulLinks()
		{
			this.gbxMainInformation.Margin = new Padding(4, 1, 4, 2);

			// One bold font is shared by all the heading labels created below.
			Font bold = new Font(this.Font, FontStyle.Bold);

			// Heading
			LinkLabel header = GetLabel(true, this.gbxMainInformation);
			header.Font = bold;
			header.Text = "What is this?";

			StringBuilder sb = new StringBuilder();

			// Body
			sb.Append("This is a trial version notice indicating that this software is for evaluation purposes only. ");
			sb.Append("To use all of the features of this software beyond ");
			// A time-limited key names its expiry date; otherwise the trial length is named, for
			// example TotalTrialDays 30 yields "beyond the 30-day trial period".
			if (ActivationState.TimeLimitedKey == GetState(this.activationManger))
			{
				sb.Append(this.activationManger.KeyExpirationDate.ToShortDateString());
			}
			else
			{
				sb.Append("the ");
				sb.Append(this.activationManger.TotalTrialDays.ToString("D"));
				sb.Append("-day trial period");
			}

			sb.Append(", the software must be activated.");
			sb.AppendLine();

			header = GetLabel(false, this.gbxMainInformation);
			header.Text = sb.ToString();

			// Heading
			header = GetLabel(true, this.gbxMainInformation);
			header.Font = bold;
			header.Text = "How to Activate";

			// Setting Length to 0 empties the builder so the next body starts at offset 0, which
			// the link ranges depend on.
			sb.Length = 0;

			// Body
			header = GetLabel(false, this.gbxMainInformation);
			header.Links.Clear();
			sb.Append("Enter a valid Activation Key, select the preferred Activation Type, then click the Activate button. You may also activate ");
			// The link range starts where "online" begins in the text; its length is the builder
			// length after appending minus startPos, so 6 for "online".
			int startPos = sb.Length;
			sb.Append("online");
			header.Links.Add(startPos, sb.Length - startPos, http_address_create_key);
			sb.AppendLine(" .");
			header.Text = sb.ToString();

			sb.Length = 0;

			// Heading
			header = GetLabel(true, this.gbxMainInformation);
			header.Font = bold;
			header.Text = "How to Purchase";

			header = GetLabel(false, this.gbxMainInformation);
			sb.Append("An Activation Key can be purchased ");
			startPos = sb.Length;
			sb.Append("online");
			header.Links.Add(startPos, sb.Length - startPos, http_address_buy);
			sb.Append(" . Please check ");
			startPos = sb.Length;
			sb.Append("SelsaRen's Sales FAQ");
			header.Links.Add(startPos, sb.Length - startPos, http_address_sales_faqs);
			sb.Append(" for more purchasing options and other helpful information.");
			header.Text = sb.ToString();

			sb.Length = 0;

			// Heading
			header = GetLabel(true, this.gbxHelpfulLinks);
			header.Font = bold;
			header.Text = "Helpful Links";

			// Body
			header = GetLabel(false, this.gbxHelpfulLinks);
			// Each entry records its start, appends its text, adds a link over exactly that text
			// and then a line break. The final Text assignment holds the full string that all six
			// ranges index into.
			startPos = sb.Length;
			sb.Append("Activation Guide");
			header.Links.Add(startPos, sb.Length - startPos, http_address_faqs);
			sb.AppendLine();
			startPos = sb.Length;
			sb.Append("Activation FAQs");
			header.Links.Add(startPos, sb.Length - startPos, "http://www.vendor.example/faqs_activation.asp#Activation_FAQs");
			sb.AppendLine();
			header.Text = sb.ToString();
			startPos = sb.Length;
			sb.Append("Troubleshooting");
			header.Links.Add(startPos, sb.Length - startPos, "http://www.vendor.example/faqs_activation.asp#Activation_Troubleshooting");
			sb.AppendLine();
			startPos = sb.Length;
			sb.Append("Online Activation");
			header.Links.Add(startPos, sb.Length - startPos, "http://www.vendor.example/Activate.asp");
			sb.AppendLine();
			header.Text = sb.ToString();
			startPos = sb.Length;
			sb.Append("Purchase Online");
			header.Links.Add(startPos, sb.Length - startPos, "http://www.vendor.example/purchase_s.asp");
			sb.AppendLine();
			startPos = sb.Length;
			sb.Append("Sales FAQs");
			header.Links.Add(startPos, sb.Length - startPos, "http://www.vendor.example/sales_faq.asp");
			header.Text = sb.ToString();
		}

		/// <summary>
		/// Creates a wrapping, top-docked link label inside the group box; lastPaddingZero gives
		/// headings no bottom padding, while bodies get 3 pixels.
		/// </summary>
		private LinkLabel GetLabel(bool lastPaddingZero, GroupBox groupBox)
		{
			LinkLabel result = new CustomLinkLabel();
			groupBox.Controls.Add(result);
			result.AutoSize = true;
			result.Dock = DockStyle.Top;
			// A height of 0 leaves the height unlimited, while the width cap makes AutoSize wrap
			// the text. For example, a client width of 503 with paddings 4 and 2 gives 497.
			result.MaximumSize = new Size(groupBox.ClientSize.Width - groupBox.Padding.Left - groupBox.Padding.Right, 0);
			result.Padding = new Padding(4, 0, 4, (lastPaddingZero ? 0 : 3));
			// Counted after the Add, so the labels get rising tab indexes 1, 2, 3 in creation
			// order.
			result.TabIndex = groupBox.Controls.Count;
			result.TabStop = true;
			result.UseCompatibleTextRendering = true;
			result.VisitedLinkColor = Color.Red;
			// Docked controls are laid out from the highest child index down, so putting each new
			// label at index 0 docks it last and places it below the labels created before it.
			groupBox.Controls.SetChildIndex(result, 0);

			result.Links.Clear();
			// The click handler is static and reads only the link's own data; the hover handlers
			// are instance methods because they track CurrentLink.
			result.LinkClicked += OnLinkLabelClick;
			result.MouseMove += this.OnLinkLabelMouseMove;
			result.MouseLeave += this.OnLinkLabelMouseLeave;

			return result;
		}

		/// <summary>
		/// Clears every link on the label that was last hovered, then forgets the hover state, so
		/// no link stays red after the cursor leaves.
		/// </summary>
		private void OnLinkLabelMouseLeave(object sender, EventArgs e)
		{
			if (CurrentLink != null)
			{
				foreach (LinkLabel.Link link in CurrentLink.Links)
				{
					link.Visited = false;
				}
			}
			CurrentLink = null;
			CurrentLinkObject = null;
		}

		/// <summary>
		/// Hover highlighting reuses the Visited flag: the link under the cursor is marked visited
		/// and so is drawn in the red VisitedLinkColor that GetLabel set, and the link hovered
		/// before is unmarked.
		/// </summary>
		private void OnLinkLabelMouseMove(object sender, MouseEventArgs e)
		{
			CurrentLink = (CustomLinkLabel)sender;
			LinkLabel.Link newLink = CurrentLink.GetLink(e.Location);
			// Acts only when the cursor moves onto a different link or off any link (null), so
			// moving within one link does nothing.
			if (newLink != this.CurrentLinkObject)
			{
				if (this.CurrentLinkObject != null)
				{
					this.CurrentLinkObject.Visited = false;
				}
				this.CurrentLinkObject = newLink;
				if (this.CurrentLinkObject != null)
				{
					this.CurrentLinkObject.Visited = true;
				}
			}
		}

		private void edtUnlockCode_TextChanged(object sender, EventArgs e)
		{
			// The Activate button is enabled only while the key box has text; the box accepts at
			// most 32 characters.
			this.btnActivate.Enabled = this.edtUnlockCode.Text.Length != 0;
		}

        /// <summary>
        /// Opens the link's string data through the shell. Links whose data is not a string are
        /// ignored, and a failed start is reported through Messages instead of being thrown.
        /// </summary>
        private static void OnLinkLabelClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string link = e.Link.LinkData as string;
            if (link != null)
            {
                try
                {
                    System.Diagnostics.Process.Start(link);
                }
                catch (Exception exc)
                {
                    Messages.ShowException(exc);
                }
            }
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
			// Setting the flag first keeps OnClosing from treating this as an unexpected close.
			this.generateDialog = true;
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnEvaluateClick(object sender, EventArgs e)
        {
            // OK is returned only while the evaluation is active; otherwise the dialog stays open
            // and only a message is shown.
            if (this.evaluationActive)
            {
                this.generateDialog = true;
                DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                Messages.ShowMessage("The trial period for this evaluataion has expired.", string.Empty);
            }
        }


        /// <summary>
        /// Decides whether the application still has to exit, shows the matching success message
        /// and then notifies ActivationCompleted subscribers.
        /// </summary>
        private void ShareActivationData()
        {
            // The flag stays true only if it was already true and the product is not yet both
            // Activated and runnable. For example, Activated with IsRunnable true clears it, so
            // only the plain success message is shown.
            this.bExitAppOnActivation = this.ExitAppOnActivation && (ActivationState.Activated != this.activationManger.State || !this.activationManger.IsRunnable);
            // canShowGuids is passed as the second argument and so chooses between the two restart
            // wordings.
            Restart(this.ExitAppOnActivation, this.canShowGuids);

            if (ActivationCompleted != null)
            {
                ActivationCompleted(this, EventArgs.Empty);
            }
        }

		/// <summary>
		/// Builds and shows the success message; this overload shows text only and restarts
		/// nothing.
		/// </summary>
		private static void Restart(bool exitAppOnActivation, bool suppressShowDialog)
		{
			string message;
			if(exitAppOnActivation)
			{
				string resWord;
				if(suppressShowDialog)
				{
					resWord = Message_RestartRequired;
				}
				else
				{
					resWord = "The application will be restarted now to complete the activation process.";
				}
				// For example, with both flags true the message is the success sentence followed
				// by the restart-required sentence, separated by a space.
				message = string.Format("{0} {1}", Message_Succeeded, resWord);
			}
			else
			{
				message = Message_Succeeded;
			}
			Messages.Show(message);
		}

		private bool IsManualActivation
		{
			get
			{
				// With no valid selection the getter reports manual.
				ActivationTypeNLSPair pair = this.cmbActivationType.SelectedItem as ActivationTypeNLSPair;
				if (pair == null)
				{
					return true;
				}
				return pair._Deleted;
			}
			set
			{
				// Selects the first item whose flag equals the value; if none matches, the
				// selection is left as it is.
				foreach (ActivationTypeNLSPair pair in this.cmbActivationType.Items)
				{
					if (pair._Deleted == value)
					{
						this.cmbActivationType.SelectedItem = pair;
						break;
					}
				}
			}
		}

		private void OnBuyClick(object sender, EventArgs e)
		{
			try
			{
				// A failed start is reported to the user instead of being thrown out of the click
				// handler.
				System.Diagnostics.Process.Start(http_address_buy);
			}
			catch (Exception exc)
			{
				Messages.ShowException(exc);
			}
		}

        /// <summary>
        /// Reading State through the add-in type means a State member declared on that type, if
        /// any, is the one read instead of the base manager's.
        /// </summary>
        internal static ActivationState GetState(ActivationManager mgr)
        {
            GuidOnCompileOperation_AddIn gmgr = mgr as GuidOnCompileOperation_AddIn;
            if (gmgr == null)
            {
                return mgr.State;
            }
            return gmgr.State;
        }

        /// <summary>
		/// The main drop-in function for showing the Activation dialog box.
		/// </summary>
		/// <param name="mgr">The <see cref="SelsaRen.Common.Activation.ActivationManager"/> object that handles the logic of activation</param>
		/// <param name="beforeRestart">Method to call before restarting the application on succesful activation</param>
		/// <param name="logoImage">The logo visible in the Activation dialog box</param>
		/// <param name="logoIcon">			
		/// The Activation dialog box icon. If null, the default icon will be shown
		/// </param>
		/// <returns>DialogResult.OK if everything went through appropriately, otherwise DialogResult.Cancel</returns>
		public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon)
		{
			// Uses default options: exit on activation, no server name and canShowGuids false.
			return Show(mgr, beforeRestart, logoImage, logoIcon, true, string.Empty, false);
		}

		/// <summary>
		/// The main drop-in function for showing the Activation dialog box.
		/// </summary>
		/// <param name="mgr">The <see cref="SelsaRen.Common.Activation.ActivationManager"/> object that handles the logic of activation</param>
		/// <param name="beforeRestart">Method to call before restarting the application on succesful activation</param>
		/// <param name="logoImage">The logo visible in the Activation dialog box</param>
		/// <param name="logoIcon">			
		/// The Activation dialog box icon. If null, the default icon will be shown
		/// </param>
		/// <param name="exitAppOnActivation">Indicates whether the application should be gracefully exited after the first succesful activation</param>
		/// <returns>DialogResult.OK if everything went through appropriately, otherwise DialogResult.Cancel</returns>
        public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon, bool exitAppOnActivation)
        {
            return Show(mgr, beforeRestart, logoImage, logoIcon, exitAppOnActivation, string.Empty, false);
        }

        /// <summary>
        /// The main drop-in function for showing the Activation dialog box.
        /// </summary>
        /// <param name="addIn">The <see cref="SelsaRen.Common.AddIns.IAddIn"/> object that handles the logic of activation</param>
        /// <param name="beforeRestart">Method to call before restarting the application on succesful activation</param>
        /// <param name="logoImage">The logo visible in the Activation dialog box</param>
        /// <param name="logoIcon">			
        /// The Activation dialog box icon. If null, the default icon will be shown
        /// </param>
        /// <param name="exitAppOnActivation">Indicates whether the application should be gracefully exited after the first succesful activation</param>
        /// <returns>DialogResult.OK if everything went through appropriately, otherwise DialogResult.Cancel</returns>
        public static DialogResult Show(IAddIn addIn, EventHandler beforeRestart, Image logoImage, Icon logoIcon, bool exitAppOnActivation)
        {
            // The add-in path passes canShowGuids and variableLicenseSettings as true and the
            // request count as 0. canShowGuids true means Show itself never restarts the
            // application afterwards.
            return Show(addIn.Manager, beforeRestart, logoImage, logoIcon, exitAppOnActivation, string.Empty, true, true, 0);
        }

        /// <summary>
		/// The main drop-in function for showing the Activation dialog box.
		/// </summary>
		/// <param name="mgr">The <see cref="SelsaRen.Common.Activation.ActivationManager"/> object 
        /// that handles the logic of activation</param>
		/// <param name="beforeRestart">Method to call before restarting the application on succesful activation</param>
		/// <param name="serverName">Local or remote activation</param>
		/// <param name="logoIcon">			
		/// The Activation dialog box icon. If null, the default icon will be shown
		/// </param>
		/// <param name="logoImage">The logo visible in the Activation dialog box</param>
		/// <param name="exitAppOnActivation">Indicates whether the application should be gracefully exited after the first succesful activation</param>
		/// <returns>DialogResult.OK if everything went through appropriately, otherwise DialogResult.Cancel</returns>
        public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon, bool exitAppOnActivation, string serverName)
        {
            return Show(mgr, beforeRestart, logoImage, logoIcon, exitAppOnActivation, serverName, false);
        }


        internal static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon, bool exitAppOnActivation, string serverName, bool canShowGuids)
        {
            // Forwards with variableLicenseSettings false and an initial key request count of 0.
            return Show(mgr, beforeRestart, logoImage, logoIcon, exitAppOnActivation, serverName, canShowGuids, false, 0);
        }
        /// <summary>
		/// The main drop-in function for showing the Activation dialog box.
		/// </summary>
		/// <param name="mgr">The <see cref="SelsaRen.Common.Activation.ActivationManager"/> object that handles the logic of activation</param>
		/// <param name="beforeRestart">Method to call before restarting the application on succesful activation</param>
		/// <param name="logoImage">The logo visible in the Activation dialog box</param>
		/// <param name="logoIcon">			
		/// The Activation dialog box icon. If null, the default icon will be shown
		/// </param>
		/// <param name="exitAppOnActivation">Indicates whether the application should be gracefully exited after the first succesful activation</param>
		/// <param name="serverName">Local or remote activation</param>
		/// <param name="initialLicenseKeyRequestCount">how many times has the user
        /// tried to activate so far. For addins; always set to zero</param>
		/// <param name="canShowGuids">is <c>true</c> if this function is to be used within V-Scope; otherwise <c>false</c></param>
		/// <returns>DialogResult.OK if everything went through appropriately, otherwise DialogResult.Cancel</returns>
        internal static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon, bool exitAppOnActivation, string serverName, bool canShowGuids, bool variableLicenseSettings, int initialLicenseKeyRequestCount)
        {
            DialogResult dr;

            // An already activated product never sees the dialog and gets OK at once.
            if(ActivationState.Activated == GetState(mgr))
            {
                dr = DialogResult.OK;
            }
            else
            {
                bool needRestart;
                // The using block disposes the form, so everything needed from it, including
                // needRestart, is read before the block ends.
                using (Activate act = new Activate(mgr, variableLicenseSettings, initialLicenseKeyRequestCount))
                {
                    // Set before ShowDialog, so the controls are shown in this font.
                    act.Font = new Font("Tahoma", 8.0f);

                    act.bExitAppOnActivation = exitAppOnActivation;
                    act.canShowGuids = canShowGuids;

                    act.Picture = logoImage;
                    if (logoIcon != null)
                    {
                        act.Icon = logoIcon;
                    }
                    else
                    {
                        // With no icon supplied, the title bar shows no icon instead of the
                        // default form icon.
                        act.ShowIcon = false;
                    }
                    act.fileName = serverName;
                    if (string.IsNullOrEmpty(helpTopicName))
                    {
                        act.axHelpButton.TopicName = http_address_faqs;
                    }
                    else
                    {
                        act.axHelpButton.TopicName = helpTopicName;
                    }
                    dr = act.ShowDialog();
                    // A restart is needed only when all three hold: the dialog ended with OK, the
                    // form still wants the application to exit, and bRestartDialog was set while
                    // it was open.
                    needRestart = DialogResult.OK == act.DialogResult && act.ExitAppOnActivation && act.bRestartDialog;
                }

                // When canShowGuids is true, no restart is done here even if needRestart is true.
                if (!canShowGuids)
                {
                    if(needRestart)
                    {
                        // Restart will fib that we canceled the activation dialog.
                        dr = System.Windows.Forms.DialogResult.Cancel;
                        // Restart the application.
                        Restart(beforeRestart);
                    }
                }
            }

            // Collapses any result other than OK, such as Abort or None, to Cancel, so callers
            // only ever see OK or Cancel.
            if(System.Windows.Forms.DialogResult.OK != dr)
            {
                dr = System.Windows.Forms.DialogResult.Cancel;
            }
            return dr;
        }

        /// <summary>
        /// The caller's handler runs before Application.Restart, with a null sender and empty
        /// arguments, so it can save state first.
        /// </summary>
        internal static void Restart(EventHandler beforeRestart)
        {
            if (beforeRestart != null)
            {
                beforeRestart(null, EventArgs.Empty);
            }
            Application.Restart();
        }

		/// <summary>
		/// Gets or sets the name of the Help file associated with this dialog
		/// </summary>
		public static string HelpFile
		{
			get { return helpFile; }
			set { helpFile = value; }
		}

		/// <summary>
		/// Gets or sets the name of the Topic in the Help file associated with this dialog
		/// </summary>
		public static string HelpTopicName
		{
			get { return helpTopicName; }
			set { helpTopicName = value; }
		}

        /// <summary>
        /// Gets a value indicating whether the user will be allowed to exit the 
        /// application without activation
        /// </summary>
        public bool ExitAppOnActivation
        {
            // Reflects the value given to Show, as later narrowed by ShareActivationData.
            get { return this.bExitAppOnActivation; }
        }

        /// <summary>
        /// Draws an etched line along the top of a strip beneath the logo to separate the buttons
        /// from the content.
        /// </summary>
        private void Activate_Paint(object sender, PaintEventArgs e)
        {
            Rectangle theRect = this.ClientRectangle;
            int offset;
            Point pt = this.pbxLogo.Location;
            // With the logo at (0, 0) and 315 high, offset is 0 + 315 = 315. The strip then runs
            // from y 315 to the client bottom at 354, so it is 39 high.
            offset = pt.X + this.pbxLogo.Height;
            theRect.Location = new Point(theRect.Location.X, offset);
            theRect.Height = theRect.Height - offset;
            ControlPaint.DrawBorder3D(e.Graphics, theRect, Border3DStyle.Etched, Border3DSide.Top);
        }

        /// <summary>
        /// Used in the drop-in dialog to activate the product.
        /// </summary>
        private readonly ActivationManager activationManger;
    }
}
