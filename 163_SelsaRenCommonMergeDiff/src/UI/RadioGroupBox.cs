/*
 * Group box that exposes the checked radio button as an integer parsed from its Tag. Radios added
 * directly to it get a CheckedChanged handler that records the tag and raises SelectedChanged.
 * Setting Selected checks the matching radio, so it notifies through that same path whenever that
 * radio was not already checked.
 */
using System.Linq;

namespace SelsaRen.Common.MergeDiff.UI
{
    public class RadioGroupBox : System.Windows.Forms.GroupBox
    {
        private int _selected;
        public int Selected
        {
            get => _selected;
            set
            {
                int tag = 0;
                // Matches only radios whose Tag parses as an int equal to value; with no match the
                // call is ignored and nothing changes.
                System.Windows.Forms.RadioButton chkRadio = Controls
                    .OfType<System.Windows.Forms.RadioButton>()
                    .FirstOrDefault(radio => radio.Tag != null &&
                        int.TryParse(radio.Tag.ToString(), out tag) && tag == value);
                if (chkRadio != null)
                {
                    chkRadio.Checked = true;
                    _selected = tag;
                }
            }
        }

        /// <summary>
        /// The empty delegate lets the event be raised without a null check.
        /// </summary>
        public event System.EventHandler SelectedChanged = delegate { };

        protected override void OnControlAdded(System.Windows.Forms.ControlEventArgs e)
        {
            base.OnControlAdded(e);

            System.Windows.Forms.RadioButton radio = e.Control as System.Windows.Forms.RadioButton;
            // Only direct child radios are hooked; radios nested inside other containers are not
            // tracked.
            if (radio != null)
                radio.CheckedChanged += radioButton_CheckedChanged;
        }

        private void radioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton radio = (System.Windows.Forms.RadioButton)sender;
            int tag = 0;
            if (radio.Checked && radio.Tag != null && int.TryParse(radio.Tag.ToString(), out tag))
            {
                _selected = tag;
                SelectedChanged(this, new System.EventArgs());
            }
        }
    }
}
