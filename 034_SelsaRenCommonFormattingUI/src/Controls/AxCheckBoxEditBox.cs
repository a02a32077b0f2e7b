using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Checkbox and editbox user control.
    /// </summary>
    public partial class AxCheckBoxEditBox : AxControl, IAxCheckBox, IAxEditBox
    {
        /// <summary>
        /// Occurs when the text property value has changed.
        /// </summary>
        public event EventHandler TextChanged
        {
            // Handlers are attached to the edit box, so they fire when Value changes rather than
            // when this control's own Text changes, and the sender they receive is the edit box.
            add => EditBox.TextChanged += value;
            remove => EditBox.TextChanged -= value;
        }

        /// <summary>
        /// Occurs when a key is pressed while the control has focus.
        /// </summary>
        public event KeyEventHandler KeyDown
        {
            // Handlers are attached to the edit box and receive it as sender; keys pressed while
            // the checkbox has focus do not raise this event.
            add => EditBox.KeyDown += value;
            remove => EditBox.KeyDown -= value;
        }

        /// <summary>
        /// Correct checkbox size to prevent size not constant when is applied another font.
        /// Called when text property value in the checkbox or checked value in checkbox is changed.
        /// </summary>
        public void CorrectCheckBoxSize()
        {
            // Get width to reset into the same size
            int width = CheckBoxManualWidth;

            // Reset
            CheckBoxManualWidth = width;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AxCheckBoxEditBox()
        {
            InitializeComponent();

            // The designer sets the label text before it attaches the TextChanged handler, so the
            // initial text has to be checked here.
            HideLabelIfEmpty(m_label);

            m_checkBox.CheckedChanged += OnCheckedChanged;
        }

        /// <summary>
        /// Gets the control checkbox.
        /// </summary>
        public Control CheckableControl => CheckBox;

        /// <summary>
        /// Gets the control label.
        /// </summary>
        public Label LabelRight => m_label;

        /// <summary>
        /// Gets the control checkbox.
        /// </summary>
        public Janus.Windows.EditControls.UICheckBox CheckBox => m_checkBox;

        /// <summary>
        /// Gets the control editbox.
        /// </summary>
        public Janus.Windows.GridEX.EditControls.EditBox EditBox => m_editBox;

        [Description("Gets or sets text.")]
        [Category("Appearance")]
        [DefaultValue("label")]
        public string TextRight
        {
            get => m_label.Text;
            set => m_label.Text = value;
        }

        [Description("Gets or sets checkbox text.")]
        [Category("Appearance")]
        [DefaultValue("CheckBox")]
        public override string TextLeft
        {
            get => m_checkBox.Text;
            set => m_checkBox.Text = value;
        }

        [Description("Gets or sets checkbox value.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public override bool Checked
        {
            get => m_checkBox.Checked;
            set
            {
                // Assigning the same value does nothing, so OnCheckedChanged is only called on a
                // real change.
                if (m_checkBox.Checked != value)
                {
                    m_checkBox.Checked = value;
                }
            }
        }

        [Description("Gets or sets value.")]
        [Category("Appearance")]
        [DefaultValue("")]
        public string Value
        {
            get => m_editBox.Text;
            // The edit box has MaxLength 1, so typing is limited to a single character.
            set => m_editBox.Text = value;
        }

        [Description("Gets or CheckBox width.")]
        [Category("Appearance")]
        [DefaultValue(80)]
        public int CheckBoxManualWidth
        {
            get => m_checkBox.Width;
            set => m_checkBox.Width = value;
        }

        #region Event handling

        private void m_label_TextChanged(object sender, EventArgs e)
        {
            HideLabelIfEmpty(m_label);
        }

        private void m_checkBox_TextChanged(object sender, EventArgs e)
        {
            // The current width is assigned again, so the checkbox keeps the same size.
            CorrectCheckBoxSize();
        }

        private void m_checkBox_MouseClick(object sender, MouseEventArgs e)
        {
            // A right-click toggles the box, and left-clicks are left to the checkbox itself.
            // Setting Checked raises CheckedChanged, which reaches OnCheckedChanged through the
            // constructor subscription.
            if (e.Button == MouseButtons.Right)
            {
                if (m_checkBox.Checked)
                    m_checkBox.Checked = false;
                else
                    m_checkBox.Checked = true;
            }
        }
        #endregion
    }
}
