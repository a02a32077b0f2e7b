// Stand-in for the DevExpress SpinEdit settings (XtraEditors, not served by NuGet): the numeric up-down takes its range and decimals from its properties
using System;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        private decimal m_minValue;
        private decimal m_maxValue;
        private bool m_isFloatValue = true;

        public decimal MinValue { get { return m_minValue; } set { m_minValue = value; Changed?.Invoke(); } }
        public decimal MaxValue { get { return m_maxValue; } set { m_maxValue = value; Changed?.Invoke(); } }
        public bool IsFloatValue { get { return m_isFloatValue; } set { m_isFloatValue = value; Changed?.Invoke(); } }
        public decimal Increment { get; set; } = 1;
        public int EditValueChangedDelay { get; set; }
        public DevExpress.XtraEditors.Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
        /// <summary>Raised by the spin editors made from these settings when their value changes.</summary>
        public event EventHandler ValueChanged;
        internal void RaiseValueChanged(object editor) { ValueChanged?.Invoke(editor, EventArgs.Empty); }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class SpinEdit
    {
        public SpinEdit()
        {
            Maximum = int.MaxValue;
            Minimum = int.MinValue;
            Properties.Changed = () =>
            {
                DecimalPlaces = Properties.IsFloatValue ? 2 : 0;
                if (Properties.MinValue != 0 || Properties.MaxValue != 0)
                {
                    Minimum = Properties.MinValue;
                    Maximum = Math.Max(Properties.MaxValue, Properties.MinValue);
                }
            };
            ValueChanged += (s, e) => { EditValueChanged?.Invoke(this, EventArgs.Empty); Properties.RaiseValueChanged(this); };
        }

        public RepositoryItemSpinEdit Properties { get; } = new RepositoryItemSpinEdit();
        public IStyleController StyleController { get; set; }
        public event EventHandler EditValueChanged;

        public object EditValue
        {
            get { return Value; }
            set { Value = Math.Min(Maximum, Math.Max(Minimum, Convert.ToDecimal(value ?? 0m))); }
        }
    }
}
