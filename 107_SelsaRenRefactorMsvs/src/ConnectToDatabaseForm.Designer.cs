namespace SelsaRen.Refactor.Msvs
{
    partial class ConnectToDatabaseForm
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
            this.connectToDatabase = new SelsaRen.Common.UI.Controls.AxConnectToDB();
            this.connectButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // connectToDatabase
            // 
            this.connectToDatabase.AuthenticationCaption = "&Authentication:";
            this.connectToDatabase.AutoRefreshDatabases = false;
            this.connectToDatabase.BackColor = System.Drawing.SystemColors.Control;
            this.connectToDatabase.BackupFiles = new string[0];
            this.connectToDatabase.BackupInfo = null;
            this.connectToDatabase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.connectToDatabase.DatabaseCaption = "&Database:";
            this.connectToDatabase.DatabaseName = "";
            this.connectToDatabase.DataMode = false;
            this.connectToDatabase.Dock = System.Windows.Forms.DockStyle.Top;
            this.connectToDatabase.HelpLinkAddSqlServer = "";
            this.connectToDatabase.HelpLinkOptions = "";
            this.connectToDatabase.HelpLinkSqlServerManager = "";
            this.connectToDatabase.IsDatabaseSource = true;
            this.connectToDatabase.IsServerOnly = false;
            this.connectToDatabase.IsSnapshotInfoVisible = false;
            this.connectToDatabase.IsSourceTypeVisible = false;
            this.connectToDatabase.Location = new System.Drawing.Point(0, 0);
            this.connectToDatabase.Login = "";
            this.connectToDatabase.LoginCaption = "&User:";
            this.connectToDatabase.Name = "connectToDatabase";
            this.connectToDatabase.PasswordCaption = "&Password:";
            this.connectToDatabase.Pooling = false;
            this.connectToDatabase.PromptChooseDatabase = "Choose database please.";
            this.connectToDatabase.ServerCaption = "&Server:";
            this.connectToDatabase.Size = new System.Drawing.Size(327, 199);
            this.connectToDatabase.SourceCaption = "Data Source Type:";
            this.connectToDatabase.SQLAuthCaption = "SQL Server Authentication";
            this.connectToDatabase.StoreEncryptedPassword = false;
            this.connectToDatabase.StorePasswordCaption = "Re&member password";
            this.connectToDatabase.StorePasswordVisible = true;
            this.connectToDatabase.TabIndex = 0;
            this.connectToDatabase.TrustedConnection = true;
            this.connectToDatabase.WinAuthCaption = "Windows Authentication";
            // 
            // connectButton
            // 
            this.connectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.connectButton.Location = new System.Drawing.Point(86, 205);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new System.Drawing.Size(75, 23);
            this.connectButton.TabIndex = 1;
            this.connectButton.Text = "Connect";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new System.EventHandler(this.ConnectButtonClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(177, 205);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.CancelButtonClick);
            // 
            // ConnectToDatabaseForm
            // 
            this.AcceptButton = this.connectButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(327, 235);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.connectToDatabase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectToDatabaseForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Connect to database";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ConnectToDatabaseForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.ConnectToDatabaseForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ConnectToDatabaseForm_HelpRequested);
            this.ResumeLayout(false);
        }

        #endregion

        private SelsaRen.Common.UI.Controls.AxConnectToDB connectToDatabase;
        private System.Windows.Forms.Button connectButton;
        private System.Windows.Forms.Button cancelButton;
    }
}
