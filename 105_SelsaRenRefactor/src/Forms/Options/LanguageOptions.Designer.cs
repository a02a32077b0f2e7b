namespace SelsaRen.Refactor.Forms.Options
{
    partial class LanguageOptions
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblLineSeparator;
        private System.Windows.Forms.Label lblStatementSuffix;
        private System.Windows.Forms.Label lblStatementPrefix;
        private Janus.Windows.GridEX.EditControls.EditBox txtStatementPrefix;
        private System.Windows.Forms.Label lblStatementLength;
        private System.Windows.Forms.Label lblEscapeCharacter;
        private Janus.Windows.GridEX.EditControls.EditBox txtPreview;
        private Janus.Windows.GridEX.EditControls.EditBox txtLineSeparator;
        private Janus.Windows.GridEX.EditControls.EditBox txtStatementSuffix;
        private Janus.Windows.GridEX.EditControls.EditBox txtEscapeCharacter;
        private System.Windows.Forms.Label lblLanguageTemplate;
        private Janus.Windows.EditControls.UIComboBox cmbLanguageTemplates;
        private System.Windows.Forms.Label lblPreview;
        private Janus.Windows.GridEX.EditControls.IntegerUpDown txtStatementLength;
        private System.Windows.Forms.Label lblStatementLength1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SelsaRen.Common.Metro.AxMetroButton btnNew;
        private SelsaRen.Common.Metro.AxMetroButton btnDelete;
        private SelsaRen.Common.Metro.AxMetroButton btnCopy;
        private SelsaRen.Common.Metro.AxMetroButton btnSetAsDefault;
        private System.Windows.Forms.TableLayoutPanel tlpMain;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguageOptions));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.txtEscapeCharacter = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtLineSeparator = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtStatementSuffix = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtStatementPrefix = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblStatementLength = new System.Windows.Forms.Label();
            this.lblEscapeCharacter = new System.Windows.Forms.Label();
            this.lblLineSeparator = new System.Windows.Forms.Label();
            this.lblStatementSuffix = new System.Windows.Forms.Label();
            this.lblStatementPrefix = new System.Windows.Forms.Label();
            this.txtPreview = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblLanguageTemplate = new System.Windows.Forms.Label();
            this.cmbLanguageTemplates = new Janus.Windows.EditControls.UIComboBox();
            this.lblPreview = new System.Windows.Forms.Label();
            this.txtStatementLength = new Janus.Windows.GridEX.EditControls.IntegerUpDown();
            this.lblStatementLength1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSetAsDefault = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnDelete = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnCopy = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnNew = new SelsaRen.Common.Metro.AxMetroButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.usrBottomBar.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tableLayoutPanel1);
            this.usrBottomBar.Location = new System.Drawing.Point(3, 701);
            this.usrBottomBar.Padding = new System.Windows.Forms.Padding(8, 5, 8, 3);
            this.usrBottomBar.Size = new System.Drawing.Size(534, 41);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(440, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 102;
            this.btnCancel.Text = "Close";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnOK.Location = new System.Drawing.Point(359, 5);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 101;
            this.btnOK.Text = "Save";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // txtEscapeCharacter
            // 
            this.tlpMain.SetColumnSpan(this.txtEscapeCharacter, 3);
            this.txtEscapeCharacter.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtEscapeCharacter.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtEscapeCharacter.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtEscapeCharacter.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtEscapeCharacter.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtEscapeCharacter.Location = new System.Drawing.Point(143, 63);
            this.txtEscapeCharacter.Name = "txtEscapeCharacter";
            this.txtEscapeCharacter.Size = new System.Drawing.Size(123, 22);
            this.txtEscapeCharacter.TabIndex = 5;
            this.txtEscapeCharacter.TextChanged += new System.EventHandler(this.TxtEscapeCharacterTextChanged);
            // 
            // txtLineSeparator
            // 
            this.txtLineSeparator.AcceptsReturn = true;
            this.tlpMain.SetColumnSpan(this.txtLineSeparator, 6);
            this.txtLineSeparator.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtLineSeparator.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtLineSeparator.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtLineSeparator.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtLineSeparator.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtLineSeparator.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtLineSeparator.Location = new System.Drawing.Point(13, 407);
            this.txtLineSeparator.Multiline = true;
            this.txtLineSeparator.Name = "txtLineSeparator";
            this.txtLineSeparator.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLineSeparator.Size = new System.Drawing.Size(509, 90);
            this.txtLineSeparator.TabIndex = 9;
            this.txtLineSeparator.TextChanged += new System.EventHandler(this.TxtLineSeparatorTextChanged);
            // 
            // txtStatementSuffix
            // 
            this.txtStatementSuffix.AcceptsReturn = true;
            this.tlpMain.SetColumnSpan(this.txtStatementSuffix, 6);
            this.txtStatementSuffix.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtStatementSuffix.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtStatementSuffix.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtStatementSuffix.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtStatementSuffix.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtStatementSuffix.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtStatementSuffix.Location = new System.Drawing.Point(13, 279);
            this.txtStatementSuffix.Multiline = true;
            this.txtStatementSuffix.Name = "txtStatementSuffix";
            this.txtStatementSuffix.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtStatementSuffix.Size = new System.Drawing.Size(509, 90);
            this.txtStatementSuffix.TabIndex = 8;
            this.txtStatementSuffix.TextChanged += new System.EventHandler(this.TxtStatementSuffixTextChanged);
            // 
            // txtStatementPrefix
            // 
            this.txtStatementPrefix.AcceptsReturn = true;
            this.tlpMain.SetColumnSpan(this.txtStatementPrefix, 6);
            this.txtStatementPrefix.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtStatementPrefix.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtStatementPrefix.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtStatementPrefix.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtStatementPrefix.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtStatementPrefix.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtStatementPrefix.Location = new System.Drawing.Point(13, 151);
            this.txtStatementPrefix.Multiline = true;
            this.txtStatementPrefix.Name = "txtStatementPrefix";
            this.txtStatementPrefix.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtStatementPrefix.Size = new System.Drawing.Size(509, 90);
            this.txtStatementPrefix.TabIndex = 7;
            this.txtStatementPrefix.TextChanged += new System.EventHandler(this.TxtStatementPrefixTextChanged);
            // 
            // lblStatementLength
            // 
            this.lblStatementLength.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblStatementLength, 3);
            this.lblStatementLength.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblStatementLength.Location = new System.Drawing.Point(13, 91);
            this.lblStatementLength.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatementLength.Name = "lblStatementLength";
            this.lblStatementLength.Size = new System.Drawing.Size(139, 21);
            this.lblStatementLength.TabIndex = 13;
            this.lblStatementLength.Text = "Copy code with less than:";
            this.lblStatementLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblEscapeCharacter
            // 
            this.lblEscapeCharacter.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblEscapeCharacter, 2);
            this.lblEscapeCharacter.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblEscapeCharacter.Location = new System.Drawing.Point(13, 63);
            this.lblEscapeCharacter.Margin = new System.Windows.Forms.Padding(3);
            this.lblEscapeCharacter.Name = "lblEscapeCharacter";
            this.lblEscapeCharacter.Size = new System.Drawing.Size(100, 21);
            this.lblEscapeCharacter.TabIndex = 11;
            this.lblEscapeCharacter.Text = "Escape characters:";
            this.lblEscapeCharacter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblLineSeparator
            // 
            this.lblLineSeparator.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblLineSeparator, 3);
            this.lblLineSeparator.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblLineSeparator.Location = new System.Drawing.Point(13, 380);
            this.lblLineSeparator.Margin = new System.Windows.Forms.Padding(3);
            this.lblLineSeparator.Name = "lblLineSeparator";
            this.lblLineSeparator.Size = new System.Drawing.Size(88, 21);
            this.lblLineSeparator.TabIndex = 9;
            this.lblLineSeparator.Text = "Line terminator:";
            this.lblLineSeparator.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblStatementSuffix
            // 
            this.lblStatementSuffix.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblStatementSuffix, 5);
            this.lblStatementSuffix.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblStatementSuffix.Location = new System.Drawing.Point(13, 252);
            this.lblStatementSuffix.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatementSuffix.Name = "lblStatementSuffix";
            this.lblStatementSuffix.Size = new System.Drawing.Size(262, 21);
            this.lblStatementSuffix.TabIndex = 7;
            this.lblStatementSuffix.Text = "Code after:";
            this.lblStatementSuffix.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // lblStatementPrefix
            // 
            this.lblStatementPrefix.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblStatementPrefix, 5);
            this.lblStatementPrefix.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblStatementPrefix.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblStatementPrefix.Location = new System.Drawing.Point(13, 124);
            this.lblStatementPrefix.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatementPrefix.Name = "lblStatementPrefix";
            this.lblStatementPrefix.Size = new System.Drawing.Size(272, 21);
            this.lblStatementPrefix.TabIndex = 5;
            this.lblStatementPrefix.Text = "Code before:";
            this.lblStatementPrefix.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtPreview
            // 
            this.tlpMain.SetColumnSpan(this.txtPreview, 6);
            this.txtPreview.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtPreview.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.txtPreview.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.txtPreview.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtPreview.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.txtPreview.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtPreview.Location = new System.Drawing.Point(13, 535);
            this.txtPreview.Multiline = true;
            this.txtPreview.Name = "txtPreview";
            this.txtPreview.ReadOnly = true;
            this.txtPreview.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtPreview.Size = new System.Drawing.Size(509, 76);
            this.txtPreview.TabIndex = 10;
            // 
            // lblLanguageTemplate
            // 
            this.lblLanguageTemplate.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblLanguageTemplate, 2);
            this.lblLanguageTemplate.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblLanguageTemplate.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblLanguageTemplate.Location = new System.Drawing.Point(13, 35);
            this.lblLanguageTemplate.Margin = new System.Windows.Forms.Padding(3);
            this.lblLanguageTemplate.Name = "lblLanguageTemplate";
            this.lblLanguageTemplate.Size = new System.Drawing.Size(86, 21);
            this.lblLanguageTemplate.TabIndex = 0;
            this.lblLanguageTemplate.Text = "Language:";
            this.lblLanguageTemplate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbLanguageTemplates
            // 
            this.cmbLanguageTemplates.BackColor = System.Drawing.Color.White;
            this.cmbLanguageTemplates.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.tlpMain.SetColumnSpan(this.cmbLanguageTemplates, 3);
            this.cmbLanguageTemplates.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.FlatBorderless;
            this.cmbLanguageTemplates.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cmbLanguageTemplates.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbLanguageTemplates.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbLanguageTemplates.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbLanguageTemplates.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cmbLanguageTemplates.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbLanguageTemplates.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.cmbLanguageTemplates.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbLanguageTemplates.Location = new System.Drawing.Point(143, 35);
            this.cmbLanguageTemplates.Name = "cmbLanguageTemplates";
            this.cmbLanguageTemplates.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbLanguageTemplates.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbLanguageTemplates.Size = new System.Drawing.Size(123, 22);
            this.cmbLanguageTemplates.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.cmbLanguageTemplates.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.cmbLanguageTemplates.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cmbLanguageTemplates.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbLanguageTemplates.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbLanguageTemplates.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbLanguageTemplates.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbLanguageTemplates.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbLanguageTemplates.TabIndex = 1;
            this.cmbLanguageTemplates.UseCompatibleTextRendering = false;
            this.cmbLanguageTemplates.UseThemes = false;
            this.cmbLanguageTemplates.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.cmbLanguageTemplates.SelectedValueChanged += new System.EventHandler(this.CmbLanguageTemplatesSelectedValueChanged);
            this.cmbLanguageTemplates.TextChanged += new System.EventHandler(this.CmbLanguageTemplatesTextChanged);
            // 
            // lblPreview
            // 
            this.lblPreview.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblPreview, 3);
            this.lblPreview.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblPreview.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblPreview.Location = new System.Drawing.Point(13, 508);
            this.lblPreview.Margin = new System.Windows.Forms.Padding(3);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(49, 21);
            this.lblPreview.TabIndex = 15;
            this.lblPreview.Text = "Preview:";
            this.lblPreview.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // txtStatementLength
            // 
            this.txtStatementLength.BackColor = System.Drawing.Color.White;
            this.txtStatementLength.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.txtStatementLength.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtStatementLength.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.txtStatementLength.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.txtStatementLength.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.txtStatementLength.ControlStyle.ScrollBarColor = System.Drawing.Color.White;
            this.txtStatementLength.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.txtStatementLength.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtStatementLength.ControlThemedAreas = Janus.Windows.GridEX.ControlThemedAreas.None;
            this.txtStatementLength.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.txtStatementLength.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.txtStatementLength.Location = new System.Drawing.Point(165, 91);
            this.txtStatementLength.Minimum = 1;
            this.txtStatementLength.Name = "txtStatementLength";
            this.txtStatementLength.Size = new System.Drawing.Size(59, 22);
            this.txtStatementLength.TabIndex = 6;
            this.txtStatementLength.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtStatementLength.Value = 1;
            this.txtStatementLength.ValueChanged += new System.EventHandler(this.TxtStatementLengthValueChanged);
            // 
            // lblStatementLength1
            // 
            this.lblStatementLength1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStatementLength1.AutoSize = true;
            this.lblStatementLength1.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblStatementLength1, 3);
            this.lblStatementLength1.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblStatementLength1.Location = new System.Drawing.Point(240, 95);
            this.lblStatementLength1.Margin = new System.Windows.Forms.Padding(3);
            this.lblStatementLength1.Name = "lblStatementLength1";
            this.lblStatementLength1.Size = new System.Drawing.Size(138, 13);
            this.lblStatementLength1.TabIndex = 20;
            this.lblStatementLength1.Text = "characters as a single line";
            this.lblStatementLength1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSetAsDefault
            // 
            this.btnSetAsDefault.AutoSize = false;
            this.btnSetAsDefault.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSetAsDefault.BackColor = System.Drawing.Color.White;
            this.btnSetAsDefault.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnSetAsDefault.Location = new System.Drawing.Point(237, 0);
            this.btnSetAsDefault.Name = "btnSetAsDefault";
            this.btnSetAsDefault.ReducedSpacing = true;
            this.btnSetAsDefault.ShowImage = true;
            this.btnSetAsDefault.Size = new System.Drawing.Size(110, 27);
            this.btnSetAsDefault.TabIndex = 21;
            this.btnSetAsDefault.Text = "Set as default";
            this.btnSetAsDefault.ToolTip = null;
            this.btnSetAsDefault.Click += new System.EventHandler(this.BtnSetAsDefaultClick);
            // 
            // btnDelete
            // 
            this.btnDelete.AutoSize = false;
            this.btnDelete.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDelete.BackColor = System.Drawing.Color.White;
            this.btnDelete.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnDelete.Location = new System.Drawing.Point(162, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.ReducedSpacing = true;
            this.btnDelete.ShowImage = true;
            this.btnDelete.Size = new System.Drawing.Size(75, 27);
            this.btnDelete.TabIndex = 21;
            this.btnDelete.Text = "Delete";
            this.btnDelete.ToolTip = null;
            this.btnDelete.Click += new System.EventHandler(this.BtnDeleteClick);
            // 
            // btnCopy
            // 
            this.btnCopy.AutoSize = false;
            this.btnCopy.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCopy.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.btnCopy, 2);
            this.btnCopy.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCopy.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCopy.Location = new System.Drawing.Point(87, 0);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.ReducedSpacing = true;
            this.btnCopy.ShowImage = true;
            this.btnCopy.Size = new System.Drawing.Size(75, 27);
            this.btnCopy.TabIndex = 21;
            this.btnCopy.Text = "Copy";
            this.btnCopy.ToolTip = null;
            this.btnCopy.Click += new System.EventHandler(this.BtnCopyClick);
            // 
            // btnNew
            // 
            this.btnNew.AutoSize = false;
            this.btnNew.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnNew.BackColor = System.Drawing.Color.White;
            this.tlpMain.SetColumnSpan(this.btnNew, 2);
            this.btnNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnNew.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnNew.Location = new System.Drawing.Point(12, 0);
            this.btnNew.Margin = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.btnNew.Name = "btnNew";
            this.btnNew.ReducedSpacing = true;
            this.btnNew.ShowImage = true;
            this.btnNew.Size = new System.Drawing.Size(75, 27);
            this.btnNew.TabIndex = 22;
            this.btnNew.Text = "New";
            this.btnNew.ToolTip = null;
            this.btnNew.Click += new System.EventHandler(this.BtnNewClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOK, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(518, 33);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 9;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 9F));
            this.tlpMain.Controls.Add(this.txtPreview, 1, 16);
            this.tlpMain.Controls.Add(this.btnNew, 0, 0);
            this.tlpMain.Controls.Add(this.lblPreview, 1, 15);
            this.tlpMain.Controls.Add(this.btnCopy, 1, 0);
            this.tlpMain.Controls.Add(this.txtLineSeparator, 1, 13);
            this.tlpMain.Controls.Add(this.lblLanguageTemplate, 1, 2);
            this.tlpMain.Controls.Add(this.lblLineSeparator, 1, 12);
            this.tlpMain.Controls.Add(this.lblEscapeCharacter, 1, 3);
            this.tlpMain.Controls.Add(this.txtStatementSuffix, 1, 10);
            this.tlpMain.Controls.Add(this.lblStatementLength, 1, 4);
            this.tlpMain.Controls.Add(this.lblStatementSuffix, 1, 9);
            this.tlpMain.Controls.Add(this.btnDelete, 4, 0);
            this.tlpMain.Controls.Add(this.btnSetAsDefault, 5, 0);
            this.tlpMain.Controls.Add(this.txtStatementPrefix, 1, 7);
            this.tlpMain.Controls.Add(this.lblStatementPrefix, 1, 6);
            this.tlpMain.Controls.Add(this.cmbLanguageTemplates, 3, 2);
            this.tlpMain.Controls.Add(this.txtEscapeCharacter, 3, 3);
            this.tlpMain.Controls.Add(this.lblStatementLength1, 5, 4);
            this.tlpMain.Controls.Add(this.txtStatementLength, 4, 4);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(3, 50);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 18;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.Size = new System.Drawing.Size(534, 651);
            this.tlpMain.TabIndex = 24;
            // 
            // LanguageOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(540, 745);
            this.Controls.Add(this.tlpMain);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(540, 745);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(540, 726);
            this.Name = "LanguageOptions";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Resizable = true;
            this.ShowHelpButton = true;
            this.ShowInTaskbar = true;
            this.Text = "Language templates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LanguageOptionsFormClosing);
            this.Load += new System.EventHandler(this.LanguageOptionsLoad);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tlpMain, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
