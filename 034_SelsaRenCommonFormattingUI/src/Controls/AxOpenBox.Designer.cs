namespace SelsaRen.Common.Formatting.UI.Controls
{
    partial class AxOpenBox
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
            this.m_label = new System.Windows.Forms.Label();
            this.m_btnOpen = new SelsaRen.Common.Metro.AxMetroButton();
            this.m_editBox = new Janus.Windows.GridEX.EditControls.EditBox();
            this.separator = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_infoTip
            // 
            this.m_infoTip.AutoSize = true;
            this.m_infoTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_infoTip.BackColor = System.Drawing.Color.White;
            this.m_infoTip.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_infoTip.Location = new System.Drawing.Point(359, 0);
            this.m_infoTip.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.m_infoTip.MaximumSize = new System.Drawing.Size(37, 27);
            this.m_infoTip.MinimumSize = new System.Drawing.Size(37, 27);
            this.m_infoTip.Name = "m_infoTip";
            this.m_infoTip.Padding = new System.Windows.Forms.Padding(11, 0, 0, 0);
            this.m_infoTip.Size = new System.Drawing.Size(37, 27);
            this.m_infoTip.TabIndex = 0;
            this.m_infoTip.ToolTipText = null;
            // 
            // m_label
            // 
            this.m_label.AutoSize = true;
            this.m_label.BackColor = System.Drawing.Color.White;
            this.m_label.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_label.Location = new System.Drawing.Point(0, 0);
            this.m_label.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.m_label.MaximumSize = new System.Drawing.Size(0, 27);
            this.m_label.MinimumSize = new System.Drawing.Size(0, 27);
            this.m_label.Name = "m_label";
            this.m_label.Size = new System.Drawing.Size(37, 27);
            this.m_label.TabIndex = 1;
            this.m_label.Text = "label";
            this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_btnOpen
            // 
            this.m_btnOpen.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_btnOpen.BackColor = System.Drawing.Color.White;
            this.m_btnOpen.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_btnOpen.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_btnOpen.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.m_btnOpen.Location = new System.Drawing.Point(318, 0);
            this.m_btnOpen.Margin = new System.Windows.Forms.Padding(27, 0, 0, 0);
            this.m_btnOpen.MaximumSize = new System.Drawing.Size(41, 27);
            this.m_btnOpen.MinimumSize = new System.Drawing.Size(41, 27);
            this.m_btnOpen.Name = "m_btnOpen";
            this.m_btnOpen.Padding = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.m_btnOpen.ShowImage = true;
            this.m_btnOpen.Size = new System.Drawing.Size(41, 27);
            this.m_btnOpen.TabIndex = 342;
            this.m_btnOpen.Text = null;
            this.m_btnOpen.TitleImage = global::SelsaRen.Common.Formatting.UI.Properties.CommonIcons.Folder_Open_16;
            this.m_btnOpen.ToolTip = null;
            // 
            // m_editBox
            // 
            this.m_editBox.BackColor = System.Drawing.Color.White;
            this.m_editBox.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.m_editBox.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.m_editBox.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.m_editBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_editBox.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.m_editBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_editBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.m_editBox.Location = new System.Drawing.Point(37, 0);
            this.m_editBox.Margin = new System.Windows.Forms.Padding(0, 0, 27, 0);
            this.m_editBox.MaxLength = 32767;
            this.m_editBox.Name = "m_editBox";
            this.m_editBox.Size = new System.Drawing.Size(278, 26);
            this.m_editBox.TabIndex = 343;
            // 
            // separator
            // 
            this.separator.AutoSize = true;
            this.separator.BackColor = System.Drawing.Color.White;
            this.separator.Dock = System.Windows.Forms.DockStyle.Right;
            this.separator.Location = new System.Drawing.Point(315, 0);
            this.separator.Margin = new System.Windows.Forms.Padding(0);
            this.separator.MaximumSize = new System.Drawing.Size(3, 0);
            this.separator.MinimumSize = new System.Drawing.Size(3, 0);
            this.separator.Name = "separator";
            this.separator.Size = new System.Drawing.Size(3, 17);
            this.separator.TabIndex = 344;
            // 
            // AxOpenBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_editBox);
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.separator);
            this.Controls.Add(this.m_btnOpen);
            this.Controls.Add(this.m_infoTip);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(0, 27);
            this.MinimumSize = new System.Drawing.Size(0, 27);
            this.Name = "AxOpenBox";
            this.Size = new System.Drawing.Size(396, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private AxInfoTip m_infoTip;
        private System.Windows.Forms.Label m_label;
        private Metro.AxMetroButton m_btnOpen;
        private Janus.Windows.GridEX.EditControls.EditBox m_editBox;
        private System.Windows.Forms.Label separator;
    }
}
