using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.DiffEngine.UI.Controls
{
    partial class BooleanOption
    {
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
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
            this.chkBooleaonOption = new DevExpress.XtraEditors.CheckEdit();
            this.axInfoTip1 = new SelsaRen.DiffEngine.UI.Controls.InfoTipControl();
            this.SuspendLayout();
            // 
            // chkBooleaonOption
            // 
            this.chkBooleaonOption.Dock = System.Windows.Forms.DockStyle.Left;
            this.chkBooleaonOption.Location = new System.Drawing.Point(0, 0);
            this.chkBooleaonOption.Name = "chkBooleaonOption";
            this.chkBooleaonOption.Properties.AutoWidth = true;
            this.chkBooleaonOption.Properties.Caption = "Option";
            this.chkBooleaonOption.Size = new System.Drawing.Size(52, 18);
            this.chkBooleaonOption.TabIndex = 0;
            this.chkBooleaonOption.CheckedChanged += new System.EventHandler(this.chkBooleaonOption_CheckedChanged);
            // 
            // axInfoTip1
            // 
            this.axInfoTip1.Dock = System.Windows.Forms.DockStyle.Left;
            this.axInfoTip1.Location = new System.Drawing.Point(52, 0);
            this.axInfoTip1.Name = "axInfoTip1";
            this.axInfoTip1.Size = new System.Drawing.Size(18, 18);
            this.axInfoTip1.TabIndex = 1;
            this.axInfoTip1.TabStop = false;
            this.axInfoTip1.Click += new System.EventHandler(this.axInfoTip1_Click);
            // 
            // axBooleanOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.axInfoTip1);
            this.Controls.Add(this.chkBooleaonOption);
            this.Name = "axBooleanOption";
            this.Size = new System.Drawing.Size(950, 18);
            this.ResumeLayout(false);

        }

        #endregion

        private 
        DevExpress.XtraEditors.CheckEdit chkBooleaonOption;
        private InfoTipControl axInfoTip1;
    }


    public class DiffNumericUpDown : DevExpress.XtraEditors.SpinEdit
    {
        private System.ComponentModel.IContainer components = null;

        public DiffNumericUpDown() : base()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
