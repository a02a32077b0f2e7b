// Stand-in for the DevExpress checked combo box (XtraEditors, not served by NuGet): a button edit whose drop-down is a checked list;
// the edit value is the checked values joined by the separator character.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public class CustomDisplayTextEventArgs : EventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class CheckedComboBoxItemCollection : Collection<CheckedListBoxItem>
    {
        public void Add(object value, bool isChecked) { Add(new CheckedListBoxItem(value, isChecked)); }
        public void Add(object value, string description, CheckState checkState, bool enabled) { Add(new CheckedListBoxItem(value, description, checkState)); }
        public void AddRange(CheckedListBoxItem[] items) { foreach (var item in items) Add(item); }
        public List<object> GetCheckedValues() => this.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public CheckedComboBoxItemCollection Items { get; } = new CheckedComboBoxItemCollection();
        public char SeparatorChar { get; set; } = ',';
        public event CustomDisplayTextEventHandler CustomDisplayText;
        public string SelectAllItemCaption { get; set; } = "(Select All)";
        public bool SelectAllItemVisible { get; set; } = true;
        public bool PopupSizeable { get; set; } = true;
        public System.Drawing.Size PopupFormMinSize { get; set; }
        public event ListBoxDrawItemEventHandler DrawListBoxItem;
        public event CloseUpEventHandler CloseUp;
        public string DisplayMember { get; set; }
        public int DropDownRows { get; set; } = 7;

        private object m_dataSource;

        /// <summary>Lists the rows of the source, one item each, described by the display member.</summary>
        public object DataSource
        {
            get => m_dataSource;
            set
            {
                m_dataSource = value;
                Items.Clear();
                if (value is System.Collections.IEnumerable rows)
                    foreach (object row in rows)
                        Items.Add(new CheckedListBoxItem(row, GetMember(row, DisplayMember)?.ToString()));
            }
        }

        public CheckedComboBoxItemCollection GetItems() => Items;

        internal static object GetMember(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member))
                return row;
            var property = System.ComponentModel.TypeDescriptor.GetProperties(row)[member];
            return property != null ? property.GetValue(row) : row;
        }

        internal void RaiseCloseUp(object sender, CloseUpEventArgs e) => CloseUp?.Invoke(sender, e);

        internal string GetDisplayText(object value)
        {
            var e = new CustomDisplayTextEventArgs(value, value?.ToString() ?? string.Empty);
            CustomDisplayText?.Invoke(this, e);
            return e.DisplayText;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class CheckedComboBoxEdit : ButtonEdit
    {
        private readonly ToolStripDropDown m_dropDown = new ToolStripDropDown { AutoClose = true };
        private readonly CheckedListBoxControl m_list = new CheckedListBoxControl { BorderStyle = BorderStyle.None, IntegralHeight = false };
        private bool m_filling;
        private DevExpress.XtraEditors.Popup.CheckedPopupContainerForm m_popupForm;
        private DevExpress.XtraEditors.Popup.BlobSimpleButtonType m_pressedButton;

        public CheckedComboBoxEdit() : this(new RepositoryItemCheckedComboBoxEdit())
        {
        }

        protected CheckedComboBoxEdit(RepositoryItemCheckedComboBoxEdit properties) : base(properties)
        {
            m_dropDown.Items.Add(new ToolStripControlHost(m_list) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty });
            m_list.ItemCheck += List_ItemCheck;
            m_dropDown.Closed += (s, e) =>
            {
                m_list.RaiseValidated();
                var args = new CloseUpEventArgs(EditValue) { PressedButton = m_pressedButton };
                m_pressedButton = DevExpress.XtraEditors.Popup.BlobSimpleButtonType.None;
                CloseUp?.Invoke(this, args);
                Properties.RaiseCloseUp(this, args);
            };
            Properties.ButtonClick += (s, e) => ShowPopup();
            ReadOnly = true;
        }

        /// <summary>The drop-down's list; its items are the editor's items.</summary>
        public CheckedListBoxControl InternalListBox => m_list;

        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;
        public event EventHandler Popup;
        /// <summary>Raised before the list opens.</summary>
        public event EventHandler BeforePopup;
        public event ListBoxDrawItemEventHandler DrawListBoxItem;
        public event CustomDisplayTextEventHandler CustomDisplayText { add { Properties.CustomDisplayText += value; } remove { Properties.CustomDisplayText -= value; } }
        /// <summary>Raised when the list closes, with the edit value it leaves.</summary>
        public event CloseUpEventHandler CloseUp;
        public bool IsPopupOpen => m_dropDown.Visible;

        public void CheckAll()
        {
            foreach (var item in Properties.Items)
                item.CheckState = CheckState.Checked;
            ShowEditValue();
        }

        public void SetEditValue(object value) { EditValue = value; }

        /// <summary>The checked values joined by the separator (and a space); setting it checks the values it names.</summary>
        public override object EditValue
        {
            get { return string.Join(Properties.SeparatorChar + " ", Properties.Items.GetCheckedValues().Select(v => v?.ToString())); }
            set
            {
                var names = new HashSet<string>((value?.ToString() ?? string.Empty).Split(Properties.SeparatorChar).Select(n => n.Trim()).Where(n => n.Length > 0));
                foreach (var item in Properties.Items)
                    item.CheckState = names.Contains(item.Value?.ToString()) ? CheckState.Checked : CheckState.Unchecked;
                ShowEditValue();
            }
        }

        public void ClosePopup()
        {
            m_dropDown.Close();
        }

        /// <summary>
        /// The drop-down as a popup form: its OK button (added under the list on first call) closes the list as
        /// pressed OK.
        /// </summary>
        public DevExpress.XtraEditors.Popup.CheckedPopupContainerForm GetPopupEditForm()
        {
            if (m_popupForm == null)
            {
                m_popupForm = new DevExpress.XtraEditors.Popup.CheckedPopupContainerForm();
                m_popupForm.OkButton.Click += (s, e) =>
                {
                    m_pressedButton = DevExpress.XtraEditors.Popup.BlobSimpleButtonType.Ok;
                    ClosePopup();
                };
                m_dropDown.Items.Add(new ToolStripControlHost(m_popupForm.OkButton));
            }
            return m_popupForm;
        }

        public void ShowPopup()
        {
            BeforePopup?.Invoke(this, EventArgs.Empty);
            Popup?.Invoke(this, EventArgs.Empty);
            m_filling = true;
            try
            {
                m_list.Items.Clear();
                foreach (var item in Properties.Items)
                    m_list.Items.Add(item);
            }
            finally
            {
                m_filling = false;
            }
            var host = (ToolStripControlHost)m_dropDown.Items[0];
            host.Size = new System.Drawing.Size(Math.Max(Width, 150), Math.Min(300, Math.Max(1, m_list.Items.Count) * ((CheckedListBox)m_list).ItemHeight + 6));
            m_dropDown.Show(this, 0, Height);
        }

        private void List_ItemCheck(object sender, Controls.ItemCheckEventArgs e)
        {
            if (m_filling)
                return;
            ShowEditValue();
        }

        private void ShowEditValue()
        {
            // the text shows the edit value through the display-text handlers; the edit value changes with it
            Text = Properties.GetDisplayText(EditValue);
        }
    }
}
