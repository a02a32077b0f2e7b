#pragma warning disable 1591

namespace SelsaRen.DiffEngine.UI.Controls
{

    partial class LabelEx
    {

        #region [ Controls ]

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #endregion

        #region [ Component Designer generated code ]

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelEx));
            this.lblHeader = new DevExpress.XtraEditors.LabelControl();
            this.infoTip = new SelsaRen.DiffEngine.UI.Controls.InfoTipControl();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            this.lblHeader.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblHeader.Appearance.Options.UseFont = true;
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Margin = new System.Windows.Forms.Padding(1, 0, 3, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(131, 18);
            this.lblHeader.TabIndex = 104;
            this.lblHeader.Text = "Database properties";
            // 
            // infoTip
            // 
            this.infoTip.Cursor = System.Windows.Forms.Cursors.Default;
            this.infoTip.Dock = System.Windows.Forms.DockStyle.Left;
            this.infoTip.Location = new System.Drawing.Point(131, 0);
            this.infoTip.Margin = new System.Windows.Forms.Padding(7, 0, 3, 0);
            this.infoTip.Name = "infoTip";
            this.infoTip.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.infoTip.Size = new System.Drawing.Size(32, 26);
            this.infoTip.TabIndex = 105;
            this.infoTip.TooltipText = resources.GetString("infoTip.TooltipText");
            this.infoTip.TooltipTitle = "Startup action";
            // 
            // axLabelEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.Controls.Add(this.infoTip);
            this.Controls.Add(this.lblHeader);
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "axLabelEx";
            this.Size = new System.Drawing.Size(245, 26);
            this.TabStop = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region [ Members ]

        private DevExpress.XtraEditors.LabelControl lblHeader;
        private InfoTipControl infoTip;

        #endregion

    }
}
