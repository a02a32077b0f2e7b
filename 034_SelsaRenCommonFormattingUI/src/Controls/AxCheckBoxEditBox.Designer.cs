namespace SelsaRen.Common.Formatting.UI.Controls
{
    partial class AxCheckBoxEditBox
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
            this.m_checkBox = new Janus.Windows.EditControls.UICheckBox();
            this.m_infoTip = new SelsaRen.Common.Formatting.UI.Controls.AxInfoTip();
            this.m_label = new System.Windows.Forms.Label();
            this.m_editBox = new Janus.Windows.GridEX.EditControls.EditBox();
            this.SuspendLayout();
            // 
            // m_checkBox
            // 
            this.m_checkBox.AutoSize = true;
            this.m_checkBox.BackColor = System.Drawing.Color.White;
            this.m_checkBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_checkBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_checkBox.Location = new System.Drawing.Point(0, 0);
            this.m_checkBox.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.m_checkBox.Name = "m_checkBox";
            this.m_checkBox.Size = new System.Drawing.Size(71, 22);
            this.m_checkBox.TabIndex = 260;
            this.m_checkBox.Text = "CheckBox";
            this.m_checkBox.TextChanged += new System.EventHandler(this.m_checkBox_TextChanged);
            this.m_checkBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_checkBox_MouseClick);
            // 
            // m_infoTip
            // 
            this.m_infoTip.AutoSize = true;
            this.m_infoTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_infoTip.BackColor = System.Drawing.Color.White;
            this.m_infoTip.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_infoTip.Location = new System.Drawing.Point(201, 0);
            this.m_infoTip.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_infoTip.MinimumSize = new System.Drawing.Size(31, 16);
            this.m_infoTip.Name = "m_infoTip";
            this.m_infoTip.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.m_infoTip.Size = new System.Drawing.Size(31, 22);
            this.m_infoTip.TabIndex = 0;
            this.m_infoTip.ToolTipText = null;
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = System.Drawing.Color.White;
            this.m_label.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_label.Location = new System.Drawing.Point(169, 0);
            this.m_label.MaximumSize = new System.Drawing.Size(0, 22);
            this.m_label.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(32, 22);
            this.m_label.TabIndex = 3;
            this.m_label.Text = "label";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_label.TextChanged += new System.EventHandler(this.m_label_TextChanged);
            // 
            // m_editBox
            // 
            this.m_editBox.BackColor = System.Drawing.Color.White;
            this.m_editBox.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.m_editBox.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.m_editBox.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
            this.m_editBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editBox.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.m_editBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editBox.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.m_editBox.Location = new System.Drawing.Point(71, 0);
            this.m_editBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.m_editBox.MaxLength = 1;
            this.m_editBox.Name = "m_editBox";
            this.m_editBox.Size = new System.Drawing.Size(98, 22);
            this.m_editBox.TabIndex = 259;
            // 
            // AxCheckBoxEditBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_editBox);
            this.Controls.Add(this.m_checkBox);
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.m_infoTip);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(0, 22);
            this.MinimumSize = new System.Drawing.Size(0, 22);
            this.Name = "AxCheckBoxEditBox";
            this.Size = new System.Drawing.Size(232, 22);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private AxInfoTip m_infoTip;
        private System.Windows.Forms.Label m_label;
        private Janus.Windows.GridEX.EditControls.EditBox m_editBox;
        private Janus.Windows.EditControls.UICheckBox m_checkBox;
    }
}
