namespace SelsaRen.Refactor.Forms.Refactor
{
    internal partial class RemoveParametersForm
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label lblObjectNameValue;
        private System.Windows.Forms.Label lblParameters;
        private System.Windows.Forms.Button btnOpenScript;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.BindingSource bsParameterList;
        private Janus.Windows.GridEX.GridEX gexParameters;
        private System.Windows.Forms.Button btnChangeNow;
        private System.Windows.Forms.PictureBox pbIcon;
        private SelsaRen.Common.Metro.AxMetroButton btnMoveDown;
        private SelsaRen.Common.Metro.AxMetroButton btnMoveUp;
        private System.Windows.Forms.BindingSource bsDataTypes;
        private SelsaRen.Refactor.Controls.Refactor.RefactorPreviewWarningsSequencesDependenciesControl refPreviewWarnings;
        private System.Windows.Forms.ErrorProvider errPro;
        private System.Windows.Forms.TableLayoutPanel tblPnlButtons;
        private System.Windows.Forms.ToolTip toolTip1;
        private SelsaRen.Common.Metro.AxMetroButton btnRemove;
        private System.Windows.Forms.Button btnPreview;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private SelsaRen.Common.Metro.AxMetroButton btnAdd;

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
            Janus.Windows.GridEX.GridEXLayout gexParameters_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof (RemoveParametersForm));
            this.lblObjectNameValue = new System.Windows.Forms.Label();
            this.lblParameters = new System.Windows.Forms.Label();
            this.bsParameterList = new System.Windows.Forms.BindingSource(this.components);
            this.btnOpenScript = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gexParameters = new Janus.Windows.GridEX.GridEX();
            this.btnChangeNow = new System.Windows.Forms.Button();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            this.btnMoveUp = new Common.Metro.AxMetroButton();
            this.btnMoveDown = new Common.Metro.AxMetroButton();
            this.bsDataTypes = new System.Windows.Forms.BindingSource(this.components);
            this.errPro = new System.Windows.Forms.ErrorProvider(this.components);
            this.tblPnlButtons = new System.Windows.Forms.TableLayoutPanel();
            this.btnPreview = new System.Windows.Forms.Button();
            this.btnRemove = new Common.Metro.AxMetroButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.refPreviewWarnings =
                new SelsaRen.Refactor.Controls.Refactor.RefactorPreviewWarningsSequencesDependenciesControl();
            this.btnAdd = new Common.Metro.AxMetroButton();
            this.usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) (this.bsParameterList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.gexParameters)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.pbIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.bsDataTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.errPro)).BeginInit();
            this.tblPnlButtons.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tblPnlButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 538);
            this.usrBottomBar.Size = new System.Drawing.Size(518, 41);
            // 
            // lblObjectNameValue
            // 
            this.lblObjectNameValue.AutoSize = true;
            this.lblObjectNameValue.BackColor = System.Drawing.Color.Transparent;
            this.lblObjectNameValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblObjectNameValue.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold,
                                                                   System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lblObjectNameValue.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                              ((int) (((byte) (68)))),
                                                                              ((int) (((byte) (68)))));
            this.lblObjectNameValue.Location = new System.Drawing.Point(56, 0);
            this.lblObjectNameValue.Name = "lblObjectNameValue";
            this.lblObjectNameValue.Size = new System.Drawing.Size(365, 44);
            this.lblObjectNameValue.TabIndex = 1;
            this.lblObjectNameValue.Text = "ObjectNameValue";
            this.lblObjectNameValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblParameters
            // 
            this.lblParameters.AutoSize = true;
            this.lblParameters.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel2.SetColumnSpan(this.lblParameters, 2);
            this.lblParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblParameters.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular,
                                                              System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.lblParameters.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                         ((int) (((byte) (68)))),
                                                                         ((int) (((byte) (68)))));
            this.lblParameters.Location = new System.Drawing.Point(13, 49);
            this.lblParameters.Name = "lblParameters";
            this.lblParameters.Size = new System.Drawing.Size(408, 13);
            this.lblParameters.TabIndex = 2;
            this.lblParameters.Text = "Parameters:";
            this.lblParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOpenScript
            // 
            this.btnOpenScript.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnOpenScript.BackColor = System.Drawing.Color.White;
            this.btnOpenScript.Enabled = false;
            this.btnOpenScript.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (171)))),
                                                                                           ((int) (((byte) (171)))),
                                                                                           ((int) (((byte) (171)))));
            this.btnOpenScript.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (187)))),
                                                                                                 ((int) (((byte) (187)))),
                                                                                                 ((int) (((byte) (187)))));
            this.btnOpenScript.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                                 ((int) (((byte) (223)))),
                                                                                                 ((int) (((byte) (223)))));
            this.btnOpenScript.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenScript.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular,
                                                              System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnOpenScript.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))),
                                                                         ((int) (((byte) (38)))));
            this.btnOpenScript.Location = new System.Drawing.Point(84, 3);
            this.btnOpenScript.Name = "btnOpenScript";
            this.btnOpenScript.Size = new System.Drawing.Size(75, 25);
            this.btnOpenScript.TabIndex = 5;
            this.btnOpenScript.Text = "Open";
            this.btnOpenScript.UseVisualStyleBackColor = false;
            this.btnOpenScript.Visible = false;
            this.btnOpenScript.Click += new System.EventHandler(this.BtnOpenScriptClick);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (171)))),
                                                                                       ((int) (((byte) (171)))),
                                                                                       ((int) (((byte) (171)))));
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (187)))),
                                                                                             ((int) (((byte) (187)))),
                                                                                             ((int) (((byte) (187)))));
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                             ((int) (((byte) (223)))),
                                                                                             ((int) (((byte) (223)))));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular,
                                                          System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))),
                                                                     ((int) (((byte) (38)))));
            this.btnCancel.Location = new System.Drawing.Point(420, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // gexParameters
            // 
            this.gexParameters.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.AutomaticSort = false;
            this.gexParameters.BackColor = System.Drawing.Color.White;
            this.gexParameters.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.gexParameters.CardBorders = false;
            this.gexParameters.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))),
                                                                                                ((int) (((byte) (38)))),
                                                                                                ((int) (((byte) (38)))));
            this.gexParameters.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (234)))),
                                                                                                     ((int) (((byte) (234)))),
                                                                                                     ((int) (((byte) (234)))));
            this.gexParameters.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                                                     ((int) (((byte) (68)))),
                                                                                                     ((int) (((byte) (68)))));
            this.gexParameters.ColumnAutoResize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.gexParameters, 2);
            this.gexParameters.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Office2007;
            this.gexParameters.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.gexParameters.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                                              ((int) (((byte) (68)))),
                                                                                              ((int) (((byte) (68)))));
            this.gexParameters.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                           ((int) (((byte) (223)))),
                                                                                           ((int) (((byte) (223)))));
            this.gexParameters.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.gexParameters.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                           ((int) (((byte) (223)))),
                                                                                           ((int) (((byte) (223)))));
            this.gexParameters.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.gexParameters.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))),
                                                                                            ((int) (((byte) (38)))),
                                                                                            ((int) (((byte) (38)))));
            this.gexParameters.DataSource = this.bsParameterList;
            gexParameters_DesignTimeLayout.LayoutString = resources.GetString("gexParameters_DesignTimeLayout.LayoutString");
            this.gexParameters.DesignTimeLayout = gexParameters_DesignTimeLayout;
            this.gexParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gexParameters.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                                              ((int) (((byte) (68)))),
                                                                                              ((int) (((byte) (68)))));
            this.gexParameters.FlatBorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (171)))), ((int) (((byte) (171)))),
                                                                               ((int) (((byte) (171)))));
            this.gexParameters.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.Always;
            this.gexParameters.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                              ((int) (((byte) (223)))),
                                                                                              ((int) (((byte) (223)))));
            this.gexParameters.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))),
                                                                                              ((int) (((byte) (38)))),
                                                                                              ((int) (((byte) (38)))));
            this.gexParameters.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.gexParameters.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular,
                                                              System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.gexParameters.GridLineColor = System.Drawing.Color.FromArgb(((int) (((byte) (234)))), ((int) (((byte) (234)))),
                                                                             ((int) (((byte) (234)))));
            this.gexParameters.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            this.gexParameters.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
            this.gexParameters.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                                               ((int) (((byte) (68)))),
                                                                                               ((int) (((byte) (68)))));
            this.gexParameters.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                                                   ((int) (((byte) (68)))),
                                                                                                   ((int) (((byte) (68)))));
            this.gexParameters.GroupByBoxVisible = false;
            this.gexParameters.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.Office11;
            this.gexParameters.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.gexParameters.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (234)))),
                                                                                           ((int) (((byte) (234)))),
                                                                                           ((int) (((byte) (234)))));
            this.gexParameters.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                                           ((int) (((byte) (68)))),
                                                                                           ((int) (((byte) (68)))));
            this.gexParameters.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
            this.gexParameters.LinkFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (43)))), ((int) (((byte) (87)))),
                                                                                         ((int) (((byte) (154)))));
            this.gexParameters.Location = new System.Drawing.Point(13, 65);
            this.gexParameters.Name = "gexParameters";
            this.gexParameters.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))),
                                                                                           ((int) (((byte) (68)))),
                                                                                           ((int) (((byte) (68)))));
            this.gexParameters.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))),
                                                                                               ((int) (((byte) (38)))));
            this.gexParameters.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (200)))),
                                                                                               ((int) (((byte) (200)))),
                                                                                               ((int) (((byte) (200)))));
            this.gexParameters.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.SingleCheck;
            this.gexParameters.RowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))),
                                                                                         ((int) (((byte) (38)))));
            this.gexParameters.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))),
                                                                                              ((int) (((byte) (38)))));
            this.tableLayoutPanel2.SetRowSpan(this.gexParameters, 4);
            this.gexParameters.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (184)))), ((int) (((byte) (59)))),
                                                                                                  ((int) (((byte) (29)))));
            this.gexParameters.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))), ((int) (((byte) (223)))),
                                                                                             ((int) (((byte) (223)))));
            this.gexParameters.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))),
                                                                                             ((int) (((byte) (38)))));
            this.gexParameters.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                                     ((int) (((byte) (223)))),
                                                                                                     ((int) (((byte) (223)))));
            this.gexParameters.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))),
                                                                                                     ((int) (((byte) (38)))),
                                                                                                     ((int) (((byte) (38)))));
            this.gexParameters.Size = new System.Drawing.Size(408, 126);
            this.gexParameters.TabIndex = 0;
            this.gexParameters.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.gexParameters.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.gexParameters.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.gexParameters.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (68)))), ((int) (((byte) (68)))),
                                                                                             ((int) (((byte) (68)))));
            this.gexParameters.TreeLines = false;
            this.gexParameters.FormattingRow += new Janus.Windows.GridEX.RowLoadEventHandler(this.GexParametersFormattingRow);
            this.gexParameters.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GexParametersColumnButtonClick);
            this.gexParameters.ColumnHeaderClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.GexParametersColumnHeaderClick);
            this.gexParameters.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GexParametersKeyDown);
            // 
            // btnChangeNow
            // 
            this.btnChangeNow.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnChangeNow.BackColor = System.Drawing.Color.White;
            this.btnChangeNow.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (171)))),
                                                                                          ((int) (((byte) (171)))),
                                                                                          ((int) (((byte) (171)))));
            this.btnChangeNow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (187)))),
                                                                                                ((int) (((byte) (187)))),
                                                                                                ((int) (((byte) (187)))));
            this.btnChangeNow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                                ((int) (((byte) (223)))),
                                                                                                ((int) (((byte) (223)))));
            this.btnChangeNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChangeNow.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular,
                                                             System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnChangeNow.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))), ((int) (((byte) (38)))));
            this.btnChangeNow.Location = new System.Drawing.Point(321, 3);
            this.btnChangeNow.Name = "btnChangeNow";
            this.btnChangeNow.Size = new System.Drawing.Size(93, 25);
            this.btnChangeNow.TabIndex = 6;
            this.btnChangeNow.Text = "Create script...";
            this.btnChangeNow.UseVisualStyleBackColor = false;
            this.btnChangeNow.Click += new System.EventHandler(this.BtnOpenScriptClick);
            // 
            // pbIcon
            // 
            this.pbIcon.Location = new System.Drawing.Point(13, 3);
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.Size = new System.Drawing.Size(37, 38);
            this.pbIcon.TabIndex = 4;
            this.pbIcon.TabStop = false;
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMoveUp.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveUp.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMoveUp.Location = new System.Drawing.Point(424, 128);
            this.btnMoveUp.MaximumSize = new System.Drawing.Size(100, 0);
            this.btnMoveUp.MinimumSize = new System.Drawing.Size(0, 33);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnMoveUp.ShowImage = true;
            this.btnMoveUp.Size = new System.Drawing.Size(56, 33);
            this.btnMoveUp.TabIndex = 22;
            this.btnMoveUp.Tag = "%UP%";
            this.btnMoveUp.Text = "Up";
            this.btnMoveUp.TitleImage = (System.Drawing.Image) resources.GetObject("btnMoveUp.TitleImage");
            this.btnMoveUp.ToolTip = null;
            this.btnMoveUp.Click += new System.EventHandler(this.BtnMoveUpClick);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMoveDown.BackColor = System.Drawing.Color.Transparent;
            this.btnMoveDown.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnMoveDown.Location = new System.Drawing.Point(424, 161);
            this.btnMoveDown.MaximumSize = new System.Drawing.Size(100, 0);
            this.btnMoveDown.MinimumSize = new System.Drawing.Size(0, 33);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnMoveDown.ShowImage = true;
            this.btnMoveDown.Size = new System.Drawing.Size(72, 33);
            this.btnMoveDown.TabIndex = 23;
            this.btnMoveDown.Tag = "%DOWN%";
            this.btnMoveDown.Text = "Down";
            this.btnMoveDown.TitleImage = (System.Drawing.Image) resources.GetObject("btnMoveDown.TitleImage");
            this.btnMoveDown.ToolTip = null;
            this.btnMoveDown.Click += new System.EventHandler(this.BtnMoveDownClick);
            // 
            // errPro
            // 
            this.errPro.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            this.errPro.ContainerControl = this;
            this.errPro.Icon = ((System.Drawing.Icon) (resources.GetObject("errPro.Icon")));
            // 
            // tblPnlButtons
            // 
            this.tblPnlButtons.AutoSize = true;
            this.tblPnlButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblPnlButtons.ColumnCount = 5;
            this.tblPnlButtons.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tblPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPnlButtons.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tblPnlButtons.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tblPnlButtons.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tblPnlButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPnlButtons.Controls.Add(this.btnPreview, 0, 0);
            this.tblPnlButtons.Controls.Add(this.btnChangeNow, 3, 0);
            this.tblPnlButtons.Controls.Add(this.btnCancel, 4, 0);
            this.tblPnlButtons.Controls.Add(this.btnOpenScript, 1, 0);
            this.tblPnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPnlButtons.Location = new System.Drawing.Point(10, 5);
            this.tblPnlButtons.Name = "tblPnlButtons";
            this.tblPnlButtons.RowCount = 1;
            this.tblPnlButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPnlButtons.Size = new System.Drawing.Size(498, 31);
            this.tblPnlButtons.TabIndex = 0;
            // 
            // btnPreview
            // 
            this.btnPreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnPreview.BackColor = System.Drawing.Color.White;
            this.btnPreview.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int) (((byte) (171)))),
                                                                                        ((int) (((byte) (171)))),
                                                                                        ((int) (((byte) (171)))));
            this.btnPreview.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (187)))),
                                                                                              ((int) (((byte) (187)))),
                                                                                              ((int) (((byte) (187)))));
            this.btnPreview.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int) (((byte) (223)))),
                                                                                              ((int) (((byte) (223)))),
                                                                                              ((int) (((byte) (223)))));
            this.btnPreview.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPreview.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular,
                                                           System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this.btnPreview.ForeColor = System.Drawing.Color.FromArgb(((int) (((byte) (38)))), ((int) (((byte) (38)))), ((int) (((byte) (38)))));
            this.btnPreview.Location = new System.Drawing.Point(3, 3);
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Size = new System.Drawing.Size(75, 25);
            this.btnPreview.TabIndex = 8;
            this.btnPreview.Text = "Preview";
            this.btnPreview.UseVisualStyleBackColor = false;
            this.btnPreview.Click += new System.EventHandler(this.BrnPreviewClick);
            // 
            // btnRemove
            // 
            this.btnRemove.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemove.BackColor = System.Drawing.Color.Transparent;
            this.btnRemove.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnRemove.Location = new System.Drawing.Point(424, 95);
            this.btnRemove.MaximumSize = new System.Drawing.Size(100, 0);
            this.btnRemove.MinimumSize = new System.Drawing.Size(0, 33);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnRemove.ShowImage = true;
            this.btnRemove.Size = new System.Drawing.Size(84, 33);
            this.btnRemove.TabIndex = 25;
            this.btnRemove.Tag = "%REMOVE%";
            this.btnRemove.Text = "Remove";
            this.btnRemove.TitleImage = global::SelsaRen.Refactor.Properties.Resources.Remove_16;
            this.btnRemove.ToolTip = null;
            this.btnRemove.Click += new System.EventHandler(this.BtnRemoveClick);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 5;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(
                new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Controls.Add(this.lblObjectNameValue, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.pbIcon, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.refPreviewWarnings, 1, 8);
            this.tableLayoutPanel2.Controls.Add(this.gexParameters, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.btnAdd, 3, 3);
            this.tableLayoutPanel2.Controls.Add(this.btnRemove, 3, 4);
            this.tableLayoutPanel2.Controls.Add(this.lblParameters, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.btnMoveUp, 3, 5);
            this.tableLayoutPanel2.Controls.Add(this.btnMoveDown, 3, 6);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(1, 48);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 10;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(518, 490);
            this.tableLayoutPanel2.TabIndex = 205;
            // 
            // refPreviewWarnings
            // 
            this.refPreviewWarnings.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel2.SetColumnSpan(this.refPreviewWarnings, 3);
            this.refPreviewWarnings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refPreviewWarnings.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                                                                   ((byte) (0)));
            this.refPreviewWarnings.IncludeSummary = true;
            this.refPreviewWarnings.Location = new System.Drawing.Point(13, 202);
            this.refPreviewWarnings.Name = "refPreviewWarnings";
            this.refPreviewWarnings.ShowCheckBoxIncludeSummary = true;
            this.refPreviewWarnings.ShowTabs = true;
            this.refPreviewWarnings.Size = new System.Drawing.Size(492, 275);
            this.refPreviewWarnings.TabDependenciesVisible = true;
            this.refPreviewWarnings.TabIndex = 24;
            this.refPreviewWarnings.TabScriptVisible = true;
            this.refPreviewWarnings.TabSelectedIndex = 0;
            this.refPreviewWarnings.TabSequenceVisible = true;
            this.refPreviewWarnings.TabSignatureVisible = true;
            this.refPreviewWarnings.TabWarningVisible = true;
            // 
            // btnAdd
            // 
            this.btnAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnAdd.Location = new System.Drawing.Point(424, 62);
            this.btnAdd.MaximumSize = new System.Drawing.Size(100, 0);
            this.btnAdd.MinimumSize = new System.Drawing.Size(0, 33);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnAdd.ShowImage = true;
            this.btnAdd.Size = new System.Drawing.Size(63, 33);
            this.btnAdd.TabIndex = 20;
            this.btnAdd.Tag = "%ADD%";
            this.btnAdd.Text = "Add";
            this.btnAdd.TitleImage = global::SelsaRen.Refactor.Properties.Resources.Add_16;
            this.btnAdd.ToolTip = null;
            this.btnAdd.Click += new System.EventHandler(this.BtnAddClick);
            // 
            // RemoveParametersForm
            // 
            this.AcceptButton = this.btnChangeNow;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(520, 580);
            this.Controls.Add(this.tableLayoutPanel2);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(520, 580);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(520, 580);
            this.Name = "RemoveParametersForm";
            this.ShowHelpButton = true;
            this.ShowInTaskbar = true;
            this.Text = "Change Parameter";
            this.Load += new System.EventHandler(this.RemoveParametersFormLoad);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.RemoveParametersFormFormClosed);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize) (this.bsParameterList)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.gexParameters)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.pbIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.bsDataTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.errPro)).EndInit();
            this.tblPnlButtons.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
