using System;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.UI.Controls.FrameworkProvider
{
    /// <summary>
    /// Picks a framework version offered on the web
    /// </summary>
    public class WebFrameworkProviderPanel : UserControl
    {
        private readonly ComboBox m_cmbVersions = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly Button m_btnDetails = new Button { Text = "Details", Dock = DockStyle.Right };

        public event EventHandler DetailsHandler;

        public WebFrameworkProviderPanel()
        {
            m_btnDetails.Click += (sender, e) => { if (DetailsHandler != null) DetailsHandler(this, e); };
            Controls.Add(m_cmbVersions);
            Controls.Add(m_btnDetails);
            Height = m_cmbVersions.Height;
        }

        public string FrameworkVersion
        {
            get { return m_cmbVersions.SelectedItem as string; }
            set { m_cmbVersions.SelectedItem = value; }
        }

        public void SetVersions(string[] versions)
        {
            m_cmbVersions.Items.Clear();
            m_cmbVersions.Items.AddRange(versions);
        }

        public void SetEnabled(bool enabled)
        {
            m_cmbVersions.Enabled = enabled;
            m_btnDetails.Enabled = enabled;
        }
    }
}
