namespace SelsaRen.Refactor.Forms.Refactor
{
    internal partial class EncapsulationForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gexParameters_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EncapsulationForm));
            this.lblSchema = new System.Windows.Forms.Label();
            this.edtNewName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkModifySourceScript = new Janus.Windows.EditControls.UICheckBox();
            this.btnOpenScript = new System.Windows.Forms.Button();
            this.lblParameters = new System.Windows.Forms.Label();
            this.gexParameters = new Janus.Windows.GridEX.GridEX();
            this.lblName = new System.Windows.Forms.Label();
            this.btnEncapsulateNow = new System.Windows.Forms.Button();
            this.cmbSchemas = new Janus.Windows.EditControls.UIComboBox();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.picInfo = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.picbIcon = new System.Windows.Forms.PictureBox();
            this.lblCurrentEncapsulationType = new System.Windows.Forms.Label();
            this.refGeneratedScript = new SelsaRen.Refactor.Controls.Refactor.RefactorGeneratedScript();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gexParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbIcon)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tableLayoutPanel1);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 658);
            this.usrBottomBar.Size = new System.Drawing.Size(518, 41);
            // 
            // lblSchema
            // 
            this.lblSchema.AutoSize = true;
            this.lblSchema.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblSchema, 2);
            this.lblSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSchema.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblSchema.Location = new System.Drawing.Point(13, 46);
            this.lblSchema.Margin = new System.Windows.Forms.Padding(3);
            this.lblSchema.Name = "lblSchema";
            this.lblSchema.Size = new System.Drawing.Size(49, 22);
            this.lblSchema.TabIndex = 2;
            this.lblSchema.Text = "Schema:";
            this.lblSchema.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtNewName
            // 
            this.tlpMain.SetColumnSpan(this.edtNewName, 3);
            this.edtNewName.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.edtNewName.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.edtNewName.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.edtNewName.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.edtNewName.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.edtNewName.Location = new System.Drawing.Point(68, 74);
            this.edtNewName.Name = "edtNewName";
            this.edtNewName.Size = new System.Drawing.Size(222, 22);
            this.edtNewName.TabIndex = 1;
            this.edtNewName.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.edtNewName.TextChanged += new System.EventHandler(this.EdtNewNameTextChanged);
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
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(420, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // chkModifySourceScript
            // 
            this.chkModifySourceScript.Checked = true;
            this.chkModifySourceScript.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tlpMain.SetColumnSpan(this.chkModifySourceScript, 3);
            this.chkModifySourceScript.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.chkModifySourceScript.Location = new System.Drawing.Point(13, 579);
            this.chkModifySourceScript.Name = "chkModifySourceScript";
            this.chkModifySourceScript.ShowFocusRectangle = false;
            this.chkModifySourceScript.Size = new System.Drawing.Size(271, 18);
            this.chkModifySourceScript.TabIndex = 5;
            this.chkModifySourceScript.Text = "Modify source script to reference this new object";
            this.chkModifySourceScript.UseThemes = false;
            this.chkModifySourceScript.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // btnOpenScript
            // 
            this.btnOpenScript.Enabled = false;
            this.btnOpenScript.Visible = false;
            this.btnOpenScript.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnOpenScript.BackColor = System.Drawing.Color.White;
            this.btnOpenScript.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnOpenScript.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnOpenScript.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnOpenScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenScript.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnOpenScript.Location = new System.Drawing.Point(84, 3);
            this.btnOpenScript.Name = "btnOpenScript";
            this.btnOpenScript.Size = new System.Drawing.Size(75, 25);
            this.btnOpenScript.TabIndex = 6;
            this.btnOpenScript.Text = "Open";
            this.btnOpenScript.UseVisualStyleBackColor = false;
            // 
            // lblParameters
            // 
            this.lblParameters.AutoSize = true;
            this.lblParameters.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblParameters, 3);
            this.lblParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParameters.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblParameters.Location = new System.Drawing.Point(13, 107);
            this.lblParameters.Margin = new System.Windows.Forms.Padding(3);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(271, 13);
            this.lblParameters.TabIndex = 7;
            this.lblParameters.Text = "Parameters:";
            this.lblParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gexParameters
            // 
            this.gexParameters.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gexParameters.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.BackColor = System.Drawing.Color.White;
            this.gexParameters.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gexParameters.CardBorders = false;
            this.gexParameters.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexParameters.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexParameters.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.ColumnAutoResize = true;
            this.tlpMain.SetColumnSpan(this.gexParameters, 6);
            this.gexParameters.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.gexParameters.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexParameters.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexParameters.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexParameters.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexParameters.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            gexParameters_DesignTimeLayout.LayoutString = resources.GetString("gexParameters_DesignTimeLayout.LayoutString");
            this.gexParameters.DesignTimeLayout = gexParameters_DesignTimeLayout;
            this.gexParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexParameters.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.gexParameters.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseFocusCellFormatStyle;
            this.gexParameters.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexParameters.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexParameters.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gexParameters.GridLineColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexParameters.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
            this.gexParameters.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.GroupByBoxVisible = false;
            this.gexParameters.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.Outlook2003;
            this.gexParameters.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gexParameters.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexParameters.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.LinkFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.gexParameters.Location = new System.Drawing.Point(13, 126);
            this.gexParameters.Name = "gexParameters";
            this.gexParameters.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexParameters.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.gexParameters.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.CheckCurrentRow;
            this.gexParameters.RowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexParameters.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexParameters.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(184, 59, 29);
            this.gexParameters.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexParameters.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexParameters.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexParameters.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexParameters.Size = new System.Drawing.Size(492, 145);
            this.gexParameters.TabIndex = 3;
            this.gexParameters.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlToControl;
            this.gexParameters.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.gexParameters.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexParameters.TreeLines = false;
            this.gexParameters.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GexParametersFormattingRow);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblName, 2);
            this.lblName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblName.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblName.Location = new System.Drawing.Point(13, 74);
            this.lblName.Margin = new System.Windows.Forms.Padding(3);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(49, 22);
            this.lblName.TabIndex = 4;
            this.lblName.Text = "Name:";
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnEncapsulateNow
            // 
            this.btnEncapsulateNow.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnEncapsulateNow.BackColor = System.Drawing.Color.White;
            this.btnEncapsulateNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnEncapsulateNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnEncapsulateNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnEncapsulateNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEncapsulateNow.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnEncapsulateNow.Location = new System.Drawing.Point(335, 3);
            this.btnEncapsulateNow.Name = "btnEncapsulateNow";
            this.btnEncapsulateNow.Size = new System.Drawing.Size(93, 25);
            this.btnEncapsulateNow.TabIndex = 7;
            this.btnEncapsulateNow.Text = "Create script...";
            this.btnEncapsulateNow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEncapsulateNow.UseVisualStyleBackColor = false;
            this.btnEncapsulateNow.Click += new System.EventHandler(this.BTNOkClick);
            // 
            // cmbSchemas
            // 
            this.cmbSchemas.BackColor = System.Drawing.Color.White;
            this.cmbSchemas.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.tlpMain.SetColumnSpan(this.cmbSchemas, 4);
            this.cmbSchemas.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cmbSchemas.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.FlatBorderless;
            this.cmbSchemas.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cmbSchemas.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbSchemas.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cmbSchemas.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.cmbSchemas.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.Location = new System.Drawing.Point(68, 46);
            this.cmbSchemas.Name = "cmbSchemas";
            this.cmbSchemas.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.Size = new System.Drawing.Size(236, 22);
            this.cmbSchemas.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.cmbSchemas.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.cmbSchemas.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cmbSchemas.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbSchemas.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.TabIndex = 0;
            this.cmbSchemas.UseCompatibleTextRendering = false;
            this.cmbSchemas.UseThemes = false;
            this.cmbSchemas.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.cmbSchemas.SelectedIndexChanged += new System.EventHandler(this.CmbSchemasSelectedIndexChanged);
            // 
            // errProvider
            // 
            this.errProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errProvider.ContainerControl = this;
            this.errProvider.Icon = SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Warning_yellow_icon_16;
            // 
            // picInfo
            // 
            this.picInfo.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.picInfo.Location = new System.Drawing.Point(290, 581);
            this.picInfo.Name = "picInfo";
            this.picInfo.Size = new System.Drawing.Size(14, 16);
            this.picInfo.TabIndex = 10;
            this.picInfo.TabStop = false;
            this.picInfo.MouseEnter += new System.EventHandler(this.PicInfoMouseEnter);
            this.picInfo.MouseLeave += new System.EventHandler(this.PicInfoMouseLeave);
            // 
            // picbIcon
            // 
            this.picbIcon.Location = new System.Drawing.Point(13, 3);
            this.picbIcon.Name = "picbIcon";
            this.picbIcon.Size = new System.Drawing.Size(32, 32);
            this.picbIcon.TabIndex = 4;
            this.picbIcon.TabStop = false;
            // 
            // lblCurrentEncapsulationType
            // 
            this.lblCurrentEncapsulationType.AutoSize = true;
            this.lblCurrentEncapsulationType.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblCurrentEncapsulationType, 5);
            this.lblCurrentEncapsulationType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCurrentEncapsulationType.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentEncapsulationType.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblCurrentEncapsulationType.Location = new System.Drawing.Point(51, 0);
            this.lblCurrentEncapsulationType.Name = "lblCurrentEncapsulationType";
            this.lblCurrentEncapsulationType.Size = new System.Drawing.Size(454, 38);
            this.lblCurrentEncapsulationType.TabIndex = 31;
            this.lblCurrentEncapsulationType.Text = "CurrentEncapsulationType";
            this.lblCurrentEncapsulationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // refGeneratedScript
            // 
            this.refGeneratedScript.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tlpMain.SetColumnSpan(this.refGeneratedScript, 6);
            this.refGeneratedScript.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refGeneratedScript.Location = new System.Drawing.Point(10, 279);
            this.refGeneratedScript.Margin = new System.Windows.Forms.Padding(0);
            this.refGeneratedScript.Name = "refGeneratedScript";
            this.refGeneratedScript.Padding = new System.Windows.Forms.Padding(3);
            this.refGeneratedScript.Size = new System.Drawing.Size(498, 297);
            this.refGeneratedScript.TabIndex = 4;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.btnPreview, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnEncapsulateNow, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOpenScript, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(498, 31);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPreview.BackColor = System.Drawing.Color.White;
            this.btnPreview.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnPreview.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnPreview.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreview.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnPreview.Location = new System.Drawing.Point(3, 3);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 25);
            this.btnPreview.TabIndex = 9;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = false;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 8;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.Controls.Add(this.gexParameters, 1, 6);
            this.tlpMain.Controls.Add(this.picbIcon, 1, 0);
            this.tlpMain.Controls.Add(this.refGeneratedScript, 1, 8);
            this.tlpMain.Controls.Add(this.chkModifySourceScript, 1, 9);
            this.tlpMain.Controls.Add(this.lblSchema, 1, 2);
            this.tlpMain.Controls.Add(this.lblCurrentEncapsulationType, 2, 0);
            this.tlpMain.Controls.Add(this.cmbSchemas, 3, 2);
            this.tlpMain.Controls.Add(this.lblName, 1, 3);
            this.tlpMain.Controls.Add(this.lblParameters, 1, 5);
            this.tlpMain.Controls.Add(this.edtNewName, 3, 3);
            this.tlpMain.Controls.Add(this.picInfo, 4, 9);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(1, 48);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 11;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.Size = new System.Drawing.Size(518, 610);
            this.tlpMain.TabIndex = 45;
            // 
            // EncapsulationForm
            // 
            this.AcceptButton = this.btnEncapsulateNow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 700);
            this.Controls.Add(this.tlpMain);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(520, 700);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 700);
            this.Name = "EncapsulationForm";
            this.ShowHelpButton = true;
            this.ShowInTaskbar = true;
            this.Text = "Encapsulate code";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EncapsulationFormFormClosing);
            this.Load += new System.EventHandler(this.EncapsulationFormLoad);
            this.Shown += new System.EventHandler(this.EncapsulationFormShown);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tlpMain, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gexParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbIcon)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSchema;
        private Janus.Windows.GridEX.EditControls.EditBox edtNewName;
        private System.Windows.Forms.Button btnCancel;
        private Janus.Windows.EditControls.UICheckBox chkModifySourceScript;
        private System.Windows.Forms.Button btnOpenScript;
        private System.Windows.Forms.Label lblParameters;
        private Janus.Windows.GridEX.GridEX gexParameters;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Button btnEncapsulateNow;
        private Janus.Windows.EditControls.UIComboBox cmbSchemas;
        private System.Windows.Forms.ErrorProvider errProvider;
        private System.Windows.Forms.PictureBox picInfo;
        private System.Windows.Forms.ToolTip toolTip1;
        private SelsaRen.Refactor.Controls.Refactor.RefactorGeneratedScript refGeneratedScript;
        private System.Windows.Forms.PictureBox picbIcon;
        private System.Windows.Forms.Label lblCurrentEncapsulationType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Button btnPreview;
    }
}
