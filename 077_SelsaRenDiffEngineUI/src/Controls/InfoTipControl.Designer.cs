#pragma warning disable 1591

using System;
using System.Windows.Forms;

namespace SelsaRen.DiffEngine.UI.Controls {

    partial class InfoTipControl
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
            this.components = new System.ComponentModel.Container();
            this.pbInfoTip = new DevExpress.XtraEditors.PictureEdit();
            this.superTip = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoTip.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // pbInfoTip
            // 
            this.pbInfoTip.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbInfoTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbInfoTip.Location = new System.Drawing.Point(0, 0);
            this.pbInfoTip.Name = "pbInfoTip";
            this.pbInfoTip.Properties.AllowFocused = false;
            this.pbInfoTip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbInfoTip.Properties.Appearance.Options.UseBackColor = true;
            this.pbInfoTip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbInfoTip.Properties.NullText = " ";
            this.pbInfoTip.Size = new System.Drawing.Size(16, 16);
            this.pbInfoTip.TabStop = false;
            this.pbInfoTip.Click += new System.EventHandler(this.pbInfoTip_Click);
            // 
            // axInfoTip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pbInfoTip);
            this.Name = "axInfoTip";
            this.TabStop = false;
            this.Size = new System.Drawing.Size(16, 16);
            ((System.ComponentModel.ISupportInitialize)(this.pbInfoTip.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PictureEdit pbInfoTip;
        private DevExpress.Utils.ToolTipController superTip;

    }
}
#pragma warning restore 1591
