using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Refactor.Forms.Refactor
{
    /// <summary>
    /// Replaces a one-to-many link of the table by an associative table: the user picks one of the
    /// table's foreign keys to another table and names the new table; OK runs the refactoring and
    /// keeps its script in RefactorResult.
    /// </summary>
    public class CopyOneToManyLinksFormDX : MetroForm
    {
        private readonly AddinWrapper m_addinWrapper;
        private readonly List<SqlForeignKey> m_foreignKeys = new List<SqlForeignKey>();
        private readonly ListBox m_keys = new ListBox();
        private readonly TextBox m_name = new TextBox();
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();

        public CopyOneToManyLinksFormDX(SqlTable selectedTable, AddinWrapper addinWrapper)
        {
            m_addinWrapper = addinWrapper;

            Text = "Replace one-to-many relationship";
            Width = 480;
            Height = 360;
            foreach (SqlForeignKey fk in selectedTable.ForeignKeys)
            {
                // a key that points back at the table itself links no other table
                if (StringUtility.Compare(fk.RefTable.Name, selectedTable.Name) == 0)
                    continue;

                m_foreignKeys.Add(fk);
                m_keys.Items.Add(fk.Name + " (" + fk.RefTable.Owner + "." + fk.RefTable.Name + ")");
            }
            m_keys.Dock = DockStyle.Fill;
            m_keys.SelectedIndexChanged += (sender, e) =>
            {
                if (m_keys.SelectedIndex >= 0)
                    m_name.Text = selectedTable.Name + m_foreignKeys[m_keys.SelectedIndex].RefTable.Name;
            };
            m_name.Dock = DockStyle.Bottom;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            m_cancel.Text = "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            m_ok.Text = "OK";
            m_ok.Click += OkClick;
            buttons.Controls.Add(m_cancel);
            buttons.Controls.Add(m_ok);
            Controls.Add(m_keys);
            Controls.Add(m_name);
            Controls.Add(buttons);
            AcceptButton = m_ok;
            CancelButton = m_cancel;
            if (m_keys.Items.Count > 0)
                m_keys.SelectedIndex = 0;
        }

        /// <summary>
        /// The script of the refactoring.
        /// </summary>
        public string RefactorResult { get; private set; }

        private void OkClick(object sender, EventArgs e)
        {
            if (m_keys.SelectedIndex < 0 || string.IsNullOrEmpty(m_name.Text.Trim()))
                return;

            RefactorResult = m_addinWrapper.ProcessCopyOneToManyLinks(m_foreignKeys[m_keys.SelectedIndex], m_name.Text.Trim());
            DialogResult = DialogResult.OK;
        }
    }
}
