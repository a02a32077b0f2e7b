using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Refactor.Controls.Refactor;

namespace SelsaRen.Refactor.Forms.Refactor
{
    internal partial class AddSurrogateKeyForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PictureBox picbIcon;
        private System.Windows.Forms.Label lblCurrentNameValue;
        private System.Windows.Forms.Label lblSurrogateColumnName;
        private System.Windows.Forms.Button btnAddNow;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOpenScript;
        private System.Windows.Forms.Label lblSelectColumnsForSurogateKey;
        internal Janus.Windows.GridEX.GridEX gexSelectColumnsForSurogateKey;
        private Janus.Windows.GridEX.EditControls.EditBox edtSurrogateColumnName;
        private System.Windows.Forms.BindingSource bsSurrogateColumns;
        private System.Windows.Forms.Label lblExistingKey;
        private Janus.Windows.EditControls.UIComboBox cmbExistingKey;
        private System.Windows.Forms.BindingSource bsExistingKey;
        private System.Windows.Forms.ErrorProvider errProvider;
        private RefactorPreviewWarningsSequencesDependenciesControl usrRefactorPreview;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.Button btnPreview;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && m_grayedTableImage != null)
            {
                m_grayedTableImage.Dispose();
            }

            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gexSelectColumnsForSurogateKey_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSurrogateKeyForm));
            this.picbIcon = new System.Windows.Forms.PictureBox();
            this.lblCurrentNameValue = new System.Windows.Forms.Label();
            this.lblSurrogateColumnName = new System.Windows.Forms.Label();
            this.btnAddNow = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOpenScript = new System.Windows.Forms.Button();
            this.lblSelectColumnsForSurogateKey = new System.Windows.Forms.Label();
            this.gexSelectColumnsForSurogateKey = new Janus.Windows.GridEX.GridEX();
            this.bsSurrogateColumns = new System.Windows.Forms.BindingSource(this.components);
            this.edtSurrogateColumnName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblExistingKey = new System.Windows.Forms.Label();
            this.cmbExistingKey = new Janus.Windows.EditControls.UIComboBox();
            this.bsExistingKey = new System.Windows.Forms.BindingSource(this.components);
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.usrRefactorPreview = new RefactorPreviewWarningsSequencesDependenciesControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gexSelectColumnsForSurogateKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSurrogateColumns)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsExistingKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tableLayoutPanel1);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 588);
            this.usrBottomBar.Size = new System.Drawing.Size(518, 41);
            // 
            // picbIcon
            // 
            this.picbIcon.Location = new System.Drawing.Point(10, 3);
            this.picbIcon.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.picbIcon.Name = "picbIcon";
            this.picbIcon.Size = new System.Drawing.Size(32, 32);
            this.picbIcon.TabIndex = 4;
            this.picbIcon.TabStop = false;
            // 
            // lblCurrentNameValue
            // 
            this.lblCurrentNameValue.AutoSize = true;
            this.lblCurrentNameValue.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblCurrentNameValue, 2);
            this.lblCurrentNameValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCurrentNameValue.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentNameValue.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblCurrentNameValue.Location = new System.Drawing.Point(48, 0);
            this.lblCurrentNameValue.Name = "lblCurrentNameValue";
            this.lblCurrentNameValue.Size = new System.Drawing.Size(437, 38);
            this.lblCurrentNameValue.TabIndex = 31;
            this.lblCurrentNameValue.Text = "CurrentNameValue";
            this.lblCurrentNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSurrogateColumnName
            // 
            this.lblSurrogateColumnName.AutoSize = true;
            this.lblSurrogateColumnName.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblSurrogateColumnName, 2);
            this.lblSurrogateColumnName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSurrogateColumnName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSurrogateColumnName.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblSurrogateColumnName.Location = new System.Drawing.Point(10, 73);
            this.lblSurrogateColumnName.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblSurrogateColumnName.Name = "lblSurrogateColumnName";
            this.lblSurrogateColumnName.Size = new System.Drawing.Size(133, 21);
            this.lblSurrogateColumnName.TabIndex = 46;
            this.lblSurrogateColumnName.Text = "Surrogate column name:";
            this.lblSurrogateColumnName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAddNow
            // 
            this.btnAddNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddNow.BackColor = System.Drawing.Color.White;
            this.btnAddNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnAddNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnAddNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnAddNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddNow.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddNow.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnAddNow.Location = new System.Drawing.Point(339, 3);
            this.btnAddNow.Name = "btnAddNow";
            this.btnAddNow.Size = new System.Drawing.Size(93, 25);
            this.btnAddNow.TabIndex = 301;
            this.btnAddNow.Text = "Create script...";
            this.btnAddNow.UseVisualStyleBackColor = false;
            this.btnAddNow.Click += new System.EventHandler(this.BtnOpenScriptClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(420, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 302;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOpenScript
            // 
            this.btnOpenScript.Enabled = false;
            this.btnOpenScript.Visible = false;
            this.btnOpenScript.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOpenScript.BackColor = System.Drawing.Color.White;
            this.btnOpenScript.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnOpenScript.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnOpenScript.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnOpenScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenScript.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpenScript.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnOpenScript.Location = new System.Drawing.Point(84, 3);
            this.btnOpenScript.Name = "btnOpenScript";
            this.btnOpenScript.Size = new System.Drawing.Size(75, 25);
            this.btnOpenScript.TabIndex = 300;
            this.btnOpenScript.Text = "Open script";
            this.btnOpenScript.UseVisualStyleBackColor = false;
            // 
            // lblSelectColumnsForSurogateKey
            // 
            this.lblSelectColumnsForSurogateKey.AutoSize = true;
            this.lblSelectColumnsForSurogateKey.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblSelectColumnsForSurogateKey, 2);
            this.lblSelectColumnsForSurogateKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSelectColumnsForSurogateKey.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectColumnsForSurogateKey.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblSelectColumnsForSurogateKey.Location = new System.Drawing.Point(10, 105);
            this.lblSelectColumnsForSurogateKey.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblSelectColumnsForSurogateKey.Name = "lblSelectColumnsForSurogateKey";
            this.lblSelectColumnsForSurogateKey.Size = new System.Drawing.Size(133, 13);
            this.lblSelectColumnsForSurogateKey.TabIndex = 52;
            this.lblSelectColumnsForSurogateKey.Text = "Existing key columns:";
            this.lblSelectColumnsForSurogateKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gexSelectColumnsForSurogateKey
            // 
            this.gexSelectColumnsForSurogateKey.AllowColumnDrag = false;
            this.gexSelectColumnsForSurogateKey.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gexSelectColumnsForSurogateKey.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.AutomaticSort = false;
            this.gexSelectColumnsForSurogateKey.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gexSelectColumnsForSurogateKey.CardBorders = false;
            this.gexSelectColumnsForSurogateKey.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexSelectColumnsForSurogateKey.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.ColumnAutoResize = true;
            this.gexSelectColumnsForSurogateKey.ColumnHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gexSelectColumnsForSurogateKey.ColumnSetHeaders = Janus.Windows.GridEX.InheritableBoolean.False;
            this.tlpMain.SetColumnSpan(this.gexSelectColumnsForSurogateKey, 4);
            this.gexSelectColumnsForSurogateKey.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.gexSelectColumnsForSurogateKey.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexSelectColumnsForSurogateKey.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexSelectColumnsForSurogateKey.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.DataSource = this.bsSurrogateColumns;
            gexSelectColumnsForSurogateKey_DesignTimeLayout.LayoutString = resources.GetString("gexSelectColumnsForSurogateKey_DesignTimeLayout.LayoutString");
            this.gexSelectColumnsForSurogateKey.DesignTimeLayout = gexSelectColumnsForSurogateKey_DesignTimeLayout;
            this.gexSelectColumnsForSurogateKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexSelectColumnsForSurogateKey.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.gexSelectColumnsForSurogateKey.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseFocusCellFormatStyle;
            this.gexSelectColumnsForSurogateKey.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexSelectColumnsForSurogateKey.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.FocusStyle = Janus.Windows.GridEX.FocusStyle.None;
            this.gexSelectColumnsForSurogateKey.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gexSelectColumnsForSurogateKey.GridLineColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexSelectColumnsForSurogateKey.GridLines = Janus.Windows.GridEX.GridLines.None;
            this.gexSelectColumnsForSurogateKey.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
            this.gexSelectColumnsForSurogateKey.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.GroupByBoxVisible = false;
            this.gexSelectColumnsForSurogateKey.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.Outlook2003;
            this.gexSelectColumnsForSurogateKey.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gexSelectColumnsForSurogateKey.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(234, 234, 234);
            this.gexSelectColumnsForSurogateKey.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
            this.gexSelectColumnsForSurogateKey.LinkFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(43, 87, 154);
            this.gexSelectColumnsForSurogateKey.Location = new System.Drawing.Point(13, 124);
            this.gexSelectColumnsForSurogateKey.Name = "gexSelectColumnsForSurogateKey";
            this.gexSelectColumnsForSurogateKey.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.gexSelectColumnsForSurogateKey.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.CheckCurrentRow;
            this.gexSelectColumnsForSurogateKey.RowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(184, 59, 29);
            this.gexSelectColumnsForSurogateKey.ScrollBars = Janus.Windows.GridEX.ScrollBars.Vertical;
            this.gexSelectColumnsForSurogateKey.ScrollBarWidth = 17;
            this.gexSelectColumnsForSurogateKey.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexSelectColumnsForSurogateKey.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.gexSelectColumnsForSurogateKey.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.gexSelectColumnsForSurogateKey.Size = new System.Drawing.Size(492, 121);
            this.gexSelectColumnsForSurogateKey.TabIndex = 11;
            this.gexSelectColumnsForSurogateKey.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gexSelectColumnsForSurogateKey.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.gexSelectColumnsForSurogateKey.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexSelectColumnsForSurogateKey.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.gexSelectColumnsForSurogateKey.TreeLines = false;
            this.gexSelectColumnsForSurogateKey.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GexSelectColumnsForSurogateKeyFormattingRow);
            // 
            // bsSurrogateColumns
            // 
            this.bsSurrogateColumns.AllowNew = true;
            // 
            // edtSurrogateColumnName
            // 
            this.tlpMain.SetColumnSpan(this.edtSurrogateColumnName, 2);
            this.edtSurrogateColumnName.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.edtSurrogateColumnName.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.edtSurrogateColumnName.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.edtSurrogateColumnName.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.edtSurrogateColumnName.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.edtSurrogateColumnName.Location = new System.Drawing.Point(149, 73);
            this.edtSurrogateColumnName.Name = "edtSurrogateColumnName";
            this.edtSurrogateColumnName.Size = new System.Drawing.Size(339, 21);
            this.edtSurrogateColumnName.TabIndex = 12;
            this.edtSurrogateColumnName.TextChanged += new System.EventHandler(this.EdtSurrogateColumnNameTextChanged);
            // 
            // lblExistingKey
            // 
            this.lblExistingKey.AutoSize = true;
            this.lblExistingKey.BackColor = System.Drawing.Color.Transparent;
            this.tlpMain.SetColumnSpan(this.lblExistingKey, 2);
            this.lblExistingKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExistingKey.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblExistingKey.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblExistingKey.Location = new System.Drawing.Point(10, 46);
            this.lblExistingKey.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblExistingKey.Name = "lblExistingKey";
            this.lblExistingKey.Size = new System.Drawing.Size(133, 21);
            this.lblExistingKey.TabIndex = 55;
            this.lblExistingKey.Text = "Existing key:";
            this.lblExistingKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbExistingKey
            // 
            this.cmbExistingKey.BackColor = System.Drawing.Color.White;
            this.cmbExistingKey.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.tlpMain.SetColumnSpan(this.cmbExistingKey, 2);
            this.cmbExistingKey.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cmbExistingKey.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.FlatBorderless;
            this.cmbExistingKey.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cmbExistingKey.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbExistingKey.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbExistingKey.ControlAppearance.HoverBlendColor = System.Drawing.SystemColors.Window;
            this.cmbExistingKey.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbExistingKey.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cmbExistingKey.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbExistingKey.DataSource = this.bsExistingKey;
            this.cmbExistingKey.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbExistingKey.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.cmbExistingKey.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbExistingKey.Location = new System.Drawing.Point(149, 46);
            this.cmbExistingKey.Name = "cmbExistingKey";
            this.cmbExistingKey.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbExistingKey.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbExistingKey.Size = new System.Drawing.Size(356, 21);
            this.cmbExistingKey.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.cmbExistingKey.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.cmbExistingKey.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cmbExistingKey.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbExistingKey.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbExistingKey.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbExistingKey.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbExistingKey.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbExistingKey.TabIndex = 10;
            this.cmbExistingKey.UseCompatibleTextRendering = false;
            this.cmbExistingKey.UseThemes = false;
            this.cmbExistingKey.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cmbExistingKey.SelectedIndexChanged += new System.EventHandler(this.CmbExistingKeySelectedIndexChanged);
            // 
            // errProvider
            // 
            this.errProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errProvider.ContainerControl = this;
            this.errProvider.Icon = CommonIcons.Warning_yellow_icon_16;
            // 
            // usrRefactorPreview
            // 
            this.usrRefactorPreview.BackColor = System.Drawing.SystemColors.Control;
            this.tlpMain.SetColumnSpan(this.usrRefactorPreview, 4);
            this.usrRefactorPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.usrRefactorPreview.IncludeSummary = true;
            this.usrRefactorPreview.Location = new System.Drawing.Point(13, 256);
            this.usrRefactorPreview.Name = "usrRefactorPreview";
            this.usrRefactorPreview.ShowCheckBoxIncludeSummary = true;
            this.usrRefactorPreview.ShowTabs = true;
            this.usrRefactorPreview.Size = new System.Drawing.Size(492, 271);
            this.usrRefactorPreview.TabDependenciesVisible = true;
            this.usrRefactorPreview.TabIndex = 104;
            this.usrRefactorPreview.TabScriptVisible = true;
            this.usrRefactorPreview.TabSelectedIndex = 0;
            this.usrRefactorPreview.TabSequenceVisible = true;
            this.usrRefactorPreview.TabSignatureVisible = true;
            this.usrRefactorPreview.TabWarningVisible = true;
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
            this.tableLayoutPanel1.Controls.Add(this.btnPreview, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAddNow, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnCancel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnOpenScript, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(10, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(498, 31);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnPreview.BackColor = System.Drawing.Color.White;
            this.btnPreview.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnPreview.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnPreview.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreview.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPreview.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnPreview.Location = new System.Drawing.Point(3, 3);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 25);
            this.btnPreview.TabIndex = 303;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = false;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 6;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.Controls.Add(this.gexSelectColumnsForSurogateKey, 1, 7);
            this.tlpMain.Controls.Add(this.usrRefactorPreview, 1, 9);
            this.tlpMain.Controls.Add(this.lblCurrentNameValue, 2, 0);
            this.tlpMain.Controls.Add(this.edtSurrogateColumnName, 3, 4);
            this.tlpMain.Controls.Add(this.lblSelectColumnsForSurogateKey, 1, 6);
            this.tlpMain.Controls.Add(this.lblSurrogateColumnName, 1, 4);
            this.tlpMain.Controls.Add(this.picbIcon, 1, 0);
            this.tlpMain.Controls.Add(this.lblExistingKey, 1, 3);
            this.tlpMain.Controls.Add(this.cmbExistingKey, 3, 3);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(1, 48);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 11;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpMain.Size = new System.Drawing.Size(518, 540);
            this.tlpMain.TabIndex = 305;
            // 
            // AddSurrogateKeyForm
            // 
            this.AcceptButton = this.btnAddNow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 630);
            this.Controls.Add(this.tlpMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(520, 630);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 630);
            this.Name = "AddSurrogateKeyForm";
            this.ShowHelpButton = true;
            this.ShowInTaskbar = true;
            this.Text = "Add surrogate key";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddSurrogateKeyFormFormClosing);
            this.Load += new System.EventHandler(this.AddSurrogateKeyFormLoad);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tlpMain, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gexSelectColumnsForSurogateKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsSurrogateColumns)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsExistingKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
