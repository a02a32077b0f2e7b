using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;
using Janus.Windows.GridEX.EditControls;

namespace SelsaRen.Common.Formatting.UI.Controls
{
	/// <summary>
	/// Represents custom Radio button and Text box.
	/// </summary>
	public partial class AxRadioButtonEditBox : AxControl, IAxRadioButton, IAxCheckable,
	                                            IAxLabelRight, IAxEditBox
	{
		/// <summary>
		/// Initializes a new instance of the AxRadioButtonEditBox class.
		/// </summary>
		public AxRadioButtonEditBox()
		{
			InitializeComponent();

			// The label text is set before TextChanged is wired in the designer, so the initial
			// text is checked here.
			HideLabelIfEmpty(m_label);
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
		/// Gets text box control.
		/// </summary>
		public EditBox EditBox
		{
			get
			{
				return m_editBox;
			}
		}

		/// <summary>
		/// Synchronizes radio button value with its siblings.
		/// </summary>
		public void SyncSibilings()
		{
			// Only a checked control clears siblings, and siblings that are not radio options are
			// skipped.
			if (Checked)
				foreach (AxControl axControl in Sibilings)
				{
					IAxRadioButton radioSibiling = axControl as IAxRadioButton;
					if (radioSibiling != null)
						radioSibiling.Checked = false;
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
				// An unchanged value raises nothing, so clearing siblings does not cascade.
				if (m_radioButton.Checked != value)
				{
					m_radioButton.Checked = value;
				}
			}
		}

		#endregion

		#region IAxTextBox Members

		public event EventHandler TextChanged
		{
			add
			{
				// This hides Control.TextChanged: through this type it reports edit box changes,
				// and through a Control reference it reports this control's own Text.
				EditBox.TextChanged += value;
			}
			remove
			{
				EditBox.TextChanged -= value;
			}
		}

		public event KeyEventHandler KeyDown
		{
			add
			{
				// Handlers attach to the edit box, so the sender is the edit box and keys pressed
				// on the radio button are not reported.
				EditBox.KeyDown += value;
			}
			remove
			{
				EditBox.KeyDown -= value;
			}
		}

		/// <summary>
		/// Gets or sets value.
		/// </summary>
		[Description("Gets or sets value."), Category("Appearance"), DefaultValue("")]
		public string Value
		{
			get
			{
				return m_editBox.Text;
			}
			set
			{
				// The designer sets MaxLength to 1 on the edit box.
				m_editBox.Text = value;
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
			// Siblings are cleared before listeners are notified.
			SyncSibilings();
			base.OnCheckedChanged(sender, e);
		}

		#endregion
	}
}
