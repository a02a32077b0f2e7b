using DevExpress.XtraEditors;

namespace SelsaRen.Common.DependencyExplorer.View.Controls.EditProject
{
    partial class Export {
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
            this.exportOptions1 = new SelsaRen.Common.DependencyExplorer.View.Controls.Options.ExportOptions();
            this.SuspendLayout();
            // 
            // exportOptions1
            // 
            this.exportOptions1.AlignCenter = false;
            this.exportOptions1.AlignLeft = false;
            this.exportOptions1.AlignRight = false;
            this.exportOptions1.Bold = false;
            this.exportOptions1.DateTimeFormat = "";
            this.exportOptions1.DateTimePosition = "";
            this.exportOptions1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exportOptions1.HeaderFooterPosition = "";
            this.exportOptions1.HeaderFooterText = "";
            this.exportOptions1.ImgPath = "";
            this.exportOptions1.ImgPosition = "";
            this.exportOptions1.Italic = false;
            this.exportOptions1.Location = new System.Drawing.Point(0, 0);
            this.exportOptions1.Name = "exportOptions1";
            this.exportOptions1.SelectedColor = System.Drawing.Color.Black;
            this.exportOptions1.SelectedFont = "";
            this.exportOptions1.SelectedFontSize = 7;
            this.exportOptions1.Size = new System.Drawing.Size(404, 386);
            this.exportOptions1.TabIndex = 0;
            this.exportOptions1.Underline = false;
            this.exportOptions1.Watermark = "";
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exportOptions1);
            this.Name = "Options";
            this.Size = new System.Drawing.Size(404, 386);
            this.ResumeLayout(false);

        }

        #endregion

        private SelsaRen.Common.DependencyExplorer.View.Controls.Options.ExportOptions exportOptions1;
    }
}
