namespace SelsaRen.Common.Formatting.UI.Controls
{
    partial class AxRadioButton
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
            this.m_infoTip = new SelsaRen.Common.Formatting.UI.Controls.AxInfoTip();
            this.m_radioButton = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // m_infoTip
            // 
            this.m_infoTip.AutoSize = true;
            this.m_infoTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_infoTip.BackColor = System.Drawing.Color.White;
            this.m_infoTip.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_infoTip.Location = new System.Drawing.Point(90, 0);
            this.m_infoTip.Margin = new System.Windows.Forms.Padding(0);
            this.m_infoTip.MinimumSize = new System.Drawing.Size(30, 16);
            this.m_infoTip.Name = "m_infoTip";
            this.m_infoTip.Size = new System.Drawing.Size(30, 17);
            this.m_infoTip.TabIndex = 0;
            this.m_infoTip.ToolTipText = null;
            // 
            // m_radioButton
            // 
            this.m_radioButton.AutoSize = true;
            this.m_radioButton.BackColor = System.Drawing.Color.White;
            this.m_radioButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_radioButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_radioButton.Location = new System.Drawing.Point(0, 0);
            this.m_radioButton.Margin = new System.Windows.Forms.Padding(0);
            this.m_radioButton.Name = "m_radioButton";
            this.m_radioButton.Size = new System.Drawing.Size(90, 17);
            this.m_radioButton.TabIndex = 1;
            this.m_radioButton.TabStop = true;
            this.m_radioButton.Text = "RadioButton";
            this.m_radioButton.UseVisualStyleBackColor = false;
            this.m_radioButton.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // AxRadioButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_infoTip);
            this.Controls.Add(this.m_radioButton);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(0, 17);
            this.MinimumSize = new System.Drawing.Size(0, 17);
            this.Name = "AxRadioButton";
            this.Size = new System.Drawing.Size(160, 17);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private AxInfoTip m_infoTip;
        private System.Windows.Forms.RadioButton m_radioButton;
    }
}
