namespace SelsaRen.Common.UI.Forms
{
    partial class SqlServerManagementForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SqlServerManagementForm));
            this.btnRefresh = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tabServers = new Janus.Windows.UI.Tab.UITab();
            this.tpLocal = new Janus.Windows.UI.Tab.UITabPage();
            this.lvLocalServers = new System.Windows.Forms.ListView();
            this.ilServer = new System.Windows.Forms.ImageList(this.components);
            this.tpNetwork = new Janus.Windows.UI.Tab.UITabPage();
            this.tlpNetwork = new System.Windows.Forms.TableLayoutPanel();
            this.lvNetworkServers = new System.Windows.Forms.ListView();
            this.tlpButtons = new System.Windows.Forms.TableLayoutPanel();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.btnLocalServers = new System.Windows.Forms.Button();
            this.btnNetworkServers = new System.Windows.Forms.Button();
            this.pnlBorder = new System.Windows.Forms.Panel();
            this.usrBottomBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabServers)).BeginInit();
            this.tabServers.SuspendLayout();
            this.tpLocal.SuspendLayout();
            this.tpNetwork.SuspendLayout();
            this.tlpNetwork.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.tlpMain.SuspendLayout();
            this.pnlBorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSize = true;
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new System.Drawing.Point(1, 376);
            this.usrBottomBar.Size = new System.Drawing.Size(336, 41);
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.btnRefresh.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnRefresh.Location = new System.Drawing.Point(201, 208);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(102, 36);
            this.btnRefresh.TabIndex = 2;
            this.btnRefresh.Text = "&Refresh";
            this.btnRefresh.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.TitleImage")));
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnCancel.Location = new System.Drawing.Point(238, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.White;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOK.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnOK.Location = new System.Drawing.Point(157, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // tabServers
            // 
            this.tabServers.BackColor = System.Drawing.Color.White;
            this.tabServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabServers.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.tabServers.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.tabServers.Location = new System.Drawing.Point(1, 1);
            this.tabServers.Margin = new System.Windows.Forms.Padding(0);
            this.tabServers.Name = "tabServers";
            this.tabServers.PageBorder = Janus.Windows.UI.Tab.PageBorder.None;
            this.tabServers.PanelFormatStyle.BackColor = System.Drawing.Color.White;
            this.tabServers.ShowFocusRectangle = false;
            this.tabServers.Size = new System.Drawing.Size(308, 271);
            this.tabServers.TabIndex = 1;
            this.tabServers.TabPages.AddRange(new Janus.Windows.UI.Tab.UITabPage[] {
            this.tpLocal,
            this.tpNetwork});
            this.tabServers.TabsStateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.tabServers.TabsStateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.tabServers.TabsStateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.tabServers.TabsStateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.tabServers.TabStripFormatStyle.BackColor = System.Drawing.Color.White;
            this.tabServers.TabStripFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.tabServers.UseThemes = false;
            this.tabServers.VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.Standard;
            this.tabServers.SelectedTabChanged += new Janus.Windows.UI.Tab.TabEventHandler(this.tabServers_SelectedTabChanged);
            // 
            // tpLocal
            // 
            this.tpLocal.Controls.Add(this.lvLocalServers);
            this.tpLocal.Key = "Local";
            this.tpLocal.Location = new System.Drawing.Point(0, 20);
            this.tpLocal.Name = "tpLocal";
            this.tpLocal.Padding = new System.Windows.Forms.Padding(1);
            this.tpLocal.PanelFormatStyle.BackColor = System.Drawing.Color.White;
            this.tpLocal.PanelFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.tpLocal.Size = new System.Drawing.Size(308, 251);
            this.tpLocal.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.tpLocal.StateStyles.FormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.tpLocal.TabStop = true;
            this.tpLocal.Text = "Local servers";
            // 
            // lvLocalServers
            // 
            this.lvLocalServers.BackColor = System.Drawing.Color.White;
            this.lvLocalServers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvLocalServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvLocalServers.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.lvLocalServers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvLocalServers.HideSelection = false;
            this.lvLocalServers.Location = new System.Drawing.Point(1, 1);
            this.lvLocalServers.MultiSelect = false;
            this.lvLocalServers.Name = "lvLocalServers";
            this.lvLocalServers.ShowItemToolTips = true;
            this.lvLocalServers.Size = new System.Drawing.Size(306, 249);
            this.lvLocalServers.SmallImageList = this.ilServer;
            this.lvLocalServers.TabIndex = 0;
            this.lvLocalServers.UseCompatibleStateImageBehavior = false;
            this.lvLocalServers.View = System.Windows.Forms.View.List;
            // 
            // ilServer
            // 
            this.ilServer.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.ilServer.TransparentColor = System.Drawing.Color.Transparent;
            this.ilServer.Images.SetKeyName(0, "Server.png");
            // 
            // tpNetwork
            // 
            this.tpNetwork.Controls.Add(this.tlpNetwork);
            this.tpNetwork.Key = "Network";
            this.tpNetwork.Location = new System.Drawing.Point(0, 20);
            this.tpNetwork.Name = "tpNetwork";
            this.tpNetwork.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.tpNetwork.PanelFormatStyle.BackColor = System.Drawing.Color.White;
            this.tpNetwork.Size = new System.Drawing.Size(308, 247);
            this.tpNetwork.TabStop = true;
            this.tpNetwork.Text = "Network servers";
            // 
            // tlpNetwork
            // 
            this.tlpNetwork.BackColor = System.Drawing.Color.White;
            this.tlpNetwork.ColumnCount = 1;
            this.tlpNetwork.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetwork.Controls.Add(this.btnRefresh, 0, 1);
            this.tlpNetwork.Controls.Add(this.lvNetworkServers, 0, 0);
            this.tlpNetwork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpNetwork.Location = new System.Drawing.Point(1, 0);
            this.tlpNetwork.Name = "tlpNetwork";
            this.tlpNetwork.RowCount = 2;
            this.tlpNetwork.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpNetwork.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpNetwork.Size = new System.Drawing.Size(306, 247);
            this.tlpNetwork.TabIndex = 4;
            // 
            // lvNetworkServers
            // 
            this.lvNetworkServers.BackColor = System.Drawing.Color.White;
            this.lvNetworkServers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvNetworkServers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvNetworkServers.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.lvNetworkServers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvNetworkServers.HideSelection = false;
            this.lvNetworkServers.Location = new System.Drawing.Point(0, 0);
            this.lvNetworkServers.Margin = new System.Windows.Forms.Padding(0);
            this.lvNetworkServers.MultiSelect = false;
            this.lvNetworkServers.Name = "lvNetworkServers";
            this.lvNetworkServers.ShowItemToolTips = true;
            this.lvNetworkServers.Size = new System.Drawing.Size(306, 200);
            this.lvNetworkServers.SmallImageList = this.ilServer;
            this.lvNetworkServers.TabIndex = 1;
            this.lvNetworkServers.UseCompatibleStateImageBehavior = false;
            this.lvNetworkServers.View = System.Windows.Forms.View.List;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 3;
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnCancel, 2, 0);
            this.tlpButtons.Controls.Add(this.btnOK, 1, 0);
            this.tlpButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpButtons.Location = new System.Drawing.Point(10, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpButtons.Size = new System.Drawing.Size(316, 31);
            this.tlpButtons.TabIndex = 0;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 2;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpMain.Controls.Add(this.btnLocalServers, 0, 0);
            this.tlpMain.Controls.Add(this.btnNetworkServers, 1, 0);
            this.tlpMain.Controls.Add(this.pnlBorder, 0, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(1, 48);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.Padding = new System.Windows.Forms.Padding(10);
            this.tlpMain.RowCount = 2;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Size = new System.Drawing.Size(336, 328);
            this.tlpMain.TabIndex = 3;
            // 
            // btnLocalServers
            // 
            this.btnLocalServers.BackColor = System.Drawing.Color.White;
            this.btnLocalServers.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnLocalServers.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnLocalServers.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnLocalServers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLocalServers.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnLocalServers.Location = new System.Drawing.Point(13, 13);
            this.btnLocalServers.Name = "btnLocalServers";
            this.btnLocalServers.Size = new System.Drawing.Size(75, 23);
            this.btnLocalServers.TabIndex = 2;
            this.btnLocalServers.Text = "Local";
            this.btnLocalServers.UseVisualStyleBackColor = false;
            this.btnLocalServers.Click += new System.EventHandler(this.btnLocalServers_Click);
            // 
            // btnNetworkServers
            // 
            this.btnNetworkServers.BackColor = System.Drawing.Color.White;
            this.btnNetworkServers.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnNetworkServers.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnNetworkServers.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnNetworkServers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNetworkServers.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnNetworkServers.Location = new System.Drawing.Point(94, 13);
            this.btnNetworkServers.Name = "btnNetworkServers";
            this.btnNetworkServers.Size = new System.Drawing.Size(75, 23);
            this.btnNetworkServers.TabIndex = 3;
            this.btnNetworkServers.Text = "Network";
            this.btnNetworkServers.UseVisualStyleBackColor = false;
            this.btnNetworkServers.Click += new System.EventHandler(this.btnNetworkServers_Click);
            // 
            // pnlBorder
            // 
            this.tlpMain.SetColumnSpan(this.pnlBorder, 2);
            this.pnlBorder.Controls.Add(this.tabServers);
            this.pnlBorder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBorder.Location = new System.Drawing.Point(13, 42);
            this.pnlBorder.Name = "pnlBorder";
            this.pnlBorder.Padding = new System.Windows.Forms.Padding(1);
            this.pnlBorder.Size = new System.Drawing.Size(310, 273);
            this.pnlBorder.TabIndex = 4;
            this.pnlBorder.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBorder_Paint);
            // 
            // SqlServerManagementForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(338, 418);
            this.Controls.Add(this.tlpMain);
            this.Name = "SqlServerManagementForm";
            this.Text = "Servers";
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.tlpMain, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabServers)).EndInit();
            this.tabServers.ResumeLayout(false);
            this.tpLocal.ResumeLayout(false);
            this.tpNetwork.ResumeLayout(false);
            this.tlpNetwork.ResumeLayout(false);
            this.tlpNetwork.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.tlpMain.ResumeLayout(false);
            this.pnlBorder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private SelsaRen.Common.Metro.AxMetroButton btnRefresh;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private Janus.Windows.UI.Tab.UITab tabServers;
        private Janus.Windows.UI.Tab.UITabPage tpLocal;
        private System.Windows.Forms.ListView lvLocalServers;
        private Janus.Windows.UI.Tab.UITabPage tpNetwork;
        private System.Windows.Forms.ListView lvNetworkServers;
        private System.Windows.Forms.TableLayoutPanel tlpButtons;
        private System.Windows.Forms.TableLayoutPanel tlpMain;
        private System.Windows.Forms.ImageList ilServer;
        private System.Windows.Forms.TableLayoutPanel tlpNetwork;
        private System.Windows.Forms.Button btnLocalServers;
        private System.Windows.Forms.Button btnNetworkServers;
        private System.Windows.Forms.Panel pnlBorder;
    }
}
