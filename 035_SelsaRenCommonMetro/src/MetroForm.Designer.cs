namespace SelsaRen.Common.Metro
{
    partial class MetroForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MetroForm));
            this.tlpTitleBar = new System.Windows.Forms.TableLayoutPanel();
            this.mftbHelp = new System.Windows.Forms.Button();
            this.mftbMinimize = new System.Windows.Forms.Button();
            this.mftbMaximize = new System.Windows.Forms.Button();
            this.mftbClose = new System.Windows.Forms.Button();
            this.mftbTitle = new SelsaRen.Common.Metro.UI.Controls.TitleLabel();
            this.usrBottomBar = new SelsaRen.Common.Metro.AxMetroPanel();
            this.tlpTitleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpTitleBar
            // 
            this.tlpTitleBar.AutoSize = true;
            this.tlpTitleBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpTitleBar.BackColor = System.Drawing.Color.Transparent;
            this.tlpTitleBar.ColumnCount = 5;
            this.tlpTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpTitleBar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpTitleBar.Controls.Add(this.mftbHelp, 1, 0);
            this.tlpTitleBar.Controls.Add(this.mftbMinimize, 2, 0);
            this.tlpTitleBar.Controls.Add(this.mftbMaximize, 3, 0);
            this.tlpTitleBar.Controls.Add(this.mftbClose, 4, 0);
            this.tlpTitleBar.Controls.Add(this.mftbTitle, 0, 0);
            this.tlpTitleBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpTitleBar.Location = new System.Drawing.Point(1, 1);
            this.tlpTitleBar.Margin = new System.Windows.Forms.Padding(0);
            this.tlpTitleBar.Name = "tlpTitleBar";
            this.tlpTitleBar.RowCount = 2;
            this.tlpTitleBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTitleBar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpTitleBar.Size = new System.Drawing.Size(298, 47);
            this.tlpTitleBar.TabIndex = 0;
            this.tlpTitleBar.Tag = "metro";
            // 
            // mftbHelp
            // 
            this.mftbHelp.AutoSize = true;
            this.mftbHelp.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mftbHelp.FlatAppearance.BorderSize = 0;
            this.mftbHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mftbHelp.Image = ((System.Drawing.Image)(resources.GetObject("mftbHelp.Image")));
            this.mftbHelp.Location = new System.Drawing.Point(189, 3);
            this.mftbHelp.Name = "mftbHelp";
            this.mftbHelp.Size = new System.Drawing.Size(22, 22);
            this.mftbHelp.TabIndex = 0;
            this.mftbHelp.TabStop = false;
            this.mftbHelp.UseVisualStyleBackColor = true;
            this.mftbHelp.Click += new System.EventHandler(this.bntHelp_Click);
            // 
            // mftbMinimize
            // 
            this.mftbMinimize.AutoSize = true;
            this.mftbMinimize.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mftbMinimize.FlatAppearance.BorderSize = 0;
            this.mftbMinimize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mftbMinimize.Image = ((System.Drawing.Image)(resources.GetObject("mftbMinimize.Image")));
            this.mftbMinimize.Location = new System.Drawing.Point(217, 3);
            this.mftbMinimize.Name = "mftbMinimize";
            this.mftbMinimize.Size = new System.Drawing.Size(22, 22);
            this.mftbMinimize.TabIndex = 0;
            this.mftbMinimize.TabStop = false;
            this.mftbMinimize.UseVisualStyleBackColor = true;
            this.mftbMinimize.Click += new System.EventHandler(this.btnMinimize_Click);
            // 
            // mftbMaximize
            // 
            this.mftbMaximize.AutoSize = true;
            this.mftbMaximize.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mftbMaximize.FlatAppearance.BorderSize = 0;
            this.mftbMaximize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mftbMaximize.Image = ((System.Drawing.Image)(resources.GetObject("mftbMaximize.Image")));
            this.mftbMaximize.Location = new System.Drawing.Point(245, 3);
            this.mftbMaximize.Name = "mftbMaximize";
            this.mftbMaximize.Size = new System.Drawing.Size(22, 22);
            this.mftbMaximize.TabIndex = 0;
            this.mftbMaximize.TabStop = false;
            this.mftbMaximize.UseVisualStyleBackColor = true;
            this.mftbMaximize.Click += new System.EventHandler(this.btnMaximize_Click);
            // 
            // mftbClose
            // 
            this.mftbClose.AutoSize = true;
            this.mftbClose.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mftbClose.FlatAppearance.BorderSize = 0;
            this.mftbClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mftbClose.Image = ((System.Drawing.Image)(resources.GetObject("mftbClose.Image")));
            this.mftbClose.Location = new System.Drawing.Point(273, 3);
            this.mftbClose.Name = "mftbClose";
            this.mftbClose.Size = new System.Drawing.Size(22, 22);
            this.mftbClose.TabIndex = 0;
            this.mftbClose.TabStop = false;
            this.mftbClose.UseVisualStyleBackColor = true;
            this.mftbClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // mftbTitle
            // 
            this.mftbTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.mftbTitle.AutoSize = true;
            this.mftbTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mftbTitle.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mftbTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.mftbTitle.Location = new System.Drawing.Point(7, 7);
            this.mftbTitle.Margin = new System.Windows.Forms.Padding(7, 7, 10, 10);
            this.mftbTitle.Name = "mftbTitle";
            this.mftbTitle.Size = new System.Drawing.Size(169, 30);
            this.mftbTitle.TabIndex = 1;
            this.mftbTitle.Text = "Title";
            this.mftbTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mftbTitle.CustomDoubleClick += new SelsaRen.Common.Metro.UI.Controls.TitleLabel.CustomDoubleClickHandler(this.lblTitle_DoubleClick);
            this.mftbTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblTitle_MouseDown);
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.usrBottomBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.usrBottomBar.Location = new System.Drawing.Point(1, 258);
            this.usrBottomBar.Margin = new System.Windows.Forms.Padding(0);
            this.usrBottomBar.Name = "usrBottomBar";
            this.usrBottomBar.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this.usrBottomBar.Size = new System.Drawing.Size(298, 41);
            this.usrBottomBar.TabIndex = 2;
            // 
            // MetroForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(300, 300);
            this.ControlBox = false;
            this.Controls.Add(this.usrBottomBar);
            this.Controls.Add(this.tlpTitleBar);
            this.DoubleBuffered = true;
            this.Name = "MetroForm";
            this.Text = "Title";
            this.TextChanged += new System.EventHandler(this.MetroFormSizable_TextChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MetroForm_Paint);
            this.Resize += new System.EventHandler(this.MetroFormSizable_Resize);
            this.tlpTitleBar.ResumeLayout(false);
            this.tlpTitleBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tlpTitleBar;
        private System.Windows.Forms.Button mftbHelp;
        private System.Windows.Forms.Button mftbMinimize;
        private System.Windows.Forms.Button mftbMaximize;
        private System.Windows.Forms.Button mftbClose;
        private Metro.UI.Controls.TitleLabel mftbTitle;
        public AxMetroPanel usrBottomBar;
    }
}
