using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
    /// <summary>
    /// Which version a login links to: the latest one (first choice) or a label typed or picked in the label box (second choice).
    /// </summary>
    internal class GetVersion : XtraUserControl
    {
        internal RadioGroup radioGroup1;
        internal ComboBoxEdit cmbLabel;

        public GetVersion()
        {
            radioGroup1 = new RadioGroup { Location = new Point(0, 0), Size = new Size(480, 48) };
            radioGroup1.Properties.Items.Add(new RadioGroupItem(0, "Latest version"));
            radioGroup1.Properties.Items.Add(new RadioGroupItem(1, "Label"));
            cmbLabel = new ComboBoxEdit { Location = new Point(20, 52), Size = new Size(440, 20), Enabled = false };
            radioGroup1.SelectedIndex = 0;
            radioGroup1.SelectedIndexChanged += (s, e) => cmbLabel.Enabled = radioGroup1.SelectedIndex == 1;
            Controls.Add(radioGroup1);
            Controls.Add(cmbLabel);
        }

        /// <summary>
        /// The login control the picker belongs to.
        /// </summary>
        public Control ParentControl { get; set; }
    }
}
