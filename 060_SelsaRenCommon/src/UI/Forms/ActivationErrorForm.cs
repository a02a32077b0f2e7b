/*
 * Shows a dialog describing a failed activation and lets the user email a diagnostic report about
 * it. The constructor stores the exception. The Load handler replaces the placeholder label text
 * with the response's trimmed Reason and Explanation. Clicking "Contact us" builds the report,
 * including any comments the user typed, and opens it in a mailto message. If that launch throws,
 * the report is shown in a MailErrorForm instead.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace SelsaRen.Common.UI.Forms
{
    internal class ActivationErrorForm : XtraForm
    {
        private const string SEPARATOR_LINE = "--------------------------------------------";
        private const string CONTACT_EMAIL = "service@vendor.example";

        /// <summary>
        /// Supplies every failure detail the form uses: reason, explanation, error time, unlock
        /// code and the manager's hardware ID.
        /// </summary>
        private readonly ActivationErrorException m_error;

        private IContainer components;
        private LayoutControl layoutControl;
        private LayoutControlGroup layoutControlGroup1;
        private SimpleButton btnContactUs;
        private LayoutControlItem layoutControlItem1;
        private SimpleLabelItem lblcontactUsReminder;
        private MemoEdit txtComments;
        private LayoutControlItem lcDetails;
        private EmptySpaceItem emptySpaceItem2;
        private LabelControl lblDetails;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem2;
        private LabelControl lblError;
        private LayoutControlItem layoutControlItem3;
        private EmptySpaceItem emptySpaceItem3;

        public ActivationErrorForm(ActivationErrorException ex)
        {
            m_error = ex;
            InitializeComponent();
            Theming.EnableTextEditContextMenuTheme(this);

            // This must follow InitializeComponent, because it assigns images to labels and
            // buttons that only exist after that call.
            SetIcons();
        }

        private void ActivationErrorForm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set true during initialization, so Escape reaches this handler even
            // when the memo box has focus. The form sets no CancelButton, so this handler is what
            // closes it with Cancel.
            if (e.KeyCode == Keys.Escape)
                DialogResult = DialogResult.Cancel;
        }

        private void ActivationErrorForm_Load(object sender, EventArgs e)
        {
            // Runs at Load rather than in the constructor, so it overwrites the designer's
            // placeholder text after initialization.
            lblError.Text = m_error.Response.Reason.Trim();
            lblDetails.Text = m_error.Response.Explanation.Trim();
        }

        private void btnContactUs_Click(object sender, EventArgs e)
        {
            // The button's DialogResult is OK, so the dialog closes with OK once SendEmail
            // returns, whether or not the mail client opened.
            SendEmail();
        }

        /// <summary>
        /// Produces a header with the error time, then the reason, then environment facts, then
        /// optional user comments, each block separated by a dashed line.
        /// </summary>
        private string BuildReport()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("Activation Error Report ({0} {1})", m_error.ErrorTime.ToShortDateString(), m_error.ErrorTime.ToLongTimeString());
            sb.AppendLine();

            sb.AppendLine(SEPARATOR_LINE);
            sb.AppendLine();

            sb.AppendFormat(m_error.Response.Reason);
            sb.AppendLine();
            sb.AppendLine();

            sb.AppendLine(SEPARATOR_LINE);


            sb.AppendFormat("Application: {0} {1}",
                ProductInfo.Instance.ProductName, ProductInfo.Instance.FormatVersion);
            sb.AppendLine();

            sb.AppendFormat("Activation key: {0}", m_error.UnlockCode);
            sb.AppendLine();

            sb.AppendFormat("Hardware ID: {0}", m_error.Manager.HardwareId);
            sb.AppendLine();

            sb.AppendFormat("OS version: {0}", Environment.OSVersion);
            sb.AppendLine();

            sb.AppendFormat(".NET version: {0}", Environment.Version);
            sb.AppendLine();

            sb.AppendFormat("Region: {0}", Application.CurrentCulture.DisplayName);
            sb.AppendLine();
            sb.AppendLine(SEPARATOR_LINE);

            // Comments that are empty or only whitespace add nothing, so the "Additional details"
            // block appears only when real text was entered.
            if (!String.IsNullOrWhiteSpace(txtComments.Text))
            {
                sb.AppendLine("");
                sb.AppendLine("Additional details:");
                sb.AppendLine(txtComments.Text);
                sb.AppendLine(SEPARATOR_LINE);
            }

            sb.AppendFormat("Please send this report to {0} for further assistance.", CONTACT_EMAIL);

            return sb.ToString();
        }

        private void SendEmail()
        {
            string report = BuildReport();

            try
            {
                string subject = ProductInfo.Instance.ProductName + " " + ProductInfo.Instance.FormatVersion + " Activation Error";
                // Each newline becomes the URL escape for carriage return plus line feed, so the
                // report's line breaks survive inside the mailto body.
                string body = report.Replace(Environment.NewLine, "%0d%0A");

                Process.Start("mailto:" + CONTACT_EMAIL + "?subject=" + subject + "&body=" + body);
            }
            catch (Exception ex)
            {
                // The same report text is passed to the fallback form, so the user can still send
                // the report by hand.
                using (MailErrorForm form = new MailErrorForm(ex.Message, report))
                    form.ShowDialog(this);
            }
        }

        private void SetIcons()
        {
            lblError.Appearance.Image = Icons.Error.Large(BackColorType.Control);
            btnContactUs.ImageOptions.Image = Icons.Mail.Button();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The BeginInit and SuspendLayout calls bracket all property settings, so the layout is
        /// computed once at the matching EndInit and ResumeLayout.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl = new LayoutControl();
            lblError = new LabelControl();
            lblDetails = new LabelControl();
            txtComments = new MemoEdit();
            btnContactUs = new SimpleButton();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            lblcontactUsReminder = new SimpleLabelItem();
            lcDetails = new LayoutControlItem();
            emptySpaceItem2 = new EmptySpaceItem();
            emptySpaceItem1 = new EmptySpaceItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            emptySpaceItem3 = new EmptySpaceItem();
            ((ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((ISupportInitialize)txtComments.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem1).BeginInit();
            ((ISupportInitialize)lblcontactUsReminder).BeginInit();
            ((ISupportInitialize)lcDetails).BeginInit();
            ((ISupportInitialize)emptySpaceItem2).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)layoutControlItem3).BeginInit();
            ((ISupportInitialize)emptySpaceItem3).BeginInit();
            SuspendLayout();

            // layoutControl
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(lblError);
            layoutControl.Controls.Add(lblDetails);
            layoutControl.Controls.Add(txtComments);
            layoutControl.Controls.Add(btnContactUs);
            layoutControl.Dock = DockStyle.Fill;
            layoutControl.Location = new Point(0, 0);
            layoutControl.Name = "layoutControl";
            layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(792, 229, 250, 350);
            layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl.Root = layoutControlGroup1;
            layoutControl.Size = new Size(502, 273);
            layoutControl.TabIndex = 0;
            layoutControl.Text = "layoutControl1";

            // lblError
            lblError.Appearance.FontSizeDelta = 3;
            lblError.Appearance.ImageAlign = ContentAlignment.MiddleLeft;
            lblError.Appearance.Options.UseFont = true;
            lblError.Appearance.Options.UseImage = true;
            lblError.Appearance.Options.UseImageAlign = true;
            lblError.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lblError.ImageAlignToText = ImageAlignToText.LeftCenter;
            lblError.Location = new Point(12, 12);
            lblError.Name = "lblError";
            lblError.Size = new Size(478, 36);
            lblError.StyleController = layoutControl;
            lblError.TabIndex = 7;
            lblError.Text = "Message";

            // lblDetails
            lblDetails.AutoSizeMode = LabelAutoSizeMode.Vertical;
            lblDetails.Location = new Point(12, 72);
            lblDetails.Name = "lblDetails";
            lblDetails.Size = new Size(478, 26);
            lblDetails.StyleController = layoutControl;
            lblDetails.TabIndex = 6;
            lblDetails.Text = "This is a valid activation key but it is being used to activate the wrong product.\r\nPlease make sure you are using the correct key for the specific product you are trying to activate";

            // txtComments
            txtComments.Location = new Point(12, 138);
            txtComments.Name = "txtComments";
            txtComments.Size = new Size(478, 77);
            txtComments.StyleController = layoutControl;
            txtComments.TabIndex = 5;

            // btnContactUs
            btnContactUs.DialogResult = DialogResult.OK;
            btnContactUs.Location = new Point(405, 239);
            btnContactUs.Name = "btnContactUs";
            btnContactUs.Size = new Size(85, 22);
            btnContactUs.StyleController = layoutControl;
            btnContactUs.TabIndex = 4;
            btnContactUs.Text = "Contact us";
            btnContactUs.Click += new EventHandler(btnContactUs_Click);

            // layoutControlGroup1
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem1,
                lblcontactUsReminder,
                lcDetails,
                emptySpaceItem2,
                emptySpaceItem1,
                layoutControlItem2,
                layoutControlItem3,
                emptySpaceItem3});
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new Size(502, 273);
            layoutControlGroup1.TextVisible = false;

            // layoutControlItem1
            layoutControlItem1.Control = btnContactUs;
            layoutControlItem1.Location = new Point(393, 227);
            layoutControlItem1.MaxSize = new Size(89, 0);
            layoutControlItem1.MinSize = new Size(89, 26);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new Size(89, 26);
            layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new Size(0, 0);
            layoutControlItem1.TextVisible = false;

            // lblcontactUsReminder
            lblcontactUsReminder.AllowHotTrack = false;
            lblcontactUsReminder.Location = new Point(0, 227);
            lblcontactUsReminder.MaxSize = new Size(0, 26);
            lblcontactUsReminder.MinSize = new Size(1, 26);
            lblcontactUsReminder.Name = "lblcontactUsReminder";
            lblcontactUsReminder.Size = new Size(393, 26);
            lblcontactUsReminder.SizeConstraintsType = SizeConstraintsType.Custom;
            lblcontactUsReminder.Text = "Click \"Contact us\" to get further assistance";
            lblcontactUsReminder.TextSize = new Size(449, 13);

            // lcDetails
            lcDetails.Control = txtComments;
            lcDetails.Location = new Point(0, 110);
            lcDetails.MinSize = new Size(1, 1);
            lcDetails.Name = "lcDetails";
            lcDetails.Size = new Size(482, 97);
            lcDetails.SizeConstraintsType = SizeConstraintsType.Custom;
            lcDetails.Text = "Please provide any additional information like order details to help us resolve this issue faster:";
            lcDetails.TextLocation = Locations.Top;
            lcDetails.TextSize = new Size(449, 13);

            // emptySpaceItem2
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new Point(0, 207);
            emptySpaceItem2.MaxSize = new Size(0, 20);
            emptySpaceItem2.MinSize = new Size(10, 20);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new Size(482, 20);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new Size(0, 0);

            // emptySpaceItem1
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new Point(0, 90);
            emptySpaceItem1.MaxSize = new Size(0, 20);
            emptySpaceItem1.MinSize = new Size(10, 20);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new Size(482, 20);
            emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new Size(0, 0);

            // layoutControlItem2
            layoutControlItem2.Control = lblDetails;
            layoutControlItem2.Location = new Point(0, 60);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(482, 30);
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;

            // layoutControlItem3
            layoutControlItem3.Control = lblError;
            layoutControlItem3.Location = new Point(0, 0);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new Size(482, 40);
            layoutControlItem3.TextSize = new Size(0, 0);
            layoutControlItem3.TextVisible = false;

            // emptySpaceItem3
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new Point(0, 40);
            emptySpaceItem3.MaxSize = new Size(0, 20);
            emptySpaceItem3.MinSize = new Size(10, 20);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new Size(482, 20);
            emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new Size(0, 0);

            // ActivationErrorForm
            AcceptButton = btnContactUs;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(502, 273);
            Controls.Add(layoutControl);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ActivationErrorForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Activation error";
            Load += new EventHandler(ActivationErrorForm_Load);
            KeyDown += new KeyEventHandler(ActivationErrorForm_KeyDown);

            ((ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((ISupportInitialize)txtComments.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem1).EndInit();
            ((ISupportInitialize)lblcontactUsReminder).EndInit();
            ((ISupportInitialize)lcDetails).EndInit();
            ((ISupportInitialize)emptySpaceItem2).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)layoutControlItem3).EndInit();
            ((ISupportInitialize)emptySpaceItem3).EndInit();
            ResumeLayout(false);
        }
    }
}
