namespace SelsaRen.Comply.Installer.Wizardry.Screens
{
    partial class UpgradePrerequisites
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
            this.lblContent = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblContent
            // 
            this.lblContent.Location = new System.Drawing.Point(7, 16);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(480, 228);
            this.lblContent.TabIndex = 0;
            this.lblContent.Text = "lblContent";
            // 
            // UpgradePrerequisites
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblContent);
            this.Name = "UpgradePrerequisites";
            this.Size = new System.Drawing.Size(500, 259);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblContent;
        #endregion
    }
}
