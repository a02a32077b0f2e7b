using System;
using System.Drawing;
using System.Windows.Forms;

using SelsaRen.Common.Licensing;

namespace SelsaRen.Common.QuestID.Forms
{
  /// <summary>
  /// Shows the sign-in page and hands back the URL the service redirects to.
  /// </summary>
  public class QuestIDForm : Form
  {
    #region members
    private readonly WebBrowser m_browser;
    private string m_redirectUrl;
    #endregion
    #region constructors
    private QuestIDForm(string url)
    {
      Text = "Sign in";
      ClientSize = new Size(800, 600);
      StartPosition = FormStartPosition.CenterScreen;

      m_browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
      m_browser.Navigating += OnNavigating;
      Controls.Add(m_browser);

      m_browser.Navigate(url);
    }
    #endregion
    #region methods
    /// <summary>
    /// Returns the redirect URL, or null when the form is closed before navigation reaches it.
    /// result stays 0: the form offers no choice of its own beyond closing.
    /// </summary>
    public static string ShowLogin(IWin32Window owner, string url, bool topMost, bool showInTaskbar, out int result)
    {
      result = 0;
      using (QuestIDForm form = new QuestIDForm(url))
      {
        form.TopMost = topMost;
        form.ShowInTaskbar = showInTaskbar;
        form.ShowDialog(owner);
        return form.m_redirectUrl;
      }
    }

    private void OnNavigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      if (e.Url == null || !e.Url.ToString().StartsWith(LicenseManager.Instance.QuestIdRedirectUrl, StringComparison.OrdinalIgnoreCase))
      {
        return;
      }

      e.Cancel = true;
      m_redirectUrl = e.Url.ToString();
      DialogResult = DialogResult.OK;
    }
    #endregion
  }
}
