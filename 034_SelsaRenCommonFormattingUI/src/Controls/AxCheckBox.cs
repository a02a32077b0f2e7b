using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Checkbox user control.
    /// </summary>
    public class AxCheckBox : AxControl, IAxCheckBox
    {
        private readonly Janus.Windows.EditControls.UICheckBox m_checkBox;
        private readonly AxInfoTip m_infoTip;

        /// <summary>
        /// Constructor.
        /// </summary>
        public AxCheckBox()
        {
            m_checkBox = new Janus.Windows.EditControls.UICheckBox();
            m_infoTip = new AxInfoTip();
            SuspendLayout();
            m_checkBox.AutoSize = true;
            m_checkBox.BackColor = System.Drawing.Color.White;
            m_checkBox.Dock = DockStyle.Left;
            m_checkBox.Name = "m_checkBox";
            m_checkBox.Text = "CheckBox";
            m_infoTip.AutoSize = true;
            m_infoTip.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_infoTip.BackColor = System.Drawing.Color.White;
            m_infoTip.Dock = DockStyle.Left;
            m_infoTip.MinimumSize = new System.Drawing.Size(31, 16);
            m_infoTip.Name = "m_infoTip";
            m_infoTip.Padding = new Padding(12, 0, 0, 0);
            Controls.Add(m_infoTip);
            Controls.Add(m_checkBox);
            BackColor = System.Drawing.Color.White;
            Margin = new Padding(0);
            MaximumSize = new System.Drawing.Size(0, 22);
            MinimumSize = new System.Drawing.Size(0, 22);
            Name = "AxCheckBox";
            Size = new System.Drawing.Size(232, 22);
            ResumeLayout(false);
            PerformLayout();

            m_checkBox.CheckedChanged += OnCheckedChanged;
        }

        /// <summary>
        /// Gets the control checkbox.
        /// </summary>
        public Control CheckableControl => CheckBox;

        /// <summary>
        /// Gets the control checkbox.
        /// </summary>
        public Janus.Windows.EditControls.UICheckBox CheckBox => m_checkBox;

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
            set => m_checkBox.Checked = value;
        }

        [Description("Gets or CheckBox width.")]
        [Category("Appearance")]
        [DefaultValue(80)]
        public int CheckBoxManualWidth
        {
            get => m_checkBox.Width;
            set => m_checkBox.Width = value;
        }
    }
}
