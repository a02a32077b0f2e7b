namespace DependencyExplorer.View.UI
{
    partial class ToolTipControl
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
            components = new System.ComponentModel.Container();
            tooltipImage = new DevExpress.XtraEditors.LabelControl();
            tipControler = new DevExpress.Utils.ToolTipController(components);
            SuspendLayout();
            // 
            // tooltipImage
            // 
            tooltipImage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tooltipImage.Appearance.BackColor = System.Drawing.Color.Transparent;
            tooltipImage.Appearance.Options.UseBackColor = true;
            tooltipImage.Location = new System.Drawing.Point(0, 0);
            tooltipImage.Margin = new System.Windows.Forms.Padding(0);
            tooltipImage.Name = "tooltipImage";
            tooltipImage.Size = new System.Drawing.Size(0, 13);
            tooltipImage.TabIndex = 0;
            tooltipImage.ToolTipController = tipControler;
            // 
            // tipControler
            // 
            this.tipControler.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // ToolTipControl
            // 
            Appearance.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(tooltipImage);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "ToolTipControl";
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl tooltipImage;
        private DevExpress.Utils.ToolTipController tipControler;
    }
}
