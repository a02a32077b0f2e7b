namespace SelsaRen.Common.UI.Forms
{
	partial class ActivationForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActivationForm));
			DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
			DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
			this.btnActivate = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.lblHelp = new DevExpress.XtraEditors.LabelControl();
			this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
			this.lbltitle = new DevExpress.XtraEditors.LabelControl();
			this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
			this.tlpManual = new System.Windows.Forms.TableLayoutPanel();
			this.lblLink = new DevExpress.XtraEditors.LabelControl();
			this.lblPrompt1 = new DevExpress.XtraEditors.LabelControl();
			this.btnCopyUrl = new DevExpress.XtraEditors.SimpleButton();
			this.lblPrompt2 = new DevExpress.XtraEditors.LabelControl();
			this.edtGeneratedLink = new DevExpress.XtraEditors.LabelControl();
			this.edtResultingCode = new DevExpress.XtraEditors.ButtonEdit();
			this.rbtManual = new DevExpress.XtraEditors.CheckEdit();
			this.rbtOnline = new DevExpress.XtraEditors.CheckEdit();
			this.lblHardwareID = new DevExpress.XtraEditors.LabelControl();
			this.edtHardwareID = new DevExpress.XtraEditors.ButtonEdit();
			this.edtActivationKey = new DevExpress.XtraEditors.ButtonEdit();
			this.lblActivationKey = new DevExpress.XtraEditors.LabelControl();
			this.tlpBottom.SuspendLayout();
			this.tlpMain.SuspendLayout();
			this.tlpManual.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtResultingCode.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbtManual.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rbtOnline.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHardwareID.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtActivationKey.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// btnActivate
			// 
			this.btnActivate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnActivate.Location = new System.Drawing.Point(477, 23);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new System.Drawing.Size(75, 22);
			this.btnActivate.TabIndex = 1;
			this.btnActivate.Text = "OK";
			this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnCancel.Location = new System.Drawing.Point(558, 23);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 22);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// lblHelp
			// 
			this.lblHelp.AllowHtmlString = true;
			this.lblHelp.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblHelp.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblHelp.Location = new System.Drawing.Point(3, 23);
			this.lblHelp.Name = "lblHelp";
			this.lblHelp.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
			this.lblHelp.Size = new System.Drawing.Size(468, 22);
			this.lblHelp.TabIndex = 0;
			this.lblHelp.TabStop = true;
			this.lblHelp.Text = "Have a question? <href=\"mailto:\" + SERVICE_EMAIL>Contact us</href>";
			this.lblHelp.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblHelp_LinkClicked);
			// 
			// tlpBottom
			// 
			this.tlpBottom.AutoSize = true;
			this.tlpBottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpBottom.BackColor = System.Drawing.Color.Transparent;
			this.tlpBottom.ColumnCount = 3;
			this.tlpMain.SetColumnSpan(this.tlpBottom, 6);
			this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpBottom.Controls.Add(this.lblHelp, 0, 1);
			this.tlpBottom.Controls.Add(this.btnCancel, 2, 1);
			this.tlpBottom.Controls.Add(this.btnActivate, 1, 1);
			this.tlpBottom.Cursor = System.Windows.Forms.Cursors.Default;
			this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Top;
			this.tlpBottom.Location = new System.Drawing.Point(26, 244);
			this.tlpBottom.Name = "tlpBottom";
			this.tlpBottom.RowCount = 2;
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpBottom.Size = new System.Drawing.Size(636, 48);
			this.tlpBottom.TabIndex = 0;
			// 
			// lbltitle
			// 
			this.lbltitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lbltitle.Appearance.Options.UseFont = true;
			this.lbltitle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbltitle.Location = new System.Drawing.Point(70, 0);
			this.lbltitle.Name = "lbltitle";
			this.lbltitle.Size = new System.Drawing.Size(156, 21);
			this.lbltitle.TabIndex = 1;
			this.lbltitle.Text = "Activate the product";
			// 
			// tlpMain
			// 
			this.tlpMain.AutoSize = true;
			this.tlpMain.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpMain.BackColor = System.Drawing.Color.Transparent;
			this.tlpMain.ColumnCount = 6;
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tlpMain.Controls.Add(this.tlpManual, 0, 4);
			this.tlpMain.Controls.Add(this.rbtManual, 0, 2);
			this.tlpMain.Controls.Add(this.tlpBottom, 0, 6);
			this.tlpMain.Controls.Add(this.rbtOnline, 0, 0);
			this.tlpMain.Controls.Add(this.lblHardwareID, 3, 1);
			this.tlpMain.Controls.Add(this.edtHardwareID, 4, 1);
			this.tlpMain.Controls.Add(this.edtActivationKey, 2, 1);
			this.tlpMain.Controls.Add(this.lblActivationKey, 1, 1);
			this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpMain.Location = new System.Drawing.Point(0, 0);
			this.tlpMain.Name = "tlpMain";
			this.tlpMain.Padding = new System.Windows.Forms.Padding(23, 17, 23, 6);
			this.tlpMain.RowCount = 7;
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpMain.Size = new System.Drawing.Size(688, 304);
			this.tlpMain.TabIndex = 0;
			// 
			// tlpManual
			// 
			this.tlpManual.AutoSize = true;
			this.tlpManual.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tlpManual.ColumnCount = 2;
			this.tlpMain.SetColumnSpan(this.tlpManual, 6);
			this.tlpManual.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpManual.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 28F));
			this.tlpManual.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tlpManual.Controls.Add(this.lblLink, 0, 4);
			this.tlpManual.Controls.Add(this.lblPrompt1, 0, 0);
			this.tlpManual.Controls.Add(this.btnCopyUrl, 1, 1);
			this.tlpManual.Controls.Add(this.lblPrompt2, 0, 2);
			this.tlpManual.Controls.Add(this.edtGeneratedLink, 0, 1);
			this.tlpManual.Controls.Add(this.edtResultingCode, 0, 3);
			this.tlpManual.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpManual.Location = new System.Drawing.Point(26, 113);
			this.tlpManual.Name = "tlpManual";
			this.tlpManual.Padding = new System.Windows.Forms.Padding(0, 12, 0, 0);
			this.tlpManual.RowCount = 5;
			this.tlpManual.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpManual.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpManual.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpManual.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpManual.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tlpManual.Size = new System.Drawing.Size(636, 125);
			this.tlpManual.TabIndex = 9;
			// 
			// lblLink
			// 
			this.lblLink.AllowHtmlString = true;
			this.lblLink.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.tlpManual.SetColumnSpan(this.lblLink, 2);
			this.lblLink.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLink.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblLink.Location = new System.Drawing.Point(23, 109);
			this.lblLink.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
			this.lblLink.MaximumSize = new System.Drawing.Size(500, 20);
			this.lblLink.Name = "lblLink";
			this.lblLink.Size = new System.Drawing.Size(500, 13);
			this.lblLink.TabIndex = 6;
			this.lblLink.TabStop = true;
			this.lblLink.Text = "Direct link <href=www.vendor.example/activation>www.vendor.example/activation</href>";
			this.lblLink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblLink_LinkClicked);
			// 
			// lblPrompt1
			// 
			this.lblPrompt1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPrompt1.Location = new System.Drawing.Point(3, 15);
			this.lblPrompt1.Name = "lblPrompt1";
			this.lblPrompt1.Size = new System.Drawing.Size(602, 13);
			this.lblPrompt1.TabIndex = 0;
			this.lblPrompt1.TabStop = true;
			this.lblPrompt1.Text = "1. Open the following link in a computer with internet connection to get the activation code:";
			// 
			// btnCopyUrl
			// 
			this.btnCopyUrl.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.btnCopyUrl.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("btnCopyUrl.ImageOptions.Image")));
			this.btnCopyUrl.Location = new System.Drawing.Point(611, 35);
			this.btnCopyUrl.Margin = new System.Windows.Forms.Padding(0);
			this.btnCopyUrl.Name = "btnCopyUrl";
			this.btnCopyUrl.Size = new System.Drawing.Size(21, 22);
			toolTipItem1.Text = "Copy activation URL to clipboard";
			superToolTip1.Items.Add(toolTipItem1);
			this.btnCopyUrl.SuperTip = superToolTip1;
			this.btnCopyUrl.TabIndex = 2;
			this.btnCopyUrl.TabStop = false;
			this.btnCopyUrl.Click += new System.EventHandler(this.btnCopyUrl_Click);
			// 
			// lblPrompt2
			// 
			this.lblPrompt2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPrompt2.Location = new System.Drawing.Point(3, 64);
			this.lblPrompt2.Name = "lblPrompt2";
			this.lblPrompt2.Size = new System.Drawing.Size(602, 13);
			this.lblPrompt2.TabIndex = 3;
			this.lblPrompt2.Text = "2. Enter activation code:";
			// 
			// edtGeneratedLink
			// 
			this.edtGeneratedLink.AllowHtmlString = true;
			this.edtGeneratedLink.Appearance.Options.UseTextOptions = true;
			this.edtGeneratedLink.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
			this.edtGeneratedLink.AutoEllipsis = true;
			this.edtGeneratedLink.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.edtGeneratedLink.Cursor = System.Windows.Forms.Cursors.Hand;
			this.edtGeneratedLink.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edtGeneratedLink.Location = new System.Drawing.Point(23, 34);
			this.edtGeneratedLink.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
			this.edtGeneratedLink.MaximumSize = new System.Drawing.Size(612, 0);
			this.edtGeneratedLink.MinimumSize = new System.Drawing.Size(0, 24);
			this.edtGeneratedLink.Name = "edtGeneratedLink";
			this.edtGeneratedLink.Size = new System.Drawing.Size(582, 24);
			this.edtGeneratedLink.TabIndex = 1;
			this.edtGeneratedLink.TabStop = true;
			this.edtGeneratedLink.Text = "<href=></href>Enter valid activation key";
			this.edtGeneratedLink.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.edtGeneratedLink_LinkClicked);
			// 
			// edtResultingCode
			// 
			this.edtResultingCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpManual.SetColumnSpan(this.edtResultingCode, 2);
			this.edtResultingCode.Location = new System.Drawing.Point(23, 83);
			this.edtResultingCode.Margin = new System.Windows.Forms.Padding(23, 3, 3, 3);
			this.edtResultingCode.Name = "edtResultingCode";
			this.edtResultingCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
			this.edtResultingCode.Size = new System.Drawing.Size(610, 20);
			this.edtResultingCode.TabIndex = 4;
			this.edtResultingCode.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtResultingCode_ButtonClick);
			// 
			// rbtManual
			// 
			this.tlpMain.SetColumnSpan(this.rbtManual, 3);
			this.rbtManual.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbtManual.Location = new System.Drawing.Point(29, 88);
			this.rbtManual.Margin = new System.Windows.Forms.Padding(6, 12, 3, 3);
			this.rbtManual.Name = "rbtManual";
			this.rbtManual.Properties.Caption = "Manual";
			this.rbtManual.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbtManual.Properties.RadioGroupIndex = 1;
			this.rbtManual.Size = new System.Drawing.Size(293, 19);
			this.rbtManual.TabIndex = 7;
			this.rbtManual.TabStop = false;
			this.rbtManual.CheckedChanged += new System.EventHandler(this.rbtManual_CheckedChanged);
			// 
			// rbtOnline
			// 
			this.rbtOnline.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.tlpMain.SetColumnSpan(this.rbtOnline, 3);
			this.rbtOnline.EditValue = true;
			this.rbtOnline.Location = new System.Drawing.Point(29, 34);
			this.rbtOnline.Margin = new System.Windows.Forms.Padding(6, 17, 3, 3);
			this.rbtOnline.Name = "rbtOnline";
			this.rbtOnline.Properties.Caption = "Online";
			this.rbtOnline.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
			this.rbtOnline.Properties.RadioGroupIndex = 1;
			this.rbtOnline.Size = new System.Drawing.Size(293, 19);
			this.rbtOnline.TabIndex = 11;
			// 
			// lblHardwareID
			// 
			this.lblHardwareID.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblHardwareID.Location = new System.Drawing.Point(372, 59);
			this.lblHardwareID.Margin = new System.Windows.Forms.Padding(47, 3, 3, 3);
			this.lblHardwareID.Name = "lblHardwareID";
			this.lblHardwareID.Size = new System.Drawing.Size(65, 13);
			this.lblHardwareID.TabIndex = 3;
			this.lblHardwareID.Text = "Hardware ID:";
			// 
			// edtHardwareID
			// 
			this.edtHardwareID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.edtHardwareID.Location = new System.Drawing.Point(440, 56);
			this.edtHardwareID.Margin = new System.Windows.Forms.Padding(0);
			this.edtHardwareID.Name = "edtHardwareID";
			this.edtHardwareID.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
			this.edtHardwareID.Properties.ReadOnly = true;
			this.edtHardwareID.Size = new System.Drawing.Size(225, 20);
			this.edtHardwareID.TabIndex = 4;
			this.edtHardwareID.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtHardwareID_ButtonClick);
			// 
			// edtActivationKey
			// 
			this.edtActivationKey.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.edtActivationKey.Location = new System.Drawing.Point(131, 56);
			this.edtActivationKey.Margin = new System.Windows.Forms.Padding(0);
			this.edtActivationKey.Name = "edtActivationKey";
			this.edtActivationKey.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph)});
			this.edtActivationKey.Size = new System.Drawing.Size(194, 20);
			this.edtActivationKey.TabIndex = 1;
			this.edtActivationKey.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.edtActivationKey_ButtonClick);
			this.edtActivationKey.TextChanged += new System.EventHandler(this.edtActivationKey_TextChanged);
			// 
			// lblActivationKey
			// 
			this.lblActivationKey.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.lblActivationKey.Location = new System.Drawing.Point(56, 59);
			this.lblActivationKey.Name = "lblActivationKey";
			this.lblActivationKey.Size = new System.Drawing.Size(72, 13);
			this.lblActivationKey.TabIndex = 0;
			this.lblActivationKey.Text = "Activation key:";
			// 
			// ActivationForm
			// 
			this.AcceptButton = this.btnActivate;
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(688, 304);
			this.Controls.Add(this.tlpMain);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ActivationForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Activate";
			this.tlpBottom.ResumeLayout(false);
			this.tlpBottom.PerformLayout();
			this.tlpMain.ResumeLayout(false);
			this.tlpMain.PerformLayout();
			this.tlpManual.ResumeLayout(false);
			this.tlpManual.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.edtResultingCode.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbtManual.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rbtOnline.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtHardwareID.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtActivationKey.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton btnActivate;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraEditors.LabelControl lblHelp;
		private System.Windows.Forms.TableLayoutPanel tlpBottom;
		private DevExpress.XtraEditors.LabelControl lbltitle;
		private System.Windows.Forms.TableLayoutPanel tlpMain;
		private DevExpress.XtraEditors.CheckEdit rbtManual;
		private DevExpress.XtraEditors.LabelControl lblActivationKey;
		private DevExpress.XtraEditors.LabelControl lblPrompt1;
		private DevExpress.XtraEditors.SimpleButton btnCopyUrl;
		private System.Windows.Forms.TableLayoutPanel tlpManual;
		private DevExpress.XtraEditors.LabelControl lblPrompt2;
		private DevExpress.XtraEditors.LabelControl lblLink;
		private DevExpress.XtraEditors.CheckEdit rbtOnline;
		private DevExpress.XtraEditors.LabelControl edtGeneratedLink;
		private DevExpress.XtraEditors.ButtonEdit edtActivationKey;
		private DevExpress.XtraEditors.ButtonEdit edtResultingCode;
		private DevExpress.XtraEditors.LabelControl lblHardwareID;
		private DevExpress.XtraEditors.ButtonEdit edtHardwareID;
	}
}
