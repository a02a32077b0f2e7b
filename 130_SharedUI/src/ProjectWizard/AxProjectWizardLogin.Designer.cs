namespace SharedUI.ProjectWizard
{
    partial class AxProjectWizardLogin
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor connectToDatabase;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.connectToDatabase = new SelsaRen.Common.UI.Controls.SqlServerDatasourceEditor();
            this.SuspendLayout();
            // 
            // connectToDatabase
            // 
            this.connectToDatabase.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
            | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.connectToDatabase.AuthenticationFieldEnabled = true;
            this.connectToDatabase.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.connectToDatabase.AutoSize = true;
            this.connectToDatabase.BackColor = System.Drawing.Color.Transparent;
            this.connectToDatabase.BackupFiles = new string[0];
            this.connectToDatabase.DatabaseFieldEnabled = true;
            this.connectToDatabase.DatabaseName = "";
            this.connectToDatabase.Font = new System.Drawing.Font( "Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 0 ) ) );
            this.connectToDatabase.IsServerOnly = false;
            this.connectToDatabase.Location = new System.Drawing.Point( 0, -2 );
            this.connectToDatabase.Login = "";
            this.connectToDatabase.Name = "connectToDatabase";
            this.connectToDatabase.Pooling = false;
            this.connectToDatabase.ServerFieldEnabled = true;
            this.connectToDatabase.ShowOptionsLink = false;
            this.connectToDatabase.Size = new System.Drawing.Size( 501, 183 );
            this.connectToDatabase.StoreEncryptedPassword = false;
            this.connectToDatabase.TabIndex = 0;
            this.connectToDatabase.TrustedConnection = true;
            // 
            // AxProjectWizardLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add( this.connectToDatabase );
            this.Name = "AxProjectWizardLogin";
            this.Size = new System.Drawing.Size( 504, 181 );
            this.Controls.SetChildIndex( this.connectToDatabase, 0 );
            this.ResumeLayout( false );
        }

        #endregion
    }
}
