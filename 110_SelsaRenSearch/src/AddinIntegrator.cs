using SelsaRen.Common.Db;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Refactor;
using SelsaRen.Search.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.Search
{
  /// <summary>
  /// Thin bridge between the host tool and the add-in features: every action goes through
  /// AddinWrapper or a search form, and most failures are logged and shown as a warning instead of
  /// reaching the host.
  /// </summary>
  public class AddinIntegrator
  {
    /// <summary>
    /// Stays false until the trial notice reports a valid activation; once true it is never reset,
    /// so the notice is not shown again for this instance.
    /// </summary>
    bool m_activationValid = false;

    /// <summary>
    /// Hidden so an instance always receives the host callbacks it depends on.
    /// </summary>
    private AddinIntegrator()
    {
    }

    /// <summary>
    /// Constructor for AddinIntegrator object
    /// </summary>
    /// <param name="mainWindow">IWIn32Window which represents the main window</param>
    /// <param name="getActiveNode">Method which returns the active SqlNode</param>
    /// <param name="setActiveNode">Method for setting the active node in the current document</param>
    /// <param name="newQueryWindow">Method for creation of new query window</param>
    /// <param name="getActiveSessions">Method which returns list of active Session objects</param>
    /// <param name="isActiveServerSupportedOE">Returns true if active server is supported by Extended Properties Editor</param>
    /// <param name="isActiveServerSupportedQW">Returns true if active server is supported by visual dependency tool</param>
    public AddinIntegrator(IWin32Window mainWindow, Func<SqlNode> getActiveNode, Action<SqlNode> setActiveNode, Action<string, string, Session> newQueryWindow, Func<List<Session>> getActiveSessions, Func<bool> isActiveServerSupportedOE, Func<bool> isActiveServerSupportedQW)
    {
      // The callbacks are stored, not invoked, so each feature reads the host state current at the
      // moment it runs.
      MainWindow = mainWindow;
      GetActiveNode = getActiveNode;
      SetActiveNode = setActiveNode;
      NewQueryWindow = newQueryWindow;
      GetActiveSessions = getActiveSessions;
      IsActiveServerSupportedOE = isActiveServerSupportedOE;
      IsActiveServerSupportedQW = isActiveServerSupportedQW;
    }

    /// <summary>
    /// Method wich returns the active SqlNode
    /// </summary>
    private Func<SqlNode> GetActiveNode
    {
      get;
    }

    /// <summary>
    /// Method wich returns list of active Session objects
    /// </summary>
    private Func<List<Session>> GetActiveSessions { get; }

    /// <summary>
    /// Returns true if active server is supported by Extended Properties Editor
    /// </summary>
    private Func<bool> IsActiveServerSupportedOE { get; }

    /// <summary>
    /// Returns true if active server is supported by visual dependency tool
    /// </summary>
    private Func<bool> IsActiveServerSupportedQW { get; }

    /// <summary>
    /// Main window of the current document
    /// </summary>
    private IWin32Window MainWindow
    {
      get;
    }

    /// <summary>
    /// Method for creation of new query window
    /// </summary>
    private Action<string, string, Session> NewQueryWindow
    {
      get;
    }

    /// <summary>
    /// Method for setting the active node in the current document in the object tree
    /// </summary>
    private Action<SqlNode> SetActiveNode
    {
      get;
    }

    /// <summary>
    /// Opens about form
    /// </summary>
    public void About()
    {
      try
      {
        AddinWrapper.About(MainWindow);
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error opening About form", MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Activates the addin e.g. shows the activation form
    /// </summary>
    public void Activate()
    {
      // Unlike most actions here, exceptions from activation are not caught and reach the caller.
      AddinWrapper.Activate(MainWindow);
    }

    /// <summary>
    /// Checks for updates
    /// </summary>
    public void CheckForUpdates(bool isStartup)
    {
      try
      {
        AddinWrapper.CheckForUpdates(MainWindow, isStartup);
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error checking for updates", MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Contanct us
    /// </summary>
    public void ContactUs()
    {
      try
      {
        AddinWrapper.ContactUs();
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, Properties.GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Opens Database object search
    /// </summary>
    public DatabaseObjectSearchForm DatabaseObjectSearch()
    {
      try
      {
        // The form receives the callbacks themselves, so it can query sessions and the active node
        // again later.
        var form = new DatabaseObjectSearchForm(GetActiveSessions, GetActiveNode, SetActiveNode, NewQueryWindow, MainWindow);
        form.Dock = DockStyle.Fill;
        // An empty session list only produces a warning; the form is still returned so the host
        // can show it.
        if (GetActiveSessions().Count == 0)
        {
          MetroMessage.Warning(MainWindow, "Connection is not established", MessageBoxButtons.OK);
        }
        return form;
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error opening Database object search", MessageBoxButtons.OK);
      }
      // Null is returned only after a failure has been logged and reported, so callers must handle
      // a null form.
      return null;
    }

    /// <summary>
    /// Opens Database text search
    /// </summary>
    public DatabaseTextSearchForm DatabaseTextSearch()
    {
      try
      {
        var form = new DatabaseTextSearchForm(GetActiveSessions, GetActiveNode, SetActiveNode, NewQueryWindow, MainWindow);
        form.Dock = DockStyle.Fill;
        // As with object search, having no connection warns but still returns the form.
        if (GetActiveSessions().Count == 0)
        {
          MetroMessage.Warning(MainWindow, "Connection is not established", MessageBoxButtons.OK);
        }
        return form;
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error opening Database text search", MessageBoxButtons.OK);
      }
      return null;
    }

    /// <summary>
    /// Opens Edit Extended properties
    /// </summary>
    public void EditExtendedPropeties()
    {
      try
      {
        AddinWrapper.EditExtendedProperties(GetActiveNode(), MainWindow);
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error occured in Edit extended properties functionality", MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Help
    /// </summary>
    public void Help()
    {
      try
      {
        AddinWrapper.Help();
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, Properties.GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Opens options form
    /// </summary>
    public void Options()
    {
      try
      {
        // Failures here are logged only, without any message to the user.
        AddinWrapper.ShowOptions();
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
      }
    }

    /// <summary>
    /// Opens product page
    /// </summary>
    public void ProductPage()
    {
      try
      {
        AddinWrapper.ProductPage();
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, Properties.GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Opens Safe rename
    /// </summary>
    public void SafeRename()
    {
      try
      {
        // The node is read once so the query window title and session match the node that was
        // renamed.
        var node = GetActiveNode();
        var resultSql = AddinWrapper.SafeRename(node, MainWindow, Properties.Resources.Search);
        // A null or empty script means nothing is to be run, so no query window is opened.
        if (!string.IsNullOrEmpty(resultSql))
        {
          NewQueryWindow("Safe rename " + node.ObjectName, resultSql, node.Session);
        }
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error occured in Safe rename functionality", MessageBoxButtons.OK);
      }
    }

    public void SendLogs()
    {
      // No try/catch here, so any exception from packing the logs reaches the caller.
      LogFilesCollector.PackLogFiles(MainWindow);
    }

    public bool IsActivationValid()
    {
      //licence has to be checked only the first time when Add-in is started.
      if (!m_activationValid)
      {
        // Repeated while the result is false, so an invalid activation shows the trial notice on
        // every call.
        m_activationValid = ActivationUI.ShowTrialNotice(MainWindow, SelsaRen.Activation.ActivationManager.Instance());
      }
      return m_activationValid;
    }


    /// <summary>
    /// Shows support center page
    /// </summary>
    public void SupportCenter()
    {
      try
      {
        AddinWrapper.SupportCenter();
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, Properties.GuiStrings.ERROR_OPENING_WEB_BROWSER, MessageBoxButtons.OK);
      }
    }

    /// <summary>
    /// Opens View Dependencies
    /// </summary>
    public void ViewDependencies()
    {
      try
      {
        AddinWrapper.ViewDependencies(GetActiveNode(), MainWindow);
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error occured in View dependencies functionality", MessageBoxButtons.OK);
      }
    }

    public void ManageUpdates()
    {
      try
      {
        AddinWrapper.ManageUpdates(MainWindow);
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
        MetroMessage.Warning(MainWindow, "Error managing updates", MessageBoxButtons.OK);
      }
    }

    public void ShowRenewalForm()
    {
      try
      {
        // As with Options, errors are logged without notifying the user.
        AddinWrapper.ShowRenewalForm(MainWindow);
      }
      catch (Exception ex)
      {
        SearchLogger.Instance.Exception(ex);
      }
    }
  }
}
