using System.Data;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Autocomplete;

namespace SelsaRen.Complete.Controls.Options
{
    /// <summary>
    /// The Snippets options page: the autocomplete's snippets (name, description, text).
    /// </summary>
    public class Snippets : UserControl
    {
        private readonly DataTable m_table = new DataTable("Snippet");
        private readonly DataGridView dataGridSnippets = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };

        public Snippets()
        {
            m_table.Columns.Add("Snippet", typeof(string));
            m_table.Columns.Add("Description", typeof(string));
            m_table.Columns.Add("Text", typeof(string));
            dataGridSnippets.DataSource = m_table;
            Controls.Add(dataGridSnippets);
        }

        public Autocomplete AutoComplete { get; set; }

        public void LoadSnippets()
        {
            m_table.Rows.Clear();
            foreach (var snippet in AutoComplete.SnippetsManager.Snippets)
                m_table.Rows.Add(snippet.Name, snippet.Description, snippet.Text);
        }

        /// <summary>
        /// Makes a snippet of the given code under the name asked for, and stores the snippets.
        /// </summary>
        public void AddSnippet(Autocomplete autoComplete, string code)
        {
            if (string.IsNullOrEmpty(code))
                return;
            using (var prompt = new SelsaRen.Complete.Forms.SnippetPromptForm("Snippet name:", string.Empty, "New snippet"))
            {
                if (prompt.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(prompt.Value))
                    return;
                autoComplete.SnippetsManager.AddSnippet(prompt.Value, string.Empty, code);
                autoComplete.SnippetsManager.SaveSnippets();
            }
        }

        /// <summary>
        /// Drops the rows listed when the page was loaded, so the next load starts empty.
        /// </summary>
        public void RemoveOldSnippets()
        {
            m_table.Rows.Clear();
        }
    }
}
