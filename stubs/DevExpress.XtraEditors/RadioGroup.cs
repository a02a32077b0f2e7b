// Stand-in for the DevExpress radio group editor: a panel of WinForms radio buttons, one per item, with the index of the checked one.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum RadioGroupItemsLayout { Default, Column, Flow }

    public class RadioGroup : FlowLayoutPanel, BaseEdit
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
        public event EventHandler EditValueChanged;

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
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The checked item's value; setting a value checks the item that holds it.</summary>
        public object EditValue
        {
            get { return m_selectedIndex >= 0 && m_selectedIndex < Properties.Items.Count ? Properties.Items[m_selectedIndex].Value : null; }
            set { SelectedIndex = Properties.Items.ToList().FindIndex(i => Equals(i.Value, value)); }
        }

        private void Rebuild()
        {
            object value = EditValue;
            Controls.Clear();
            foreach (RadioGroupItem item in Properties.Items)
            {
                var button = new RadioButton { Text = item.Description, AutoSize = true, Enabled = item.Enabled };
                button.CheckedChanged += (s, e) =>
                {
                    if (((RadioButton)s).Checked)
                        SelectedIndex = Controls.IndexOf((Control)s);
                };
                Controls.Add(button);
            }
            if (value != null)
            {
                m_selectedIndex = -1;
                EditValue = value;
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

        public RadioGroupItem(object value, string description, bool enabled, object tag) : this(value, description)
        {
            Enabled = enabled;
            Tag = tag;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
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
        public bool AllowMouseWheel { get; set; } = true;
        public HorzAlignment GlyphAlignment { get; set; }
        public RadioGroupItemsLayout ItemsLayout { get; set; }
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        /// <summary>The number of columns the items are laid out in (0: one row).</summary>
        public int Columns { get; set; }
    }
}
