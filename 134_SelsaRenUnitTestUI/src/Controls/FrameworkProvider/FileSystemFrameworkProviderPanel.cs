using System;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Controls.FrameworkProvider
{
    /// <summary>
    /// Picks the framework class script from a file
    /// </summary>
    public class FileSystemFrameworkProviderPanel : UserControl
    {
        private readonly IWin32Window m_parentWindow;
        private readonly string m_filesSelector;
        private readonly TextBox m_txtPath = new TextBox();

        public FileSystemFrameworkProviderPanel(IWin32Window parentWindow, string filesSelector)
        {
            m_parentWindow = parentWindow;
            m_filesSelector = filesSelector;

            var btnBrowse = new Button { Text = "...", Width = 30, Dock = DockStyle.Right };
            btnBrowse.Click += BrowseOnClick;
            m_txtPath.Dock = DockStyle.Fill;
            Controls.Add(m_txtPath);
            Controls.Add(btnBrowse);
            Height = m_txtPath.Height;
        }

        public string SelectedPath
        {
            get { return m_txtPath.Text; }
        }

        private void BrowseOnClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = m_filesSelector, CheckFileExists = true })
            {
                if (dialog.ShowDialog(m_parentWindow) == DialogResult.OK)
                    m_txtPath.Text = dialog.FileName;
            }
        }
    }
}
