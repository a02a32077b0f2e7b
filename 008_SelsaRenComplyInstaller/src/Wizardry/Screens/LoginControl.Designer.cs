namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    partial class LoginControl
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
        
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblAuth = new System.Windows.Forms.Label();
            this.edtUser = new Janus.Windows.GridEX.EditControls.EditBox();
            this.edtPassword = new Janus.Windows.GridEX.EditControls.EditBox();
            this.lblServerTitle = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.cbLogonType = new System.Windows.Forms.ComboBox();
            this.edtServer = new Janus.Windows.GridEX.EditControls.EditBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAuth
            // 
            this.lblAuth.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblAuth, 2);
            this.lblAuth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblAuth.Location = new System.Drawing.Point(10, 37);
            this.lblAuth.Name = "lblAuth";
            this.lblAuth.Size = new System.Drawing.Size(81, 27);
            this.lblAuth.TabIndex = 2;
            this.lblAuth.Text = "Authentication:";
            this.lblAuth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // edtUser
            // 
            this.edtUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtUser.Location = new System.Drawing.Point(117, 67);
            this.edtUser.Name = "edtUser";
            this.edtUser.Size = new System.Drawing.Size(221, 21);
            this.edtUser.TabIndex = 2;
            this.edtUser.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // edtPassword
            // 
            this.edtPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtPassword.Location = new System.Drawing.Point(117, 94);
            this.edtPassword.Name = "edtPassword";
            this.edtPassword.PasswordChar = '*';
            this.edtPassword.Size = new System.Drawing.Size(221, 21);
            this.edtPassword.TabIndex = 3;
            this.edtPassword.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // lblServerTitle
            // 
            this.lblServerTitle.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblServerTitle, 2);
            this.lblServerTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblServerTitle.Location = new System.Drawing.Point(10, 10);
            this.lblServerTitle.Name = "lblServerTitle";
            this.lblServerTitle.Size = new System.Drawing.Size(81, 27);
            this.lblServerTitle.TabIndex = 0;
            this.lblServerTitle.Text = "Server:";
            this.lblServerTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblUser, 2);
            this.lblUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUser.Location = new System.Drawing.Point(30, 64);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(81, 27);
            this.lblUser.TabIndex = 4;
            this.lblUser.Text = "User:";
            this.lblUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.lblPassword, 2);
            this.lblPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPassword.Location = new System.Drawing.Point(30, 91);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(81, 27);
            this.lblPassword.TabIndex = 6;
            this.lblPassword.Text = "Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbLogonType
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.cbLogonType, 2);
            this.cbLogonType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbLogonType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLogonType.FormattingEnabled = true;
            this.cbLogonType.Location = new System.Drawing.Point(97, 40);
            this.cbLogonType.Name = "cbLogonType";
            this.cbLogonType.Size = new System.Drawing.Size(241, 21);
            this.cbLogonType.TabIndex = 1;
            this.cbLogonType.SelectedValueChanged += new System.EventHandler(this.cbLogonType_SelectedValueChanged);
            // 
            // edtServer
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.edtServer, 2);
            this.edtServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.edtServer.Location = new System.Drawing.Point(97, 13);
            this.edtServer.Name = "edtServer";
            this.edtServer.Size = new System.Drawing.Size(241, 21);
            this.edtServer.TabIndex = 0;
            this.edtServer.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 7F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblServerTitle, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.edtPassword, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.edtUser, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.cbLogonType, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.edtServer, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblAuth, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.lblUser, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.lblPassword, 2, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(364, 147);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // LoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "LoginControl";
            this.Size = new System.Drawing.Size(364, 147);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblAuth;
        private Janus.Windows.GridEX.EditControls.EditBox edtUser;
        private Janus.Windows.GridEX.EditControls.EditBox edtPassword;
        private System.Windows.Forms.Label lblServerTitle;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.ComboBox cbLogonType;
        private Janus.Windows.GridEX.EditControls.EditBox edtServer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        #endregion
    }
}
