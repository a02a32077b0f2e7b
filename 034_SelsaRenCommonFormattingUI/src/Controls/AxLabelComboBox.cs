/*
 * Builds a one-row control, 22 pixels high, with a left label, a Janus combo box that fills the
 * middle, a right label and an info tip. Each public property and the event pass straight through
 * to one of these inner controls, so callers never need the child fields. The right label's
 * visibility is rechecked at construction and again each time its text changes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;

namespace SelsaRen.Common.Formatting.UI.Controls
{
	/// <summary>
	/// Control that derives from the AxControl.
	/// Control is constructed with the label on the left, ComboBox on the right side and label on the side right.
	/// </summary>
	public class AxLabelComboBox : AxControl, IAxLabelLeft, IAxLabelRight, IAxComboBox
	{
		private IContainer components;
		/// <summary>
		/// Docked right and not exposed by any property here, so callers cannot reach it through
		/// this class.
		/// </summary>
		private AxInfoTip m_infoTip;
		private Label m_label;
		private Label m_labelRight;
		/// <summary>
		/// Uses the DropDownList style, so the user can only pick from Items and cannot type free
		/// text.
		/// </summary>
		private Janus.Windows.EditControls.UIComboBox m_comboBox;

		/// <summary>
		/// Constructs control.
		/// </summary>
		public AxLabelComboBox()
		{
			InitializeComponent();

			// The designer sets the right label's text before wiring its TextChanged handler, so
			// this call applies the empty-text rule to that starting text.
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
		/// Reference to inner ComboBox.
		/// </summary>
		public Janus.Windows.EditControls.UIComboBox ComboBox
		{
			get
			{
				return m_comboBox;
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
				// Setting the text raises the label's TextChanged event, which runs
				// m_labelRight_TextChanged, so visibility updates without a separate call.
				m_labelRight.Text = value;
			}
		}
		#endregion

		#region ComboBox

		/// <summary>
		/// Represents the items in the control
		/// </summary>
		[Description("Represents the items in the control")]
		[System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Janus.Windows.EditControls.UIComboBoxItemCollection Items
		{
			get
			{
                // Returns the combo box's own collection, so adding items here changes the list
                // shown; Content visibility makes the designer write out the items rather than the
                // reference.
                return m_comboBox.Items;
			}
		}

       /// <summary>
        /// Gets or sets the value of the object that return the ValueMember property.
        /// </summary> 
        [Bindable(true)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            // Hidden from the property grid and from designer output, so it only takes effect when
            // set in code at runtime.
            get { return m_comboBox.SelectedValue; }
            set { m_comboBox.SelectedValue = value; }
        }

        /// <summary>
        /// Gets or set the selected item.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("" )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Janus.Windows.EditControls.UIComboBoxItem SelectedItem
        {
            get { return m_comboBox.SelectedItem; }
            set { m_comboBox.SelectedItem = value; }
        }

        /// <summary>
        /// Gets or sets the index of the selected item.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(-1)]
        public int SelectedIndex
        {
            get { return m_comboBox.SelectedIndex; }
            set { m_comboBox.SelectedIndex = value; }
        }
		#endregion

		#region Label Right changed event

		/// <summary>
		/// Hides right label if empty and sets correct size to labelRight.
		/// </summary>
		/// <param name="sender">An object that represent event sender.</param>
		/// <param name="e">An event data that contains event of object.</param>
		private void m_labelRight_TextChanged(object sender, EventArgs e)
		{
			// Runs after each right-text change, including a change to an empty string.
			HideLabelIfEmpty(m_labelRight);
		}

		#endregion

		#region Interface
		/// <summary>
		/// SelectedValueChanged which derives from the IAxComboBox.
		/// </summary>
		public event EventHandler SelectedValueChanged
		{
			add
			{
				// Handlers are attached to the inner combo box, so the sender they receive is that
				// combo box, not this control; removing a handler needs the same delegate
				// instance.
				m_comboBox.SelectedValueChanged += value;
			}
			remove
			{
				m_comboBox.SelectedValueChanged -= value;
			}
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// When disposing is false, only the base dispose runs and the components container is
			// left alone.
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
			this.m_comboBox = new Janus.Windows.EditControls.UIComboBox();
			this.m_infoTip = new AxInfoTip();
			this.m_label = new System.Windows.Forms.Label();
			this.m_labelRight = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_comboBox
			// 
			this.m_comboBox.BackColor = System.Drawing.Color.White;
			this.m_comboBox.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
			this.m_comboBox.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
			this.m_comboBox.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.Flat;
			this.m_comboBox.ControlAppearance.ControlColor = System.Drawing.Color.White;
			this.m_comboBox.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.m_comboBox.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.m_comboBox.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.m_comboBox.ControlAppearance.WindowColor = System.Drawing.Color.White;
			this.m_comboBox.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.m_comboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_comboBox.DropListFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_comboBox.FlatBorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
			this.m_comboBox.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.m_comboBox.Location = new System.Drawing.Point(32, 0);
			this.m_comboBox.Name = "m_comboBox";
			this.m_comboBox.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.m_comboBox.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.m_comboBox.Size = new System.Drawing.Size(0, 22);
			this.m_comboBox.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
			this.m_comboBox.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(160, 160, 160);
			this.m_comboBox.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
			this.m_comboBox.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
			this.m_comboBox.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.m_comboBox.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.m_comboBox.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(223, 223, 223);
			this.m_comboBox.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
			this.m_comboBox.TabIndex = 4;
			this.m_comboBox.UseCompatibleTextRendering = false;
			this.m_comboBox.UseThemes = false;
			this.m_comboBox.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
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
			this.m_infoTip.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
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
			// AxLabelComboBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.m_comboBox);
			this.Controls.Add(this.m_label);
			this.Controls.Add(this.m_labelRight);
			this.Controls.Add(this.m_infoTip);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximumSize = new System.Drawing.Size(0, 22);
			this.MinimumSize = new System.Drawing.Size(0, 22);
			this.Name = "AxLabelComboBox";
			this.Size = new System.Drawing.Size(0, 22);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
