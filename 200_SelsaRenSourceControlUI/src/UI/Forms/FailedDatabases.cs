// The list of databases whose framework upgrade failed (the add-in is turned off for them).
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public class FailedDatabases : Form
    {
        private readonly ListBox m_databases = new ListBox();

        public FailedDatabases()
        {
            Text = "Framework upgrade failed";
            Size = new Size(360, 260);
            DialogLayout.Arrange(this, m_databases, new Button { Text = "OK", DialogResult = DialogResult.OK });
        }

        public void FillDatabasesList(List<string> databases)
        {
            m_databases.Items.Clear();
            foreach (var database in databases)
                m_databases.Items.Add(database);
        }
    }
}
