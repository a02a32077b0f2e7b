using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    /// <summary>
    /// The strip a configuration screen shows over its settings while they hold unapplied changes:
    /// a message and the Apply and Cancel buttons.
    /// </summary>
    public class ApplyCancelBar : XtraUserControl
    {
        private readonly LabelControl m_caption = new LabelControl { Dock = DockStyle.Fill, AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
        private readonly SimpleButton m_apply = new SimpleButton { Dock = DockStyle.Right, Width = 75 };
        private readonly SimpleButton m_cancel = new SimpleButton { Dock = DockStyle.Right, Width = 75 };

        public event Action ApplyClick;
        public event Action CancelClick;

        public ApplyCancelBar()
        {
            m_apply.Text = "Apply";
            m_cancel.Text = "Cancel";
            m_apply.Click += (s, e) => ApplyClick?.Invoke();
            m_cancel.Click += (s, e) => CancelClick?.Invoke();
            Controls.Add(m_caption);
            Controls.Add(m_apply);
            Controls.Add(m_cancel);
        }

        public string Caption
        {
            get => m_caption.Text;
            set => m_caption.Text = value;
        }
    }
}
