namespace SelsaRen.Common.MergeDiff.UI.Controls
{
    partial class ExternalMergeTool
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbDefaultTool = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDefaultTool.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbDefaultTool
            // 
            this.cmbDefaultTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbDefaultTool.Location = new System.Drawing.Point(0, 0);
            this.cmbDefaultTool.Margin = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.cmbDefaultTool.Name = "cmbDefaultTool";
            this.cmbDefaultTool.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbDefaultTool.Properties.DropDownRows = 4;
            this.cmbDefaultTool.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbDefaultTool.Size = new System.Drawing.Size(417, 28);
            this.cmbDefaultTool.TabIndex = 6;
            this.cmbDefaultTool.SelectedValueChanged += new System.EventHandler(this.cmbDefaultTool_SelectedValueChanged);
            this.cmbDefaultTool.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.cmbDefaultTool_EditValueChanging);
            this.cmbDefaultTool.SizeChanged += new System.EventHandler(this.cmbDefaultTool_SizeChanged);
            // 
            // ExternalMergeTool
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbDefaultTool);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.Name = "ExternalMergeTool";
            this.Size = new System.Drawing.Size(417, 37);
            this.Load += new System.EventHandler(this.ExternalMergeToolSelector_Load);
            this.SizeChanged += new System.EventHandler(this.ExternalMergeTool_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.cmbDefaultTool.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit cmbDefaultTool;
    }
}
