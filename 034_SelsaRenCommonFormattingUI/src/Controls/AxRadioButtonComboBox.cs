using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;
using Janus.Windows.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls
{
	/// <summary>
	/// Represents custom Radio button and Combo box.
	/// </summary>
	public partial class AxRadioButtonComboBox : AxControl, IAxRadioButton, IAxCheckable,
	                                             IAxLabelRight, IAxComboBox
	{
		/// <summary>
		/// Selected value of the combo box has changed.
		/// </summary>
		public event EventHandler SelectedValueChanged
		{
			add
			{
				// Handlers attach to the inner combo box, so the sender they receive is the combo
				// box, not this control.
				ComboBox.SelectedValueChanged += value;
			}
			remove
			{
				ComboBox.SelectedValueChanged -= value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the AxRadioButtonComboBox class.
		/// </summary>
		public AxRadioButtonComboBox()
		{
			InitializeComponent();

			// The designer sets the label text before it wires TextChanged, so the initial text
			// has to be checked here.
			HideLabelIfEmpty(m_label);
		}

		/// <summary>
		/// Synchronizes radio button value with its siblings.
		/// </summary>
		public void SyncSibilings()
		{
			// Only a checked control clears the others; unchecking leaves the siblings as they
			// are.
			if (Checked)
				foreach (AxControl axControl in Sibilings)
				{
					// Siblings that are not radio options are skipped.
					IAxRadioButton radioSibiling = axControl as IAxRadioButton;
					if (radioSibiling != null)
						radioSibiling.Checked = false;
				}
		}

		#region IAxRadioButton Members

		/// <summary>
		/// Gets radio button control.
		/// </summary>
		public Control CheckableControl
		{
			get
			{
				return RadioButton;
			}
		}

		/// <summary>
		/// Gets label control located right to the radio button.
		/// </summary>
		public Label LabelRight
		{
			get
			{
				return m_label;
			}
		}

		/// <summary>
		/// Gets radio button control.
		/// </summary>
		public RadioButton RadioButton
		{
			get
			{
				return m_radioButton;
			}
		}

		/// <summary>
		/// Gets combo box control.
		/// </summary>
		public UIComboBox ComboBox
		{
			get
			{
				return m_comboBox;
			}
		}

		/// <summary>
		/// Gets or sets text.
		/// </summary>
		[Description("Gets or sets text."), Category("Appearance"), DefaultValue("label")]
		public string TextRight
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
		/// Gets or sets radio button text.
		/// </summary>
		[Description("Gets or sets radio button text."), Category("Appearance"), DefaultValue("RadioButton")]
		public override string TextLeft
		{
			get
			{
				return m_radioButton.Text;
			}
			set
			{
				m_radioButton.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets radio button value.
		/// </summary>
		[Description("Gets or sets radio button value."), Category("Appearance"), DefaultValue(true)]
		public override bool Checked
		{
			get
			{
				return m_radioButton.Checked;
			}
			set
			{
				// An unchanged value raises nothing, so clearing a sibling that is already
				// unchecked does not cascade further.
				if (m_radioButton.Checked != value)
				{
					m_radioButton.Checked = value;
				}
			}
		}

		#endregion

		#region IAxComboBox Members

		/// <summary>
		/// Gets collection of values to display in combo box.
		/// </summary>
		[Description("Represents the items in the control"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public UIComboBoxItemCollection Items
		{
			get
			{
				return m_comboBox.Items;
			}
		}

		/// <summary>
		/// Gets or sets data value from specified data member.
		/// </summary>
		[Bindable(BindableSupport.Yes), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SelectedValue
		{
			get
			{
				return m_comboBox.SelectedValue;
			}
			set
			{
				m_comboBox.SelectedValue = value;
			}
		}

		/// <summary>
		/// Gets or sets selected combo box item.
		/// </summary>
		[Browsable(false), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UIComboBoxItem SelectedItem
		{
			get
			{
				return m_comboBox.SelectedItem;
			}
			set
			{
				m_comboBox.SelectedItem = value;
			}
		}

		/// <summary>
		/// Gets or sets the index of selected combo box item.
		/// </summary>
		[Browsable(false), DefaultValue(-1)]
		public int SelectedIndex
		{
			get
			{
				return m_comboBox.SelectedIndex;
			}
			set
			{
				m_comboBox.SelectedIndex = value;
			}
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Label control text has changed.
		/// </summary>
		private void m_label_TextChanged(object sender, EventArgs e)
		{
			HideLabelIfEmpty(m_label);
		}

		/// <summary>
		/// Radio button selection has changed.
		/// </summary>
		public override void OnCheckedChanged(object sender, EventArgs e)
		{
			// Siblings are cleared before listeners are notified, so they never see two checked
			// options.
			SyncSibilings();
			base.OnCheckedChanged(sender, e);
		}

		#endregion
	}
}
