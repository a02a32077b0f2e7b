/*
 * Builds a one-row control from a left label, an integer up-down, a right label and an info-tip,
 * and exposes the up-down and both labels through forwarding properties and events. The public
 * properties read and write the child controls directly, so the control keeps no value state of
 * its own. Whenever the up-down's value changes, it gains or loses focus, or it is clicked, the
 * right label and the up-down are passed to AxControl.FormatSpacesCharactersLabel. Each change to
 * the right label's text passes that label to AxControl.HideLabelIfEmpty.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Integer-up-down with a label and info-tips.
    /// </summary>
    public partial class AxLabelIntUpDown : AxControl, Interfaces.IAxLabelLeft, Interfaces.IAxLabelRight, Interfaces.IAxIntUpDown
    {
        /// <summary>
        ///Initializes a new instance of the AxLabelIntUpDown class. 
        ///</summary>  
        public AxLabelIntUpDown()
        {
            InitializeComponent();
            // Scales the designer width by the DPI ratio and truncates it to an int. The
            // IntUpDownWidth setter also grows the whole control by the difference. For example, a
            // width of 50 at ratio 1.5 gives 75, so Width grows by 25.
            m_intUpDown.Width = this.IntUpDownWidth = (int)(this.IntUpDownWidth * GetDPIRatio());
            // The designer sets the right label's text before it attaches the TextChanged handler,
            // so that text never reaches the handler and has to be handled here once.
            AxControl.HideLabelIfEmpty(m_labelRight);
        }

        /// <summary>
        /// Occurs when the integer up-down or one of the labels is left.
        /// </summary>
        public event System.EventHandler Leave
        {
            // A handler is added to all three child controls, so it can run once for each child
            // that is left, and its sender is that child rather than this control.
            add
            {
                this.IntUpDown.Leave += value;
                this.LabelLeft.Leave += value;
                this.LabelRight.Leave += value;
            }
            remove
            {
                this.IntUpDown.Leave -= value;
                this.LabelLeft.Leave -= value;
                this.LabelRight.Leave -= value;
            }
        }

        /// <summary>
        /// Only the up-down raises this event; the labels are not involved.
        /// </summary>
        public event System.EventHandler ValueChanged
        {
            add
            {
                this.IntUpDown.ValueChanged += value;
            }
            remove
            {
                this.IntUpDown.ValueChanged -= value;
            }
        }

        /// <summary>
        /// As with Leave, a click on any of the three children reaches the handler, with that child
        /// as sender.
        /// </summary>
        public event System.Windows.Forms.MouseEventHandler MouseClick
        {
            add
            {
                this.IntUpDown.MouseClick += value;
                this.LabelLeft.MouseClick += value;
                this.LabelRight.MouseClick += value;
            }
            remove
            {
                this.IntUpDown.MouseClick -= value;
                this.LabelLeft.MouseClick -= value;
                this.LabelRight.MouseClick -= value;
            }
        }

        /// <summary>
        /// Gets the left label.
        /// </summary>
        public Label LabelLeft
        {
            get
            {
                return m_label;
            }
        }

        /// <summary>
        /// Gets the right label.
        /// </summary>
        public Label LabelRight
        {
            get
            {
                return m_labelRight;
            }
        }

        /// <summary>
        /// Gets integer up-down.
        /// </summary>
        public Janus.Windows.GridEX.EditControls.IntegerUpDown IntUpDown
        {
            get
            {
                return m_intUpDown;
            }
        }

        /// <summary>
        /// Gets or sets the text of the left label.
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
        /// Gets or sets the right text of the label.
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
        /// Gets or sets the value.
        /// </summary>
        [Description("Gets or sets value.")]
        [Category("Appearance")]
        [DefaultValue(10)]
        public int Value
        {
            get
            {
                return m_intUpDown.Value;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected. With Minimum 0 and Maximum
                // 100, setting 150 stores 100 and setting -5 stores 0.
                if (value < m_intUpDown.Minimum)
                {
                    value = m_intUpDown.Minimum;
                }
                if (value > m_intUpDown.Maximum)
                {
                    value = m_intUpDown.Maximum;
                }
                m_intUpDown.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        [Description("Gets or sets minimum.")]
        [Category("Appearance")]
        [DefaultValue(0)]
        public int Minimum
        {
            get
            {
                return m_intUpDown.Minimum;
            }
            set
            {
                m_intUpDown.Minimum = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        [Description("Gets or sets maximum.")]
        [Category("Appearance")]
        [DefaultValue(100)]
        public int Maximum
        {
            get
            {
                return m_intUpDown.Maximum;
            }
            set
            {
                m_intUpDown.Maximum = value;
            }
        }

        /// <summary>
        /// Gets or sets the intUpDown width.
        /// </summary>
        [Description("Gets or intUpDown width.")]
        [Category("Appearance")]
        [DefaultValue(40)]
        public int IntUpDownWidth
        {
            get
            {
                return m_intUpDown.Width;
            }
            set
            {
                // Keeps the width of the other columns unchanged by resizing the control by the
                // same amount as the up-down. Going from 50 to 40 shrinks Width by 10.
                Width += (value - m_intUpDown.Width);
                m_intUpDown.Width = value;
            }
        }

        private void m_labelRight_TextChanged(object sender, System.EventArgs e)
        {
            AxControl.HideLabelIfEmpty(m_labelRight);
        }

        /// <summary>
        /// The designer wires this handler to the up-down's ValueChanged, Enter and Leave events,
        /// so the right label is reformatted on each of them.
        /// </summary>
        private void m_intUpDown_ValueChanged(object sender, System.EventArgs e)
        {
            AxControl.FormatSpacesCharactersLabel(LabelRight, m_intUpDown);
        }

        /// <summary>
        /// Reformats on click as well, so a value changed by the spin buttons is also reflected in
        /// the right label.
        /// </summary>
        private void m_intUpDown_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            AxControl.FormatSpacesCharactersLabel(LabelRight, m_intUpDown);
        }
    }
}
