using System;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.EditControls;
using SelsaRen.Common.Formatting.UI.Controls.Interfaces;

namespace SelsaRen.Common.Formatting.UI.Controls
{
    /// <summary>
    /// Checkbox and combobox user control.
    /// </summary>
    public class AxCheckBoxComboBox : AxControl, IAxCheckBox, IAxComboBox, IAxLabelRight
    {
        private readonly UICheckBox m_checkBox;
        private readonly UIComboBox m_comboBox;
        private readonly Label m_label;
        private readonly AxInfoTip m_infoTip;

        /// <summary>
        /// Occurs when the selected value has changed.
        /// </summary>
        public event EventHandler SelectedValueChanged
        {
            add => ComboBox.SelectedValueChanged += value;
            remove => ComboBox.SelectedValueChanged -= value;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public AxCheckBoxComboBox()
        {
            m_checkBox = new UICheckBox();
            m_comboBox = new UIComboBox();
            m_label = new Label();
            m_infoTip = new AxInfoTip();
            SuspendLayout();
            m_checkBox.AutoSize = true;
            m_checkBox.BackColor = System.Drawing.Color.White;
            m_checkBox.Dock = DockStyle.Left;
            m_checkBox.Name = "m_checkBox";
            m_checkBox.Text = "CheckBox";
            m_comboBox.Dock = DockStyle.Fill;
            m_comboBox.Name = "m_comboBox";
            m_label.AutoSize = true;
            m_label.BackColor = System.Drawing.Color.White;
            m_label.Dock = DockStyle.Right;
            m_label.Name = "m_label";
            m_label.Text = "label";
            m_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            m_label.TextChanged += (sender, e) => HideLabelIfEmpty(m_label);
            m_infoTip.AutoSize = true;
            m_infoTip.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_infoTip.BackColor = System.Drawing.Color.White;
            m_infoTip.Dock = DockStyle.Right;
            m_infoTip.MinimumSize = new System.Drawing.Size(31, 16);
            m_infoTip.Name = "m_infoTip";
            m_infoTip.Padding = new Padding(12, 0, 0, 0);
            Controls.Add(m_comboBox);
            Controls.Add(m_checkBox);
            Controls.Add(m_label);
            Controls.Add(m_infoTip);
            BackColor = System.Drawing.Color.White;
            Margin = new Padding(0);
            MaximumSize = new System.Drawing.Size(0, 22);
            MinimumSize = new System.Drawing.Size(0, 22);
            Name = "AxCheckBoxComboBox";
            Size = new System.Drawing.Size(232, 22);
            ResumeLayout(false);
            PerformLayout();

            HideLabelIfEmpty(m_label);
            m_checkBox.CheckedChanged += OnCheckedChanged;
        }

        /// <summary>
        /// Gets the control checkbox.
        /// </summary>
        public Control CheckableControl => CheckBox;

        /// <summary>
        /// Gets the control checkbox.
        /// </summary>
        public UICheckBox CheckBox => m_checkBox;

        /// <summary>
        /// Gets the control combobox.
        /// </summary>
        public UIComboBox ComboBox => m_comboBox;

        /// <summary>
        /// Gets the control label.
        /// </summary>
        public Label LabelRight => m_label;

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
            set => m_checkBox.Checked = value;
        }

        [Description("Gets or sets the selected value.")]
        [Category("Appearance")]
        public object SelectedValue
        {
            get => m_comboBox.SelectedValue;
            set => m_comboBox.SelectedValue = value;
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
