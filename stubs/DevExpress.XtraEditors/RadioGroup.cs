// Stand-in for the DevExpress RadioGroup editor (XtraEditors, not served by NuGet): a flow panel of radio buttons whose value is the checked item's value
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) : this(value, description, true, null) { }
        public RadioGroupItem(object value, string description, bool enabled, object tag)
        {
            Value = value; Description = description; Enabled = enabled; Tag = tag;
        }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal event Action Changed;
        public void AddRange(RadioGroupItem[] items) { foreach (var i in items) Add(i); Changed?.Invoke(); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(); }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public int Columns { get; set; }
    }
}

namespace DevExpress.XtraEditors
{
    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public class RadioGroup : FlowLayoutPanel, BaseEdit
    {
        private int m_selectedIndex = -1;
        private bool m_building;

        public RadioGroup()
        {
            Properties.Items.Changed += Build;
            WrapContents = false;
        }

        public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();
        public IStyleController StyleController { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public event EventHandler SelectedIndexChanged;
        public event EventHandler EditValueChanged;

        public int SelectedIndex
        {
            get => m_selectedIndex;
            set
            {
                if (value == m_selectedIndex)
                    return;
                m_selectedIndex = value;
                var buttons = Controls.OfType<RadioButton>().ToList();
                m_building = true;
                for (var i = 0; i < buttons.Count; i++)
                    buttons[i].Checked = i == value;
                m_building = false;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object EditValue
        {
            get => m_selectedIndex >= 0 && m_selectedIndex < Properties.Items.Count ? Properties.Items[m_selectedIndex].Value : null;
            set
            {
                var index = Properties.Items.ToList().FindIndex(i => Equals(i.Value, value));
                SelectedIndex = index;
            }
        }

        private void Build()
        {
            var value = EditValue;
            m_building = true;
            Controls.Clear();
            for (var i = 0; i < Properties.Items.Count; i++)
            {
                var index = i;
                var button = new RadioButton { Text = Properties.Items[i].Description, Enabled = Properties.Items[i].Enabled, AutoSize = true };
                button.CheckedChanged += (s, e) =>
                {
                    if (!m_building && button.Checked)
                        SelectedIndex = index;
                };
                Controls.Add(button);
            }
            m_building = false;
            if (value != null)
                EditValue = value;
        }
    }
}
