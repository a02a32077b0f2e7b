// Stand-in for the DevExpress checked list box (XtraEditors, not served by NuGet): a WinForms CheckedListBox whose items carry a value
// and a description; the check change is reported after it has taken effect, as the DevExpress control does.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class CheckedListBoxControl : CheckedListBox, System.ComponentModel.ISupportInitialize
    {
        private bool m_syncing;

        public void BeginInit() { }
        public void EndInit() { }
        private object m_dataSource;

        public CheckedListBoxControl()
        {
            CheckOnClick = true;
            Items = new CheckedListBoxItemCollection(this);
            Appearance = new AppearanceObject(this);
        }

        /// <summary>Lists the rows of the source, one item each.</summary>
        public new object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                Items.Clear();
                if (value is System.Collections.IEnumerable rows)
                    foreach (object row in rows)
                        Items.Add(new CheckedListBoxItem(row));
            }
        }

        public new CheckedListBoxItemCollection Items { get; }
        public AppearanceObject Appearance { get; }
        public IStyleController StyleController { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public bool IncrementalSearch { get; set; }
        public bool ItemAutoHeight { get; set; }
        public bool ShowFocusRect { get; set; } = true;
        public new int ItemHeight { get; set; }
        /// <summary>Kept as set: the list always lets a click select, so that a click can check an item.</summary>
        public new SelectionMode SelectionMode { get; set; }

        public new IEnumerable<CheckedListBoxItem> CheckedItems => Items.Where(i => i.CheckState == CheckState.Checked);
        public int CheckedItemsCount => CheckedItems.Count();

        public new event Controls.ItemCheckEventHandler ItemCheck;

        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            if (m_syncing || ice.Index < 0 || ice.Index >= Items.Count)
                return;
            Items.ElementAt(ice.Index).SetState(ice.NewValue);
            int index = ice.Index;
            CheckState state = ice.NewValue;
            // raised once the change has taken effect, so a handler may rebuild the list
            BeginInvoke(new Action(() => ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(index, state))));
        }

        public void UnCheckAll()
        {
            foreach (var item in Items)
                item.CheckState = CheckState.Unchecked;
        }

        internal void RaiseValidated() => OnValidated(EventArgs.Empty);

        internal void Rebuild()
        {
            m_syncing = true;
            try
            {
                base.Items.Clear();
                foreach (var item in Items)
                    base.Items.Add(item, item.CheckState);
            }
            finally
            {
                m_syncing = false;
            }
        }

        internal void SyncState(CheckedListBoxItem item)
        {
            int index = Items.IndexOf(item);
            if (index < 0 || index >= base.Items.Count)
                return;
            m_syncing = true;
            try
            {
                SetItemCheckState(index, item.CheckState);
            }
            finally
            {
                m_syncing = false;
            }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
    {
        private readonly CheckedListBoxControl m_owner;

        public CheckedListBoxItemCollection() { }
        internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { m_owner = owner; }

        /// <summary>The item whose value is the given object.</summary>
        public CheckedListBoxItem this[object value] => this.FirstOrDefault(i => Equals(i.Value, value));

        public void AddRange(CheckedListBoxItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public List<object> GetCheckedValues() => this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();

        protected override void InsertItem(int index, CheckedListBoxItem item)
        {
            if (m_owner != null)
                item.Owner = m_owner;
            base.InsertItem(index, item);
            m_owner?.Rebuild();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            m_owner?.Rebuild();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            m_owner?.Rebuild();
        }
    }

    public class CheckedListBoxItem
    {
        private CheckState m_checkState;

        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) { Value = value; }
        public CheckedListBoxItem(object value, string description) { Value = value; Description = description; }
        public CheckedListBoxItem(object value, string description, CheckState checkState) : this(value, description) { m_checkState = checkState; }
        public CheckedListBoxItem(object value, bool isChecked) { Value = value; m_checkState = isChecked ? CheckState.Checked : CheckState.Unchecked; }

        public object Value { get; set; }
        public string Description { get; set; }
        internal CheckedListBoxControl Owner { get; set; }

        public CheckState CheckState
        {
            get { return m_checkState; }
            set { m_checkState = value; Owner?.SyncState(this); }
        }

        internal void SetState(CheckState state) { m_checkState = state; }

        public override string ToString() => Description ?? Value?.ToString() ?? string.Empty;
    }

    public class ItemCheckEventArgs : EventArgs
    {
        public ItemCheckEventArgs(int index, CheckState state) { Index = index; State = state; }
        public int Index { get; }
        public CheckState State { get; }
    }

    public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);
}
