// Stand-in for the DevExpress radio group editor: a panel of WinForms radio buttons, one per item, with the index of the checked one.
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public class RadioGroup : FlowLayoutPanel
    {
        private int m_selectedIndex = -1;

        public RadioGroup()
        {
            Properties.Items.Changed = Rebuild;
        }

        public RepositoryItemRadioGroup Properties { get; } = new RepositoryItemRadioGroup();
        public IStyleController StyleController { get; set; }
        public bool AutoSizeInLayoutControl { get; set; }
        public event EventHandler SelectedIndexChanged;

        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set
            {
                if (m_selectedIndex == value)
                    return;
                m_selectedIndex = value;
                for (int i = 0; i < Controls.Count; i++)
                    ((RadioButton)Controls[i]).Checked = i == value;
                SelectedIndexChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Rebuild()
        {
            Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                var button = new RadioButton { Text = item.Description, AutoSize = true };
                button.CheckedChanged += (s, e) =>
                {
                    if (((RadioButton)s).Checked)
                        SelectedIndex = Controls.IndexOf((Control)s);
                };
                Controls.Add(button);
            }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class RadioGroupItem
    {
        public RadioGroupItem(object value, string description)
        {
            Value = value;
            Description = description;
        }

        public object Value { get; set; }
        public string Description { get; set; }
    }

    public class RadioGroupItemCollection : Collection<RadioGroupItem>
    {
        internal Action Changed;

        public void AddRange(RadioGroupItem[] items)
        {
            foreach (var item in items)
                Items.Add(item);
            Changed?.Invoke();
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemRadioGroup : RepositoryItem
    {
        public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
        public HorzAlignment GlyphAlignment { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
    }
}
