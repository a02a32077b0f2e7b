/*
 * Configures product info, logging and TLS 1.2 networking, then runs the Quest ID sign-in and
 * returns its outcome as the exit code. OnShowLogin shows the login form and writes its result
 * into the shared s_result, which OpenWebBrowserForm returns.
 */
using System;
using System.Net;
using System.Windows.Forms;

using SelsaRen.Common.Licensing;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.QuestID;
using SelsaRen.Common.QuestID.Forms;

namespace SelsaRen.Common.QuestIDInnoSetup
{
  internal class Program
  {
    /// <summary>
    /// Exit code set by the login form through OnShowLogin; still 0 if no form result came back.
    /// </summary>
    static int s_result = 0;

    [STAThread]
    static int Main(string[] args)
    {
      try
      {
        // Must run first: the log paths below are built from the product name set here.
        ProductInfo.Instance.Initialize(SelsaRenProductId.QuestIDInnoSetup, null);
        Logger.LogFolder = QuestIdFileSystem.LogFolder;

        Logger.LogFileName = QuestIdFileSystem.InstallerLogFile;
        Logger.Level = LoggingLevel.None;
        Logger.MaxLogSize = 10 * 1024 * 1024; // 10 MB
        ServicePointManager.Expect100Continue = true;
        ServicePointManager.DefaultConnectionLimit = 9999;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        return OpenWebBrowserForm();
      }
      catch (Exception e)
      {
        try
        {
          Logger.Exception(e);
        }
        catch {}

        return 1;
      }
    }

    private static string OnShowLogin(string url)
    {
      return QuestIDForm.ShowLogin(null, url, true, true, out s_result);
    }

    private static int OpenWebBrowserForm()
    {
      
      // With no reachable sign-in endpoint the flow is skipped and 5 is returned.
      if (!NetworkUtils.CheckConnection(TokenGenerator.Instance.OidcBaseUrl))
      {
        return 5;
      }

      LicenseManager.Instance.ShowLogin += OnShowLogin;
      bool result = LicenseManager.Instance.GetQuestId();

      if (s_result == 0) //Cancel
      {
        if (result)
        {
          s_result = 1; //Continue
        }
        else
        {
          s_result = 5; //Retry
        }
      }

      return s_result;
    }
  }
}
