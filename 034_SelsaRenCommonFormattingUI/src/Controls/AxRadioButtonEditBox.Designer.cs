namespace SelsaRen.Common.Formatting.UI.Controls
{
	partial class AxRadioButtonEditBox
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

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
			this.m_editBox = new Janus.Windows.GridEX.EditControls.EditBox();
			this.m_radioButton = new System.Windows.Forms.RadioButton();
			this.m_infoTip = new SelsaRen.Common.Formatting.UI.Controls.AxInfoTip();
			this.m_label = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_editBox
			// 
			this.m_editBox.BackColor = System.Drawing.Color.White;
			this.m_editBox.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
			this.m_editBox.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
			this.m_editBox.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
			this.m_editBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_editBox.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
			this.m_editBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_editBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
			this.m_editBox.Location = new System.Drawing.Point(90, 0);
			this.m_editBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.m_editBox.MaxLength = 1;
			this.m_editBox.Name = "m_editBox";
			this.m_editBox.Size = new System.Drawing.Size(0, 22);
			this.m_editBox.TabIndex = 259;
			// 
			// m_radioButton
			// 
			this.m_radioButton.AutoSize = true;
			this.m_radioButton.BackColor = System.Drawing.Color.White;
			this.m_radioButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_radioButton.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.m_radioButton.Location = new System.Drawing.Point(0, 0);
			this.m_radioButton.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.m_radioButton.Name = "m_radioButton";
			this.m_radioButton.Size = new System.Drawing.Size(90, 22);
			this.m_radioButton.TabIndex = 4;
			this.m_radioButton.TabStop = true;
			this.m_radioButton.Text = "RadioButton";
			this.m_radioButton.UseVisualStyleBackColor = false;
			this.m_radioButton.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
			// 
			// m_infoTip
			// 
			this.m_infoTip.AutoSize = true;
			this.m_infoTip.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.m_infoTip.BackColor = System.Drawing.Color.White;
			this.m_infoTip.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_infoTip.Location = new System.Drawing.Point(-31, 0);
			this.m_infoTip.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.m_infoTip.MinimumSize = new System.Drawing.Size(31, 16);
			this.m_infoTip.Name = "m_infoTip";
			this.m_infoTip.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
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
			this.m_label.Location = new System.Drawing.Point(-63, 0);
			this.m_label.MaximumSize = new System.Drawing.Size(0, 22);
			this.m_label.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(32, 22);
			this.m_label.TabIndex = 3;
			this.m_label.Text = "label";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_label.TextChanged += new System.EventHandler(this.m_label_TextChanged);
			// 
			// AxRadioButtonEditBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_editBox);
			this.Controls.Add(this.m_radioButton);
			this.Controls.Add(this.m_label);
			this.Controls.Add(this.m_infoTip);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximumSize = new System.Drawing.Size(0, 22);
			this.MinimumSize = new System.Drawing.Size(0, 22);
			this.Name = "AxRadioButtonEditBox";
			this.Size = new System.Drawing.Size(0, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.RadioButton m_radioButton;
		private AxInfoTip m_infoTip;
		private System.Windows.Forms.Label m_label;
		private Janus.Windows.GridEX.EditControls.EditBox m_editBox;
	}
}
