// The labels of an item (the newest LabelsToShow labels; OK gives the picked one to apply).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.SourceControlTool;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class ViewLabelsForm : Form
    {
        private readonly SourceControlVersionCollection m_labels;
        private readonly DataGridView m_grid = new DataGridView { ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
        private List<ISCVersion> m_shown = new List<ISCVersion>();
        private SqlObjectInfo m_objectInfo;
        private Func<SqlObjectInfo, string> m_getObjectScript;

        public ViewLabelsForm(string database, NativeSCItem item, SourceControlVersionCollection labels)
        {
            m_labels = labels;
            Text = string.Format("Labels: {0}", database);
            Size = new Size(640, 400);
            DialogLayout.Arrange(this, m_grid, new Button { Text = "Get", DialogResult = DialogResult.OK }, new Button { Text = "Close", DialogResult = DialogResult.Cancel });
            Load += (s, e) => FillLabels();
        }

        public int LabelsToShow { get; set; }

        public ISCVersion SelectedLabel =>
            m_grid.CurrentRow != null && m_grid.CurrentRow.Index < m_shown.Count ? m_shown[m_grid.CurrentRow.Index] : null;

        /// <summary>
        /// The object the labels belong to, and how to script it from the database.
        /// </summary>
        public void SetSqlObjectInfo(SqlObjectInfo info, Func<SqlObjectInfo, string> getObjectScript)
        {
            m_objectInfo = info;
            m_getObjectScript = getObjectScript;
        }

        private void FillLabels()
        {
            IEnumerable<ISCVersion> labels = m_labels.Cast<ISCVersion>().OrderByDescending(v => v.Date);
            if (LabelsToShow > 0)
                labels = labels.Take(LabelsToShow);
            m_shown = labels.ToList();
            m_grid.DataSource = m_shown.Select(v => new { v.Label, v.Date, v.UserName, v.LabelComment }).ToList();
        }
    }
}
