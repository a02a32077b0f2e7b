using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.Scripting;
using SelsaRen.Refactor.Controls.Refactor;

namespace SelsaRen.Refactor.Forms.Refactor
{
    partial class SplitTableForm
    {
        private System.ComponentModel.IContainer components = null;

        private static ColumnsListObject[] GetColumns(SqlTable tabledObject)
        {
            System.Collections.Generic.List<ColumnsListObject> columns = new System.Collections.Generic.List<ColumnsListObject>();

            if (tabledObject != null)
            {
                for (int i = 0; i < tabledObject.Columns.Count; i++)
                {
                    SqlColumn column = (SqlColumn)tabledObject.Columns[i];
                    columns.Add(new ColumnsListObject(column));
                }
            }

            return columns.ToArray();
        }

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitTableForm));
            this.picbIcon = new System.Windows.Forms.PictureBox();
            this.lblObjectNameValue = new System.Windows.Forms.Label();
            this.btnSplitNow = new System.Windows.Forms.Button();
            this.btnOpenScript = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.errProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnMoveUp = new SelsaRen.Common.Metro.AxMetroButton();
            this.cmbSchemas = new Janus.Windows.EditControls.UIComboBox();
            this.refPreviewSummaryControl = new SelsaRen.Refactor.Controls.Refactor.RefactorPreviewWarningsSequencesDependenciesControl();
            this.lblNewSchema = new System.Windows.Forms.Label();
            this.cmbJoinType = new Janus.Windows.EditControls.UIComboBox();
            this.rbtSecondaryForeign = new System.Windows.Forms.RadioButton();
            this.lblJoinType = new System.Windows.Forms.Label();
            this.edtNewName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.rbtPrimaryForeign = new System.Windows.Forms.RadioButton();
            this.lblNewName = new System.Windows.Forms.Label();
            this.lbxPrimaryTable = new System.Windows.Forms.ListBox();
            this.lblPrimaryTable = new System.Windows.Forms.Label();
            this.lblForeignKey = new System.Windows.Forms.Label();
            this.btnCopy = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnMoveDown = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnMove = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnRemove = new SelsaRen.Common.Metro.AxMetroButton();
            this.lblSecondaryTable = new System.Windows.Forms.Label();
            this.btnResetAll = new SelsaRen.Common.Metro.AxMetroButton();
            this.lbxSecondaryTable = new System.Windows.Forms.ListBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.SuspendLayout();
            //
            // bottomBar
            //
            this.usrBottomBar.Controls.Add(this.tableLayoutPanel1);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 658);
            this.usrBottomBar.Size = new System.Drawing.Size(518, 41);
            //
            // picbIcon
            //
            this.tableLayoutPanel3.SetColumnSpan(this.picbIcon, 2);
            this.picbIcon.Location = new System.Drawing.Point(13, 3);
            this.picbIcon.Name = "picbIcon";
            this.picbIcon.Size = new System.Drawing.Size(32, 32);
            this.picbIcon.TabIndex = 4;
            this.picbIcon.TabStop = false;
            //
            // lblObjectNameValue
            //
            this.lblObjectNameValue.AutoSize = true;
            this.lblObjectNameValue.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.lblObjectNameValue, 3);
            this.lblObjectNameValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblObjectNameValue.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectNameValue.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblObjectNameValue.Location = new System.Drawing.Point(51, 3);
            this.lblObjectNameValue.Margin = new System.Windows.Forms.Padding(3);
            this.lblObjectNameValue.Name = "lblObjectNameValue";
            this.lblObjectNameValue.Size = new System.Drawing.Size(454, 32);
            this.lblObjectNameValue.TabIndex = 1;
            this.lblObjectNameValue.Text = "ObjectNameValue";
            this.lblObjectNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // btnSplitNow
            //
            this.btnSplitNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSplitNow.BackColor = System.Drawing.Color.White;
            this.btnSplitNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnSplitNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnSplitNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnSplitNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSplitNow.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSplitNow.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnSplitNow.Location = new System.Drawing.Point(339, 3);
            this.btnSplitNow.Name = "btnSplitNow";
            this.btnSplitNow.Size = new System.Drawing.Size(93, 25);
            this.btnSplitNow.TabIndex = 234;
            this.btnSplitNow.Text = "Create script...";
            this.btnSplitNow.UseVisualStyleBackColor = false;
            this.btnSplitNow.Click += new System.EventHandler(this.BtnOpenScriptClick);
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
            this.btnOpenScript.TabIndex = 233;
            this.btnOpenScript.Text = "Open";
            this.btnOpenScript.UseVisualStyleBackColor = false;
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
            this.btnCancel.TabIndex = 235;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            //
            // errProvider
            //
            this.errProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errProvider.ContainerControl = this;
            this.errProvider.Icon = ((System.Drawing.Icon)(resources.GetObject("errProvider.Icon")));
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
            this.tableLayoutPanel1.Controls.Add(this.btnSplitNow, 3, 0);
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
            this.btnPreview.TabIndex = 236;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = false;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            //
            // btnMoveUp
            //
            this.btnMoveUp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMoveUp.BackColor = System.Drawing.Color.White;
            this.btnMoveUp.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnMoveUp.Location = new System.Drawing.Point(405, 59);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.ShowImage = true;
            this.btnMoveUp.Size = new System.Drawing.Size(60, 34);
            this.btnMoveUp.TabIndex = 287;
            this.btnMoveUp.Text = "Up";
            this.btnMoveUp.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnMoveUp.TitleImage")));
            this.btnMoveUp.ToolTip = null;
            this.btnMoveUp.Click += new System.EventHandler(this.BtnMoveUpClick);
            //
            // cmbSchemas
            //
            this.cmbSchemas.BackColor = System.Drawing.Color.White;
            this.cmbSchemas.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.tableLayoutPanel3.SetColumnSpan(this.cmbSchemas, 2);
            this.cmbSchemas.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cmbSchemas.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.Regular;
            this.cmbSchemas.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cmbSchemas.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbSchemas.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cmbSchemas.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.cmbSchemas.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbSchemas.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.Location = new System.Drawing.Point(108, 46);
            this.cmbSchemas.Name = "cmbSchemas";
            this.cmbSchemas.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.Size = new System.Drawing.Size(287, 26);
            this.cmbSchemas.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.cmbSchemas.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.cmbSchemas.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cmbSchemas.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbSchemas.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbSchemas.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbSchemas.TabIndex = 282;
            this.cmbSchemas.UseCompatibleTextRendering = false;
            this.cmbSchemas.UseThemes = false;
            this.cmbSchemas.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.cmbSchemas.SelectedIndexChanged += new System.EventHandler(this.CmbSchemasSelectedIndexChanged);
            //
            // refPreviewSummaryControl
            //
            this.refPreviewSummaryControl.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel5.SetColumnSpan(this.refPreviewSummaryControl, 10);
            this.refPreviewSummaryControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refPreviewSummaryControl.IncludeSummary = true;
            this.refPreviewSummaryControl.Location = new System.Drawing.Point(16, 213);
            this.refPreviewSummaryControl.Margin = new System.Windows.Forms.Padding(3, 3, 12, 3);
            this.refPreviewSummaryControl.Name = "refPreviewSummaryControl";
            this.refPreviewSummaryControl.ShowCheckBoxIncludeSummary = true;
            this.refPreviewSummaryControl.ShowTabs = true;
            this.refPreviewSummaryControl.Size = new System.Drawing.Size(490, 234);
            this.refPreviewSummaryControl.TabDependenciesVisible = true;
            this.refPreviewSummaryControl.TabIndex = 301;
            this.refPreviewSummaryControl.TabScriptVisible = true;
            this.refPreviewSummaryControl.TabSelectedIndex = 1;
            this.refPreviewSummaryControl.TabSequenceVisible = true;
            this.refPreviewSummaryControl.TabSignatureVisible = false;
            this.refPreviewSummaryControl.TabWarningVisible = true;
            //
            // lblNewSchema
            //
            this.lblNewSchema.AutoSize = true;
            this.lblNewSchema.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.lblNewSchema, 2);
            this.lblNewSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNewSchema.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewSchema.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblNewSchema.Location = new System.Drawing.Point(13, 46);
            this.lblNewSchema.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblNewSchema.Name = "lblNewSchema";
            this.lblNewSchema.Size = new System.Drawing.Size(89, 26);
            this.lblNewSchema.TabIndex = 284;
            this.lblNewSchema.Text = "New schema:";
            this.lblNewSchema.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // cmbJoinType
            //
            this.cmbJoinType.BackColor = System.Drawing.Color.White;
            this.cmbJoinType.BorderStyle = Janus.Windows.UI.BorderStyle.Solid;
            this.tableLayoutPanel3.SetColumnSpan(this.cmbJoinType, 2);
            this.cmbJoinType.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.cmbJoinType.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.Regular;
            this.cmbJoinType.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cmbJoinType.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbJoinType.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbJoinType.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbJoinType.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cmbJoinType.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbJoinType.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.cmbJoinType.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbJoinType.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbJoinType.Location = new System.Drawing.Point(108, 110);
            this.cmbJoinType.Name = "cmbJoinType";
            this.cmbJoinType.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbJoinType.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbJoinType.Size = new System.Drawing.Size(155, 26);
            this.cmbJoinType.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.cmbJoinType.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.cmbJoinType.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cmbJoinType.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.cmbJoinType.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbJoinType.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbJoinType.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.cmbJoinType.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.cmbJoinType.TabIndex = 297;
            this.cmbJoinType.UseCompatibleTextRendering = false;
            this.cmbJoinType.UseThemes = false;
            this.cmbJoinType.VisualStyle = Janus.Windows.UI.VisualStyle.Office2010;
            this.cmbJoinType.SelectedIndexChanged += new System.EventHandler(this.CmbJoinTypeSelectedIndexChanged);
            //
            // rbtSecondaryForeign
            //
            this.rbtSecondaryForeign.AutoSize = true;
            this.rbtSecondaryForeign.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel5.SetColumnSpan(this.rbtSecondaryForeign, 3);
            this.rbtSecondaryForeign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtSecondaryForeign.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtSecondaryForeign.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.rbtSecondaryForeign.Location = new System.Drawing.Point(261, 164);
            this.rbtSecondaryForeign.Name = "rbtSecondaryForeign";
            this.rbtSecondaryForeign.Size = new System.Drawing.Size(126, 23);
            this.rbtSecondaryForeign.TabIndex = 299;
            this.rbtSecondaryForeign.Text = "Secondary table";
            this.rbtSecondaryForeign.UseVisualStyleBackColor = false;
            this.rbtSecondaryForeign.CheckedChanged += new System.EventHandler(this.RbtSecondaryForeignCheckedChanged);
            //
            // lblJoinType
            //
            this.lblJoinType.AutoSize = true;
            this.lblJoinType.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.lblJoinType, 2);
            this.lblJoinType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblJoinType.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblJoinType.Location = new System.Drawing.Point(13, 110);
            this.lblJoinType.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblJoinType.Name = "lblJoinType";
            this.lblJoinType.Size = new System.Drawing.Size(89, 26);
            this.lblJoinType.TabIndex = 296;
            this.lblJoinType.Text = "Join type:";
            this.lblJoinType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // edtNewName
            //
            this.tableLayoutPanel3.SetColumnSpan(this.edtNewName, 2);
            this.edtNewName.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.edtNewName.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.edtNewName.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.edtNewName.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.edtNewName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.edtNewName.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.edtNewName.Location = new System.Drawing.Point(108, 78);
            this.edtNewName.Name = "edtNewName";
            this.edtNewName.Size = new System.Drawing.Size(273, 26);
            this.edtNewName.TabIndex = 283;
            this.edtNewName.TextChanged += new System.EventHandler(this.EdtNewNameTextChanged);
            //
            // rbtPrimaryForeign
            //
            this.rbtPrimaryForeign.AutoSize = true;
            this.rbtPrimaryForeign.BackColor = System.Drawing.Color.Transparent;
            this.rbtPrimaryForeign.Checked = true;
            this.tableLayoutPanel5.SetColumnSpan(this.rbtPrimaryForeign, 3);
            this.rbtPrimaryForeign.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbtPrimaryForeign.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtPrimaryForeign.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.rbtPrimaryForeign.Location = new System.Drawing.Point(138, 164);
            this.rbtPrimaryForeign.Name = "rbtPrimaryForeign";
            this.rbtPrimaryForeign.Size = new System.Drawing.Size(110, 23);
            this.rbtPrimaryForeign.TabIndex = 298;
            this.rbtPrimaryForeign.TabStop = true;
            this.rbtPrimaryForeign.Text = "Primary table";
            this.rbtPrimaryForeign.UseVisualStyleBackColor = false;
            this.rbtPrimaryForeign.CheckedChanged += new System.EventHandler(this.RbtPrimaryForeignCheckedChanged);
            //
            // lblNewName
            //
            this.lblNewName.AutoSize = true;
            this.lblNewName.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel3.SetColumnSpan(this.lblNewName, 2);
            this.lblNewName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNewName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewName.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblNewName.Location = new System.Drawing.Point(13, 78);
            this.lblNewName.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblNewName.Name = "lblNewName";
            this.lblNewName.Size = new System.Drawing.Size(89, 26);
            this.lblNewName.TabIndex = 285;
            this.lblNewName.Text = "New name:";
            this.lblNewName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lbxPrimaryTable
            //
            this.lbxPrimaryTable.AccessibleName = "lbxPrimaryTable";
            this.tableLayoutPanel5.SetColumnSpan(this.lbxPrimaryTable, 3);
            this.lbxPrimaryTable.FormattingEnabled = true;
            this.lbxPrimaryTable.ItemHeight = 19;
            this.lbxPrimaryTable.Location = new System.Drawing.Point(16, 28);
            this.lbxPrimaryTable.Name = "lbxPrimaryTable";
            this.tableLayoutPanel5.SetRowSpan(this.lbxPrimaryTable, 4);
            this.lbxPrimaryTable.Size = new System.Drawing.Size(138, 118);
            this.lbxPrimaryTable.TabIndex = 300;
            //
            // lblPrimaryTable
            //
            this.lblPrimaryTable.AutoSize = true;
            this.lblPrimaryTable.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel5.SetColumnSpan(this.lblPrimaryTable, 3);
            this.lblPrimaryTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPrimaryTable.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblPrimaryTable.Location = new System.Drawing.Point(13, 3);
            this.lblPrimaryTable.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.lblPrimaryTable.Name = "lblPrimaryTable";
            this.lblPrimaryTable.Size = new System.Drawing.Size(145, 19);
            this.lblPrimaryTable.TabIndex = 286;
            this.lblPrimaryTable.Text = "Primary table:";
            this.lblPrimaryTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // lblForeignKey
            //
            this.lblForeignKey.AutoSize = true;
            this.lblForeignKey.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel5.SetColumnSpan(this.lblForeignKey, 2);
            this.lblForeignKey.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblForeignKey.Location = new System.Drawing.Point(16, 164);
            this.lblForeignKey.Margin = new System.Windows.Forms.Padding(3);
            this.lblForeignKey.Name = "lblForeignKey";
            this.lblForeignKey.Size = new System.Drawing.Size(100, 38);
            this.lblForeignKey.TabIndex = 295;
            this.lblForeignKey.Text = "Create foreign key on:";
            this.lblForeignKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // btnCopy
            //
            this.btnCopy.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCopy.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel5.SetColumnSpan(this.btnCopy, 2);
            this.btnCopy.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCopy.Location = new System.Drawing.Point(161, 25);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.ShowImage = true;
            this.btnCopy.Size = new System.Drawing.Size(75, 34);
            this.btnCopy.TabIndex = 291;
            this.btnCopy.Text = "Copy";
            this.btnCopy.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnCopy.TitleImage")));
            this.btnCopy.ToolTip = null;
            this.btnCopy.Click += new System.EventHandler(this.BtnCopyClick);
            //
            // btnMoveDown
            //
            this.btnMoveDown.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMoveDown.BackColor = System.Drawing.Color.White;
            this.btnMoveDown.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnMoveDown.Location = new System.Drawing.Point(405, 93);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.ShowImage = true;
            this.btnMoveDown.Size = new System.Drawing.Size(80, 34);
            this.btnMoveDown.TabIndex = 288;
            this.btnMoveDown.Text = "Down";
            this.btnMoveDown.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnMoveDown.TitleImage")));
            this.btnMoveDown.ToolTip = null;
            this.btnMoveDown.Click += new System.EventHandler(this.BtnMoveDownClick);
            //
            // btnMove
            //
            this.btnMove.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMove.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel5.SetColumnSpan(this.btnMove, 2);
            this.btnMove.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnMove.Location = new System.Drawing.Point(161, 59);
            this.btnMove.Name = "btnMove";
            this.btnMove.ShowImage = true;
            this.btnMove.Size = new System.Drawing.Size(78, 34);
            this.btnMove.TabIndex = 292;
            this.btnMove.Text = "Move";
            this.btnMove.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnMove.TitleImage")));
            this.btnMove.ToolTip = null;
            this.btnMove.Click += new System.EventHandler(this.BtnMoveClick);
            //
            // btnRemove
            //
            this.btnRemove.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemove.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel5.SetColumnSpan(this.btnRemove, 2);
            this.btnRemove.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnRemove.Location = new System.Drawing.Point(161, 93);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.ShowImage = true;
            this.btnRemove.Size = new System.Drawing.Size(95, 34);
            this.btnRemove.TabIndex = 289;
            this.btnRemove.Text = "Remove";
            this.btnRemove.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnRemove.TitleImage")));
            this.btnRemove.ToolTip = null;
            this.btnRemove.Click += new System.EventHandler(this.BtnRemoveClick);
            //
            // lblSecondaryTable
            //
            this.lblSecondaryTable.AutoSize = true;
            this.lblSecondaryTable.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel5.SetColumnSpan(this.lblSecondaryTable, 3);
            this.lblSecondaryTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSecondaryTable.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblSecondaryTable.Location = new System.Drawing.Point(261, 3);
            this.lblSecondaryTable.Margin = new System.Windows.Forms.Padding(3);
            this.lblSecondaryTable.Name = "lblSecondaryTable";
            this.lblSecondaryTable.Size = new System.Drawing.Size(141, 19);
            this.lblSecondaryTable.TabIndex = 294;
            this.lblSecondaryTable.Text = "Secondary table:";
            this.lblSecondaryTable.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // btnResetAll
            //
            this.btnResetAll.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnResetAll.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel5.SetColumnSpan(this.btnResetAll, 2);
            this.btnResetAll.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnResetAll.Location = new System.Drawing.Point(161, 127);
            this.btnResetAll.Name = "btnResetAll";
            this.btnResetAll.ShowImage = true;
            this.btnResetAll.Size = new System.Drawing.Size(97, 34);
            this.btnResetAll.TabIndex = 290;
            this.btnResetAll.Text = "Reset all";
            this.btnResetAll.TitleImage = CommonIcons.Repeat;
            this.btnResetAll.ToolTip = null;
            this.btnResetAll.Click += new System.EventHandler(this.BtnResetAllClick);
            //
            // lbxSecondaryTable
            //
            this.tableLayoutPanel5.SetColumnSpan(this.lbxSecondaryTable, 3);
            this.lbxSecondaryTable.FormattingEnabled = true;
            this.lbxSecondaryTable.ItemHeight = 19;
            this.lbxSecondaryTable.Location = new System.Drawing.Point(261, 28);
            this.lbxSecondaryTable.Name = "lbxSecondaryTable";
            this.tableLayoutPanel5.SetRowSpan(this.lbxSecondaryTable, 4);
            this.lbxSecondaryTable.Size = new System.Drawing.Size(137, 118);
            this.lbxSecondaryTable.TabIndex = 293;
            this.lbxSecondaryTable.SelectedIndexChanged += new System.EventHandler(this.LbxSecondaryTableSelectedIndexChanged);
            //
            // tableLayoutPanel3
            //
            this.tableLayoutPanel3.ColumnCount = 7;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel3.Controls.Add(this.lblNewSchema, 2, 2);
            this.tableLayoutPanel3.Controls.Add(this.cmbJoinType, 4, 4);
            this.tableLayoutPanel3.Controls.Add(this.edtNewName, 4, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblNewName, 2, 3);
            this.tableLayoutPanel3.Controls.Add(this.lblJoinType, 2, 4);
            this.tableLayoutPanel3.Controls.Add(this.cmbSchemas, 4, 2);
            this.tableLayoutPanel3.Controls.Add(this.lblObjectNameValue, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.picbIcon, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(1, 63);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 7;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(518, 135);
            this.tableLayoutPanel3.TabIndex = 237;
            //
            // tableLayoutPanel5
            //
            this.tableLayoutPanel5.ColumnCount = 12;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 3F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.64728F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24.76489F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.77743F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.59698F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.64728F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.64728F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel5.Controls.Add(this.refPreviewSummaryControl, 2, 7);
            this.tableLayoutPanel5.Controls.Add(this.rbtPrimaryForeign, 4, 5);
            this.tableLayoutPanel5.Controls.Add(this.lbxSecondaryTable, 7, 1);
            this.tableLayoutPanel5.Controls.Add(this.lbxPrimaryTable, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.btnMoveUp, 10, 2);
            this.tableLayoutPanel5.Controls.Add(this.lblForeignKey, 2, 5);
            this.tableLayoutPanel5.Controls.Add(this.btnMoveDown, 10, 3);
            this.tableLayoutPanel5.Controls.Add(this.lblPrimaryTable, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.lblSecondaryTable, 7, 0);
            this.tableLayoutPanel5.Controls.Add(this.btnCopy, 5, 1);
            this.tableLayoutPanel5.Controls.Add(this.btnResetAll, 5, 4);
            this.tableLayoutPanel5.Controls.Add(this.btnRemove, 5, 3);
            this.tableLayoutPanel5.Controls.Add(this.btnMove, 5, 2);
            this.tableLayoutPanel5.Controls.Add(this.rbtSecondaryForeign, 7, 5);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(1, 198);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 9;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(518, 460);
            this.tableLayoutPanel5.TabIndex = 238;
            //
            // SplitTableForm
            //
            this.AcceptButton = this.btnSplitNow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(120F, 120F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 700);
            this.Controls.Add(this.tableLayoutPanel5);
            this.Controls.Add(this.tableLayoutPanel3);
            this.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(520, 700);
            this.MinimumSize = new System.Drawing.Size(520, 700);
            this.Name = "SplitTableForm";
            this.ShowHelpButton = true;
            this.ShowInTaskbar = true;
            this.Text = "Split table";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SmartRenameFormFormClosed);
            this.Load += new System.EventHandler(this.SplitTableFormLoad);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel3, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel5, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picbIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errProvider)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.PictureBox picbIcon;
        private System.Windows.Forms.Label lblObjectNameValue;
        private System.Windows.Forms.Button btnSplitNow;
        private System.Windows.Forms.Button btnOpenScript;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ErrorProvider errProvider;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ToolTip toolTip1;
        private SelsaRen.Common.Metro.AxMetroButton btnMoveUp;
        private Janus.Windows.EditControls.UIComboBox cmbSchemas;
        private RefactorPreviewWarningsSequencesDependenciesControl refPreviewSummaryControl;
        private System.Windows.Forms.Label lblNewSchema;
        private Janus.Windows.EditControls.UIComboBox cmbJoinType;
        private System.Windows.Forms.RadioButton rbtSecondaryForeign;
        private System.Windows.Forms.Label lblJoinType;
        private Janus.Windows.GridEX.EditControls.EditBox edtNewName;
        private System.Windows.Forms.RadioButton rbtPrimaryForeign;
        private System.Windows.Forms.Label lblNewName;
        private System.Windows.Forms.ListBox lbxPrimaryTable;
        private System.Windows.Forms.Label lblPrimaryTable;
        private System.Windows.Forms.Label lblForeignKey;
        private SelsaRen.Common.Metro.AxMetroButton btnCopy;
        private SelsaRen.Common.Metro.AxMetroButton btnMoveDown;
        private SelsaRen.Common.Metro.AxMetroButton btnMove;
        private SelsaRen.Common.Metro.AxMetroButton btnRemove;
        private System.Windows.Forms.Label lblSecondaryTable;
        private SelsaRen.Common.Metro.AxMetroButton btnResetAll;
        private System.Windows.Forms.ListBox lbxSecondaryTable;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.Button btnPreview;
    }
}
