/*
 * Shows a dialog that hosts a SQL Server connection options control and passes its encryption flag
 * and two timeouts straight through as properties. Any attempt to close the dialog is cancelled
 * while the control reports invalid values. A static help link set before construction becomes the
 * form's help topic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Common.UI.Forms
{
    internal class SqlConnectionOptionsForm : Metro.MetroForm
    {
        private IContainer components;
        private SelsaRen.Common.UI.Controls.SqlServerConnectionOptions sqlServerConnectionOptions;
        private Button btnReset;
        private Button btnOK;
        private Button btnClose;
        private TableLayoutPanel tlpButtons;

        public static string HelpLink
        {
            get { return SqlConnectionOptionsForm.helpLink; }
            set { SqlConnectionOptionsForm.helpLink = value; }
        }
        /// <summary>
        /// This is shared by every instance and read only in the constructor, so a change affects
        /// only forms created afterwards; the empty default leaves the help topic unset.
        /// </summary>
        private static string helpLink = string.Empty;

        public SqlConnectionOptionsForm()
		{
			InitializeComponent();
            if (!string.IsNullOrEmpty(HelpLink))
            {
                this.HelpTopicLink = HelpLink;
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            sqlServerConnectionOptions.Reset();
        }

        public bool EncryptConnection
        {
            get { return sqlServerConnectionOptions.EncryptConnection; }
            set { sqlServerConnectionOptions.EncryptConnection = value; }
        }

        public int ConnectionTimeout
        {
            get { return sqlServerConnectionOptions.ConnectionTimeout; }
            set { sqlServerConnectionOptions.ConnectionTimeout = value; }
        }

        public int ExecutionTimeout
        {
            get { return sqlServerConnectionOptions.ExecutionTimeout; }
            set { sqlServerConnectionOptions.ExecutionTimeout = value; }
        }

        /// <summary>
        /// Cancel and Escape close the form too, so invalid values block those routes as well as
        /// OK.
        /// </summary>
        private void SqlConnectionOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!sqlServerConnectionOptions.ValidateValues())
            {
                e.Cancel = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The first button column takes the spare width, so Defaults sits left while OK and Cancel
        /// stay right.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnReset = new Button();
            this.btnOK = new Button();
            this.btnClose = new Button();
            this.tlpButtons = new TableLayoutPanel();
            this.sqlServerConnectionOptions = new SelsaRen.Common.UI.Controls.SqlServerConnectionOptions();
            this.usrBottomBar.SuspendLayout();
            this.tlpButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // usrBottomBar
            // 
            this.usrBottomBar.Controls.Add(this.tlpButtons);
            this.usrBottomBar.Location = new Point(1, 188);
            this.usrBottomBar.Size = new Size(300, 41);
            // 
            // btnReset
            // 
            this.btnReset.AutoSize = true;
            this.btnReset.BackColor = Color.White;
            this.btnReset.Dock = DockStyle.Left;
            this.btnReset.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            this.btnReset.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            this.btnReset.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            this.btnReset.FlatStyle = FlatStyle.Flat;
            this.btnReset.ForeColor = Color.FromArgb(38, 38, 38);
            this.btnReset.Location = new Point(3, 3);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new Size(75, 25);
            this.btnReset.TabIndex = 1;
            this.btnReset.Text = "Defaults";
            this.btnReset.UseVisualStyleBackColor = false;
            this.btnReset.Click += new EventHandler(this.btnReset_Click);
            // 
            // btnOK
            // 
            this.btnOK.AutoSize = true;
            this.btnOK.BackColor = Color.White;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Dock = DockStyle.Fill;
            this.btnOK.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ForeColor = Color.FromArgb(38, 38, 38);
            this.btnOK.Location = new Point(121, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 25);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.BackColor = Color.White;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Dock = DockStyle.Fill;
            this.btnClose.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
            this.btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
            this.btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.ForeColor = Color.FromArgb(38, 38, 38);
            this.btnClose.Location = new Point(202, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 25);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Cancel";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // tlpButtons
            // 
            this.tlpButtons.AutoSize = true;
            this.tlpButtons.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.tlpButtons.ColumnCount = 3;
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.ColumnStyles.Add(new ColumnStyle());
            this.tlpButtons.Controls.Add(this.btnOK, 1, 0);
            this.tlpButtons.Controls.Add(this.btnClose, 2, 0);
            this.tlpButtons.Controls.Add(this.btnReset, 0, 0);
            this.tlpButtons.Dock = DockStyle.Fill;
            this.tlpButtons.Location = new Point(10, 5);
            this.tlpButtons.Name = "tlpButtons";
            this.tlpButtons.RowCount = 1;
            this.tlpButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpButtons.Size = new Size(280, 31);
            this.tlpButtons.TabIndex = 0;
            // 
            // sqlServerConnectionOptions
            // 
            this.sqlServerConnectionOptions.AutoSize = true;
            this.sqlServerConnectionOptions.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.sqlServerConnectionOptions.BackColor = Color.Transparent;
            this.sqlServerConnectionOptions.ConnectionTimeout = 15;
            this.sqlServerConnectionOptions.Dock = DockStyle.Fill;
            this.sqlServerConnectionOptions.EncryptConnection = false;
            this.sqlServerConnectionOptions.ExecutionTimeout = 0;
            this.sqlServerConnectionOptions.Location = new Point(1, 48);
            this.sqlServerConnectionOptions.Name = "sqlServerConnectionOptions";
            this.sqlServerConnectionOptions.Padding = new Padding(10);
            this.sqlServerConnectionOptions.Size = new Size(300, 140);
            this.sqlServerConnectionOptions.TabIndex = 0;
            // 
            // SqlConnectionOptionsForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(302, 230);
            this.Controls.Add(this.sqlServerConnectionOptions);
            this.Name = "SqlConnectionOptionsForm";
            this.Text = "Connection options";
            this.FormClosing += new FormClosingEventHandler(this.SqlConnectionOptionsForm_FormClosing);
            this.Controls.SetChildIndex(this.usrBottomBar, 0);
            this.Controls.SetChildIndex(this.sqlServerConnectionOptions, 0);
            this.usrBottomBar.ResumeLayout(false);
            this.usrBottomBar.PerformLayout();
            this.tlpButtons.ResumeLayout(false);
            this.tlpButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
