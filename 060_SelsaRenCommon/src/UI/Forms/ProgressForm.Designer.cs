namespace SelsaRen.Common.UI.Forms
{
    partial class ProgressForm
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
            this.inlineProgress = new SelsaRen.Common.UI.Controls.InlineProgress();
            this.SuspendLayout();
            // 
            // inlineProgress
            // 
            this.inlineProgress.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.inlineProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inlineProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inlineProgress.Location = new System.Drawing.Point(0, 0);
            this.inlineProgress.Name = "inlineProgress";
            this.inlineProgress.Padding = new System.Windows.Forms.Padding(20);
            this.inlineProgress.Size = new System.Drawing.Size(462, 116);
            this.inlineProgress.TabIndex = 0;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(462, 116);
            this.Controls.Add(this.inlineProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ProgressForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressForm_FormClosing);
            this.Shown += new System.EventHandler(this.ProgressForm_Shown);
            this.ResumeLayout(false);
        }
        #endregion

        private SelsaRen.Common.UI.Controls.InlineProgress inlineProgress;
    }
}
