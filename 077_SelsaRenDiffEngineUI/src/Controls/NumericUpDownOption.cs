using System;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace SelsaRen.DiffEngine.UI.Controls
{
    /// <summary>
    /// An option switched on by a check box whose value is a number in a range, e.g. the
    /// similarity threshold of renamed column detection. Both are bound to the options object by
    /// property name, as BooleanOption binds its one value.
    /// </summary>
    internal class NumericUpDownOption : Option
    {
        private readonly CheckEdit chkOption = new CheckEdit();
        private readonly Label lblValue = new Label();
        private readonly DiffNumericUpDown numValue = new DiffNumericUpDown();
        private readonly string m_checkOptionName;
        private readonly string m_valueOptionName;
        private readonly object m_options;
        private readonly bool m_defaultChecked;
        private readonly int m_defaultValue;
        private bool m_isLoading;

        public NumericUpDownOption(string text, string checkOptionName, string valueOptionName, object options, bool defaultChecked,
            string valueText, int minimum, int maximum, int defaultValue, string description, OptionsChangedEvent optionsChangedCallback)
        {
            m_checkOptionName = checkOptionName;
            m_valueOptionName = valueOptionName;
            m_options = options;
            m_defaultChecked = defaultChecked;
            m_defaultValue = defaultValue;

            chkOption.Text = text;
            chkOption.AutoSize = true;
            chkOption.Location = new System.Drawing.Point(0, 0);
            lblValue.Text = valueText;
            lblValue.AutoSize = true;
            lblValue.Location = new System.Drawing.Point(20, 24);
            numValue.Minimum = minimum;
            numValue.Maximum = maximum;
            numValue.Value = defaultValue;
            numValue.Location = new System.Drawing.Point(20 + lblValue.PreferredWidth + 6, 22);
            numValue.Width = 60;
            Controls.Add(chkOption);
            Controls.Add(lblValue);
            Controls.Add(numValue);
            Height = 48;
            Width = 600;
            new ToolTip().SetToolTip(chkOption, description);

            chkOption.CheckedChanged += OnValueChanged;
            numValue.ValueChanged += OnValueChanged;
            if (optionsChangedCallback != null)
                OptionsChanged += optionsChangedCallback;
        }

        public override void LoadOptions(bool dontChangeDirty)
        {
            m_isLoading = dontChangeDirty;
            object value = Get(m_checkOptionName);
            if (value != null)
                chkOption.Checked = (bool)value;
            value = Get(m_valueOptionName);
            if (value != null)
                numValue.Value = Math.Max(numValue.Minimum, Math.Min(numValue.Maximum, Convert.ToDecimal(value)));
            numValue.Enabled = chkOption.Checked;
            m_isLoading = false;
        }

        public override void SaveOptions()
        {
            Set(m_checkOptionName, chkOption.Checked);
            PropertyInfo pi = m_options.GetType().GetProperty(m_valueOptionName);
            if (pi != null)
                pi.SetValue(m_options, Convert.ChangeType(numValue.Value, pi.PropertyType), null);
        }

        public override void SetDefault()
        {
            chkOption.Checked = m_defaultChecked;
            numValue.Value = m_defaultValue;
        }

        private object Get(string name)
        {
            PropertyInfo pi = m_options.GetType().GetProperty(name);
            return pi != null ? pi.GetValue(m_options, null) : null;
        }

        private void Set(string name, object value)
        {
            PropertyInfo pi = m_options.GetType().GetProperty(name);
            if (pi != null)
                pi.SetValue(m_options, value, null);
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            numValue.Enabled = chkOption.Checked;
            if (!m_isLoading)
                OptionsChanged?.Invoke();
        }
    }
}
