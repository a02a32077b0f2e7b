/*
 * Combines a checkbox, an integer up-down, a right-hand label and an info tip inside a table
 * layout to make one composite option row. Its public events hand each subscription on to the
 * child controls, so callers subscribe once. Its properties read and write those children
 * directly, and Value is clamped into Minimum..Maximum. The constructor scales the up-down width
 * by the DPI ratio and hides the label when it is empty. Value changes, focus enter and leave, and
 * clicks on the up-down reformat the right label through the base helper, and a right click on the
 * checkbox toggles it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Checkbox and int upDown user control.
    /// </summary>
    public partial class AxCheckBoxIntUpDown : AxControl, IAxCheckBox, IAxIntUpDown
    {
        /// <summary>
        /// Occurs when the control loses focus. 
        /// </summary>
        public event EventHandler Leave
        {
            // The same handler is attached to all three children, so it runs once for each child
            // that loses focus, including when focus moves from one child to another inside this
            // control.
            add
            {
                IntUpDown.Leave += value;
                CheckBox.Leave += value;
                LabelRight.Leave += value;
            }
            remove
            {
                IntUpDown.Leave -= value;
                CheckBox.Leave -= value;
                LabelRight.Leave -= value;
            }
        }

        /// <summary>
        /// Occurs when value property has changed.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add => IntUpDown.ValueChanged += value;
            remove => IntUpDown.ValueChanged -= value;
        }

        /// <summary>
        /// Occurs when the user clicks control.
        /// </summary>
        public event MouseEventHandler MouseClick
        {
            // The handler's sender is the child that was clicked, not this control, and checkbox
            // right clicks reach it as well as the toggle handler below.
            add 
            {
                IntUpDown.MouseClick += value;
                CheckBox.MouseClick += value;
                LabelRight.MouseClick += value;
            }
            remove
            {
                IntUpDown.MouseClick -= value;
                CheckBox.MouseClick -= value;
                LabelRight.MouseClick -= value;
            }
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
        public AxCheckBoxIntUpDown()
        {
            // Must run first, because the line below reads and resizes m_intUpDown, which is
            // created here.
            InitializeComponent();

            // Scales the designer width, for example 49 at a ratio of 1.25 gives 61 after the cast
            // truncates. The IntUpDownWidth setter also widens the whole control by the 12-pixel
            // difference.
            m_intUpDown.Width = IntUpDownWidth = (int)(IntUpDownWidth * GetDPIRatio());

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
        /// Gets the control int updown.
        /// </summary>
        public Janus.Windows.GridEX.EditControls.IntegerUpDown IntUpDown => m_intUpDown;

        [Description("Gets or sets text.")]
        [Category("Appearance")]
        [DefaultValue("label")]
        public string TextRight
        {
            get => m_label.Text;
            set => m_label.Text= value;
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
                // The child is written only when the state actually differs from the requested
                // value.
                if (m_checkBox.Checked != value)
                {
                    m_checkBox.Checked = value;
                }
            }
        }

        [Description("Gets or CheckBox width.")]
        [Category("Appearance")]
        [DefaultValue(80)]
        public int CheckBoxManualWidth
        {
            get => m_checkBox.Width;
            set => m_checkBox.Width = value;
        }

        [Description("Gets or sets value.")]
        [Category("Appearance")]
        [DefaultValue(10)]
        public int Value
        {
            get => m_intUpDown.Value;
            set
            {
                // Clamps out-of-range input instead of handing it to the up-down. With Minimum 0
                // and Maximum 100, 150 becomes 100 and -5 becomes 0. If Minimum exceeds Maximum,
                // the second check wins and Maximum is stored.
                if(value < m_intUpDown.Minimum)
                    value = m_intUpDown.Minimum;
                
                if(value > m_intUpDown.Maximum)
                    value = m_intUpDown.Maximum;

                m_intUpDown.Value = value;
            }
        }

        [Description("Gets or sets minimum.")]
        [Category("Appearance")]
        [DefaultValue(0)]
        public int Minimum
        {
            get => m_intUpDown.Minimum;
            set => m_intUpDown.Minimum = value;
        }

        [Description("Gets or sets maximum.")]
        [Category("Appearance")]
        [DefaultValue(100)]
        public int Maximum
        {
            get => m_intUpDown.Maximum;
            set => m_intUpDown.Maximum = value;
        }

        [Description("Gets or IntUpDown width.")]
        [Category("Appearance")]
        [DefaultValue(40)]
        public int IntUpDownWidth
        {
            get => m_intUpDown.Width;
            set
            {
                // The difference must be taken before the child is resized. Going from 49 to 60
                // widens the control by 11, so the other columns keep their space.
                this.Width += value - m_intUpDown.Width;
                m_intUpDown.Width = value;
            }
        }

        #region Event handling

        private void m_label_TextChanged(object sender, EventArgs e)
        {
            HideLabelIfEmpty(m_label);
        }

        /// <summary>
        /// Designer wiring also calls this on Enter and Leave, so the label is refreshed whenever
        /// focus arrives at or departs from the up-down.
        /// </summary>
        private void m_intUpDown_ValueChanged(object sender, EventArgs e)
        {
            FormatSpacesCharactersLabel(LabelRight, m_intUpDown);
        }

        private void m_intUpDown_MouseClick(object sender, MouseEventArgs e)
        {
            FormatSpacesCharactersLabel(LabelRight, m_intUpDown);
        }

        /// <summary>
        /// Reapplies the current width after the text changes, using CorrectCheckBoxSize.
        /// </summary>
        private void m_checkBox_TextChanged(object sender, EventArgs e)
        {
            CorrectCheckBoxSize();
        }

        private void m_checkBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Only the right button is handled here, and it flips the state. The change then goes
            // through CheckedChanged to OnCheckedChanged, which the constructor subscribed.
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
