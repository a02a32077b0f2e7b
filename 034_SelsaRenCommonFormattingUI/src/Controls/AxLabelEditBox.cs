using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;

namespace SelsaRen.Common.Formatting.UI.Controls
{
	/// <summary>
	/// Control that derives from the AxControl.
	/// Control is constructed with the label on the left, EditBox on the right side and label on the side right.
	/// </summary>
	public class AxLabelEditBox : AxControl, IAxLabelLeft, IAxLabelRight, IAxEditBox
	{
		private IContainer components;
		private AxInfoTip m_infoTip;
		private Label m_label;
		private Label m_labelRight;
		private Janus.Windows.GridEX.EditControls.EditBox m_editBox;

		/// <summary>
		/// Constructs control.
		/// </summary>
		public AxLabelEditBox()
		{
			// InitializeComponent adds the fill-docked edit box to Controls first. Docking runs
			// from the last-added control, so the edit box gets only the width left after the left
			// caption, info tip and right caption.
			InitializeComponent();

			// The TextChanged handler is attached only after the designer has set the right
			// caption's text, so this call applies the rule for that initial text.
			HideLabelIfEmpty(m_labelRight);
		}

		/// <summary>
		/// Reference to label on left side.
		/// </summary>
		public Label LabelLeft
		{
			get
			{
				return m_label;
			}
		}

		/// <summary>
		/// Reference to label on the right side.
		/// </summary>
		public Label LabelRight
		{
			get
			{
				return m_labelRight;
			}
		}

		/// <summary>
		/// Reference to inner EditBox.
		/// </summary>
		public Janus.Windows.GridEX.EditControls.EditBox EditBox
		{
			get
			{
				return m_editBox;
			}
		}
                
		#region Properies

		/// <summary>
		/// Gets or sets text.
		/// </summary>
		[Description("Gets or sets text.")]
		[Category("Appearance")]
		[DefaultValue("label")]
		public override string TextLeft
		{
			get
			{
				// Keep DefaultValue equal to the text set in InitializeComponent, or the designer
				// serializes the initial text as a change.
				return m_label.Text;
			}
			set
			{
				m_label.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets text on the side right.
		/// </summary>
		[Description("Gets or sets text on the side right.")]
		[Category("Appearance")]
		[DefaultValue("labelRight")]
		public string TextRight
		{
			get
			{
				return m_labelRight.Text;
			}
			set
			{
				m_labelRight.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets value.
		/// </summary>
		[Description("Gets or sets value.")]
		[Category("Appearance")]
		[DefaultValue("")]
		public string Value
		{
			get
			{
				// The user can type at most MaxLength characters, as set in InitializeComponent.
				return m_editBox.Text;
			}
			set
			{
				m_editBox.Text = value;
			}
		}
		#endregion

		#region Event handling

		/// <summary>
		/// TextChanged which derives from the IAxEditBox.
		/// </summary>
		public event EventHandler TextChanged
		{
			add
			{
				// Handlers go straight onto the inner edit box, so they see its text changes
				// rather than this control's, with the edit box as sender.
				EditBox.TextChanged += value;
			}
			remove
			{
				EditBox.TextChanged -= value;
			}
		}

		/// <summary>
		/// KeyDown which derives from the IAxEditBox.
		/// </summary>
		public event KeyEventHandler KeyDown
		{
			add
			{
				EditBox.KeyDown += value;
			}
			remove
			{
				EditBox.KeyDown -= value;
			}
		}

		/// <summary>
		/// Hides right label if empty and sets correct size to labelRight.
		/// </summary>
		/// <param name="sender">An object that represent event sender.</param>
		/// <param name="e">An event data that contains event of object.</param>
		private void m_labelRight_TextChanged(object sender, EventArgs e)
		{
			HideLabelIfEmpty(m_labelRight);
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_editBox = new Janus.Windows.GridEX.EditControls.EditBox();
			this.m_infoTip = new AxInfoTip();
			this.m_label = new System.Windows.Forms.Label();
			this.m_labelRight = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_editBox
			// 
			this.m_editBox.BackColor = System.Drawing.Color.White;
			this.m_editBox.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Flat;
			this.m_editBox.DisabledBackColor = System.Drawing.Color.FromArgb(246, 246, 246);
			this.m_editBox.DisabledForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
			this.m_editBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_editBox.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			this.m_editBox.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_editBox.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.m_editBox.Location = new System.Drawing.Point(32, 0);
			this.m_editBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this.m_editBox.MaxLength = 32767;
			this.m_editBox.Name = "m_editBox";
			this.m_editBox.Size = new System.Drawing.Size(0, 22);
			this.m_editBox.TabIndex = 258;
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
			this.m_label.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_label.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.m_label.Location = new System.Drawing.Point(0, 0);
			this.m_label.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
			this.m_label.MaximumSize = new System.Drawing.Size(0, 22);
			this.m_label.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_label.Name = "m_label";
			this.m_label.Size = new System.Drawing.Size(32, 22);
			this.m_label.TabIndex = 1;
			this.m_label.Text = "label";
			this.m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_labelRight
			// 
			this.m_labelRight.AutoSize = true;
			this.m_labelRight.BackColor = System.Drawing.Color.White;
			this.m_labelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.m_labelRight.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.m_labelRight.Location = new System.Drawing.Point(-91, 0);
			this.m_labelRight.MaximumSize = new System.Drawing.Size(0, 22);
			this.m_labelRight.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_labelRight.Name = "m_labelRight";
			this.m_labelRight.Size = new System.Drawing.Size(60, 22);
			this.m_labelRight.TabIndex = 3;
			this.m_labelRight.Text = "labelRight";
			this.m_labelRight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_labelRight.TextChanged += new System.EventHandler(this.m_labelRight_TextChanged);
			// 
			// AxLabelEditBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_editBox);
			this.Controls.Add(this.m_labelRight);
			this.Controls.Add(this.m_infoTip);
			this.Controls.Add(this.m_label);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximumSize = new System.Drawing.Size(0, 22);
			this.MinimumSize = new System.Drawing.Size(0, 22);
			this.Name = "AxLabelEditBox";
			this.Size = new System.Drawing.Size(0, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
