// Stand-in for the DevExpress CheckButton (XtraEditors, not served by NuGet): a SimpleButton that stays down while checked
using System;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public class CheckButton : SimpleButton
    {
        private bool m_checked;

        public event EventHandler CheckedChanged;
        public bool AllowFocus { get; set; } = true;
        public int GroupIndex { get; set; } = -1;

        public bool Checked
        {
            get => m_checked;
            set
            {
                if (m_checked == value)
                    return;
                m_checked = value;
                FlatStyle = value ? System.Windows.Forms.FlatStyle.Flat : System.Windows.Forms.FlatStyle.Standard;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }
    }
}
