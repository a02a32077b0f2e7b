using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Radio button with an info-tip.
    /// </summary>
    public partial class AxRadioButton : AxControl, Interfaces.IAxRadioButton, Interfaces.IAxCheckable
    {
        /// <summary>
        ///Initializes a new instance of the AxRadioButton class. 
        ///</summary> 
        public AxRadioButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the wrapped radio button control.
        /// </summary>
        public RadioButton RadioButton
        {
            get
            {
                return m_radioButton;
            }
        }

        /// <summary>
        /// Sync checkable radio buttons sibilings.
        /// </summary>
        public void SyncSibilings()
        {
            //Take care for any sibiling radio buttons in the same panel
            if (Checked == true)
            {
                // Runs only while this button is checked, so unchecking one never touches its
                // siblings. Siblings that are not IAxRadioButton are skipped.
                foreach (AxControl control in Sibilings)
                {
                    Interfaces.IAxRadioButton radioButton = control as Interfaces.IAxRadioButton;
                    if (radioButton != null)
                    {
                        // An AxRadioButton sibling runs its own OnCheckedChanged here. Because it
                        // is now unchecked, its SyncSibilings does nothing, so the clearing stops
                        // after one level.
                        radioButton.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Gets checkable control.
        /// </summary>
        public Control CheckableControl
        {
            // Exposes the inner RadioButton, not this wrapper, as the control that holds the
            // checked state.
            get { return RadioButton; }
        }

        /// <summary>
        /// Gets or sets the text of the radio button.
        /// </summary>
        [Description("Gets or sets text.")]
        [Category("Appearance")]
        [DefaultValue("RadioButton")]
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
        /// Gets or sets the checked state of the radio button.
        /// </summary>
        [Description("Gets or sets value.")]
        [Category("Appearance")]
        [DefaultValue(true)]
        public override bool Checked
        {
            get
            {
                return m_radioButton.Checked;
            }
            set
            {
                // Acts only on a real change, so assigning the current state raises nothing and
                // leaves siblings as they are.
                if (m_radioButton.Checked != value)
                {
                    m_radioButton.Checked = value;
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="CheckedChanged" /> event.
        /// </summary>
        /// <param name="sender">The radio button.</param>
        /// <param name="e"><see cref="EventArgs" /> that contains the event data.</param>
        public override void OnCheckedChanged(object sender, EventArgs e)
        {
            //Unify the checked state for this and any sibiling radio
            SyncSibilings();

            //Call base logic
            base.OnCheckedChanged(sender, e);
        }
    }
}
