using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Refactor.Options;

namespace SelsaRen.Refactor.Controls.Options
{
    /// <summary>
    /// The shortcuts page of the options: one row per command with its key combination, read from
    /// and saved to the public options.
    /// </summary>
    public class ShortcutOptionsControl : UserControl
    {
        private readonly DataGridView m_grid = new DataGridView();
        private ShortcutOptionsPublic m_shortcuts = new ShortcutOptionsPublic();
        private ShortcutOptionsPublic m_loaded;
        private bool m_restoring;

        public ShortcutOptionsControl()
        {
            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_grid.Columns.Add("Command", "Command");
            m_grid.Columns.Add("Shortcut", "Shortcut");
            m_grid.Columns[0].ReadOnly = true;
            m_grid.CellValueChanged += (sender, e) => StoreRow(e.RowIndex);
            Controls.Add(m_grid);
        }

        /// <summary>
        /// The shortcuts as edited on the page.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ShortcutOptionsPublic Shortcuts
        {
            get { return m_shortcuts; }
            set
            {
                m_shortcuts = value ?? new ShortcutOptionsPublic();
                ShowShortcuts();
            }
        }

        /// <summary>
        /// The host's check that a key combination is free: a taken one is not stored.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Func<string, bool> IsShortcutAvilable { get; set; }

        /// <summary>
        /// The host's registration of the shortcuts, called once they are saved.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Action SetShortcuts { get; set; }

        /// <summary>
        /// Reads the saved shortcuts onto the page.
        /// </summary>
        public void OnLoad(object sender, EventArgs e)
        {
            m_loaded = ApplicationOptions.Instance.Public.ShortcutOptionsPublic;
            Shortcuts = Copy(m_loaded);
        }

        /// <summary>
        /// Puts the page's shortcuts into the public options.
        /// </summary>
        public void SaveShortcuts()
        {
            ApplicationOptions.Instance.Public.ShortcutOptionsPublic = m_shortcuts;
            m_loaded = m_shortcuts;
            m_shortcuts = Copy(m_loaded);
            SetShortcuts?.Invoke();
        }

        /// <summary>
        /// Drops the page's edits: the shortcuts read last are shown again.
        /// </summary>
        public void RollbackShortcuts()
        {
            Shortcuts = Copy(m_loaded ?? ApplicationOptions.Instance.Public.ShortcutOptionsPublic);
        }

        /// <summary>
        /// Shows the default shortcuts.
        /// </summary>
        public void LoadDefaults()
        {
            Shortcuts = new ShortcutOptionsPublic();
        }

        private static PropertyInfo[] ShortcutProperties
        {
            get { return typeof(ShortcutOptionsPublic).GetProperties(BindingFlags.Public | BindingFlags.Instance); }
        }

        private static ShortcutOptionsPublic Copy(ShortcutOptionsPublic source)
        {
            var copy = new ShortcutOptionsPublic();
            if (source != null)
            {
                foreach (PropertyInfo property in ShortcutProperties)
                {
                    if (property.CanRead && property.CanWrite)
                        property.SetValue(copy, property.GetValue(source, null), null);
                }
            }
            return copy;
        }

        private void ShowShortcuts()
        {
            m_grid.Rows.Clear();
            foreach (PropertyInfo property in ShortcutProperties)
            {
                if (property.PropertyType == typeof(string) && property.CanWrite)
                    m_grid.Rows.Add(property.Name, property.GetValue(m_shortcuts, null));
            }
        }

        private void StoreRow(int rowIndex)
        {
            if (rowIndex < 0)
                return;

            PropertyInfo property = typeof(ShortcutOptionsPublic).GetProperty(Convert.ToString(m_grid.Rows[rowIndex].Cells[0].Value));
            if (property == null)
                return;
            string shortcut = Convert.ToString(m_grid.Rows[rowIndex].Cells[1].Value);
            if (m_restoring)
                return;
            if (!string.IsNullOrEmpty(shortcut) && IsShortcutAvilable != null && !IsShortcutAvilable(shortcut))
            {
                m_restoring = true;
                m_grid.Rows[rowIndex].Cells[1].Value = property.GetValue(m_shortcuts, null);
                m_restoring = false;
                return;
            }
            property.SetValue(m_shortcuts, shortcut, null);
        }
    }
}
