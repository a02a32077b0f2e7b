/*
 * Static entry points for add-in menu commands: the about and activation dialogs, update checks,
 * help and product links, the extended-property editor, dependency viewing, safe rename, options
 * and the renewal notice. EditExtendedProperties and ViewDependencies check the SqlNode in the
 * same order: null node, then blank user name cleared, then missing server, then missing database
 * or object name. Each failed check shows a message and returns. Exceptions from those two
 * commands go to HandleExceptionForRefactors, which sorts them by message text into connection or
 * permission errors, column-name warnings, or a crash report. The update commands log and warn
 * instead of throwing, while About logs and rethrows.
 */
#region

using System;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Activation;
using SelsaRen.Common.Db;
using SelsaRen.Common.ExtendedPropertyEditor;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Search.Forms;
using SelsaRen.Search.Options;
using SelsaRen.Search.Properties;
using SelsaRen.Updater;
using Database = SelsaRen.Common.Db.Database;

#endregion

namespace SelsaRen.Search;

public static class AddinWrapper
{
    #region Methods

    /// <summary>
    /// Any failure is logged and then rethrown, so the caller still sees the exception.
    /// </summary>
    public static void About(IWin32Window mainWindow)
    {
        try
        {
            var activationManager = ActivationManager.Instance();

            ActivationUI.ShowAbout(mainWindow, activationManager);
        }
        catch (Exception ex)
        {
            SearchLogger.Instance.Exception(ex);
            throw;
        }
    }

    public static void Activate(IWin32Window mainWindow)
    {
        // When already activated, only the notice is shown: no dialog opens and no telemetry is
        // recorded.
        if (ActivationManager.Instance().State == ActivationState.Activated)
        {
            MetroMessage.Info(mainWindow, GuiStrings.ALREADY_ACTIVATED);
            return;
        }

        var sensor = new FeatureSensor("Integrator.MainMenu", "Activation", null);

        var activated = ActivationUI.ShowActivation(mainWindow, ActivationManager.Instance());

        // The status is "Success" or "Fail", taken from the dialog's return value; the sensor is
        // disposed after the data is added.
        sensor.AddData(new() { { "Status", activated ? "Success" : "Fail" } });

        sensor.Dispose();
    }

    /// <summary>
    /// isStartup selects the startup path, which also checks renewal; failures from either path are
    /// logged and shown as a warning, not thrown.
    /// </summary>
    public static void CheckForUpdates(IWin32Window parentForm, bool isStartup)
    {
        CheckForUpdatesInternal(parentForm, isStartup);
    }

    public static void ManageUpdates(IWin32Window parentForm)
    {
        ManageUpdatesInternal(parentForm);
    }

    public static void ContactUs()
    {
        OpenBrowser(HelpLinks.CONTACT_US_URL);
    }

    public static void EditExtendedProperties(SqlNode node, IWin32Window mainWindow)
    {
        try
        {
            Telemetry.Instance.FeatureClick("Additional features", "Edit extended properties");

            SearchLogger.Instance.Info("Extended property editor is called");

            if (node == null)
            {
                MetroMessage.Info(mainWindow, GuiStrings.GUI_CANNOT_PERFORM_EDIT_EXTENDED_PROPERTIES);
                return;
            }

            // An empty user name is set to null and the password is dropped with it; this happens
            // before the server check, so it also happens when the command then stops.
            if (string.IsNullOrEmpty(node.UserName))
            {
                node.UserName = null;
                node.Password = null;
            }

            // With no server, the not-connected warning is shown and nothing is opened.
            if (string.IsNullOrEmpty(node.Server))
            {
                MetroMessage.Warning(mainWindow, GuiStrings.OE_NOT_CONNECTED);
                return;
            }

            if (string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
            {
                MetroMessage.Info(mainWindow, GuiStrings.GUI_CANNOT_PERFORM_EDIT_EXTENDED_PROPERTIES);
                return;
            }

            // The connection is built from the node's session info through ToCurrentSession.
            var database = new Database(ToCurrentSession(node.Session.CurrentSession)) { MvoCheck = true };
            database.Connect();

            // Azure with ServerVersion 110 gets a warning instead of the editor; the connection is
            // still closed below.
            if (database.IsSQLAzure && database.ServerVersion == 110)
            {
                MetroMessage.Warning(mainWindow, GuiStrings.EXTENDED_PROPERTY_SUPPORTED_VERSION);
            }
            else
            {
                // The editor opens on the "MS_Description" property; its minimum width is raised
                // to 695 and the height is kept.
                var expForm = new ExtendedPropertiesEditorForm(new(), database.DatabaseInfo, "MS_Description", true);
                expForm.MinimumSize = new(695, expForm.MinimumSize.Height);
                expForm.ShowDialog(mainWindow);
            }

            if (database.Connected) database.CloseConnection();
        }
        catch (Exception ex)
        {
            HandleExceptionForRefactors(mainWindow, ex);
        }
    }

    public static void Help()
    {
        OpenBrowser(HelpLinks.HELP_ONLINE_LOCATION);
    }

    /// <summary>
    /// Shows the wait cursor for the call and restores the default in finally, whether or not the
    /// body throws.
    /// </summary>
    public static void InvokeVisualDependencies(CurrentSession cs, string[] objects, IntPtr parent)
    {
        SearchLogger.Instance.Info("InvokeVisualDependencies is called.");
        Cursor.Current = Cursors.WaitCursor;
        try
        {
            // Takes objects[0], or cs.DatabaseName when objects is null or empty, and discards the
            // value; an exception here is logged and rethrown.
            _ = objects == null || objects.Length == 0 ? cs.DatabaseName : objects[0];
        }
        catch (Exception ex)
        {
            SearchLogger.Instance.Exception(ex);
            throw;
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
    }

    public static void ProductPage()
    {
        OpenBrowser(HelpLinks.PRODUCT_PAGE_URL);
    }

    public static DialogResult ShowOptions()
    {
        return SearchOptionsForm.Instance.ShowDialog();
    }

    public static void SupportCenter()
    {
        OpenBrowser(HelpLinks.SUPPORT_CENTER_URL);
    }

    /// <summary>
    /// Safe rename of the node's object through the Refactor add-in; returns the rename script (null or empty when
    /// there is nothing to run).
    /// </summary>
    public static string SafeRename(SqlNode node, IWin32Window mainWindow, System.Drawing.Icon icon)
    {
        SearchLogger.Instance.Info("Safe rename is called");
        return SelsaRen.Refactor.AddinWrapper.SafeRename(node, mainWindow, icon);
    }

    public static void ViewDependencies(SqlNode node, IWin32Window mainWindow)
    {
        try
        {
            SearchLogger.Instance.Info("Dependency viewer is called");

            if (node == null)
            {
                MetroMessage.Info(mainWindow, GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER);
                return;
            }

            if (string.IsNullOrEmpty(node.UserName))
            {
                node.UserName = null;
                node.Password = null;
            }

            if (string.IsNullOrEmpty(node.Server))
            {
                MetroMessage.Warning(mainWindow, GuiStrings.OE_NOT_CONNECTED);
                return;
            }

            if (string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
            {
                MetroMessage.Warning(mainWindow, GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER);
                return;
            }

            // System objects are rejected before any name is built.
            if (SqlHelper.IsSystemObject(node.SchemaName, node.ObjectName))
            {
                MetroMessage.Warning(mainWindow, GuiStrings.VIEW_SYS_OBJECTS_NOT_SUPPORTED);
                return;
            }

            var schemaName = node.SchemaName;

            // For these object types the schema is replaced with "*".
            switch (node.Type)
            {
                case "Contract":
                case "Assembly":
                case "DdlTrigger":
                case "FullTextCatalog":
                case "FullTextStopList":
                case "MessageType":
                case "PartitionFunction":
                case "PartitionScheme":
                case "Role":
                case "Schema":
                case "BrokerService":
                case "ServiceContract":
                case "Service":
                case "EventNotification":
                case "Route":
                case "ServiceRoute":
                case "RemoteServiceBinding":
                case "Certificate":
                case "AsymmetricKey":
                case "SymmetricKey":
                case "User": schemaName = "*"; break;
            }

            string[] selectedItems = null;

            // For a "Database" node, selectedItems stays null, so InvokeVisualDependencies falls
            // back to the session's database name.
            if (StringUtility.Compare(node.Type, "Database", true) != 0)
            {
                // Builds one four-part name. Example: server S, database D, object T with no
                // schema gives "S.D.dbo.T"; a Role named T gives "S.D.*.T".
                selectedItems = string.IsNullOrEmpty(schemaName)
                                    ? new[] { StringUtility.Format("{0}.{1}.dbo.{2}", node.Server, node.Database, node.ObjectName) }
                                    : new[] { StringUtility.Format("{0}.{1}.{2}.{3}", node.Server, node.Database, schemaName, node.ObjectName) };
            }

            InvokeVisualDependencies(ToCurrentSession(node.Session.CurrentSession), selectedItems, mainWindow.Handle);
        }
        catch (Exception ex)
        {
            HandleExceptionForRefactors(mainWindow, ex);
        }
    }

    public static void ShowRenewalForm(IWin32Window parentForm)
    {
        RenewalNotificationForm.ShowRenewalNotificationIfNeeded(parentForm, ActivationManager.Instance(), ApplicationOptions.Instance);
    }

    #endregion
        
    #region Private methods

    /// <summary>
    /// Copies server, database, trusted flag, login and password into a new CurrentSession.
    /// </summary>
    private static CurrentSession ToCurrentSession(SelsaRen.Common.MsSQL.Db.MsSQLConnectionInfo info)
    {
        return new CurrentSession(info.ServerName, info.DatabaseName, info.TrustedConnection, info.Login, info.Password);
    }

    /// <summary>
    /// The link goes straight to Process.Start; any failure there reaches the caller.
    /// </summary>
    internal static void OpenBrowser(string linkToOpen)
    {
        Process.Start(linkToOpen);
    }

    private static void CheckForUpdatesInternal(IWin32Window parentForm, bool isStartup)
    {
        try
        {
            if (isStartup)
            {
                ProductUpdater.CheckForUpdatesAndRenewalAtStartup(parentForm, ApplicationOptions.Instance, ActivationManager.Instance());
            }
            else
            {
                ProductUpdater.CheckForUpdates(parentForm, ActivationManager.Instance());
            }
                
        }
        catch (Exception ex)
        {
            SearchLogger.Instance.Exception(ex);
            MetroMessage.Warning(parentForm, GuiStrings.ERROR_SHOW_UPDATER);
        }
    }

    private static void ManageUpdatesInternal(IWin32Window parentForm)
    {
        try
        {
            ProductUpdater.ManageUpdates();
        }
        catch (Exception ex)
        {
            SearchLogger.Instance.Exception(ex);
            MetroMessage.Warning(parentForm, GuiStrings.ERROR_MANAGE_UPDATES);
        }
    }

    private static void HandleExceptionForRefactors(IWin32Window owner, Exception ex)
    {
        // Connection and permission failures are shown as an exception box and are not logged.
        if (IsServerDisabled(ex.Message) || IsInsufficientPermission(ex.Message))
        {
            MetroMessage.Exception(owner, ex);
        }
        else
        {
            if (ex.Message.Contains("column name is missing or empty") && ex.Message.Split(':').Length > 3)
            {
                // Takes the fourth colon-separated part of the message up to the first "]" with
                // "[" removed; a message with fewer than four parts is handled like any other
                // error below.
                var columnName = ex.Message.Split(":".ToCharArray())[3].Split("]".ToCharArray())[0].Replace("[", "");
                MetroMessage.Warning(owner, columnName);
            }
            else if (ex.Message.ToLower().Contains("cannot recognize token") && ex.Message.Split(':').Length > 3)
            {
                var columnName = ex.Message.Split(":".ToCharArray())[3].Split("]".ToCharArray())[0].Replace("[", "");
                MetroMessage.Warning(owner, columnName + ".");
            }
            else
            {
                // All other errors are logged and passed to the crash handler.
                SearchLogger.Instance.Exception(ex);
                ErrorHandlingSupport.HandleCrash(owner, ex);
            }
        }
    }

    /// <summary>
    /// Plain substring checks, so matching is case-sensitive; a null message throws.
    /// </summary>
    public static bool IsInsufficientPermission(string msg)
    {
        if (msg.Contains("insufficient permissions") || msg.Contains("Login failed for user"))
        {
            return true;
        }

        return false;
    }

    public static bool IsServerDisabled(string msg)
    {
        // True when the message contains any one of these five fragments.
        if (msg.Contains("SQL Server service has been paused.") ||
            msg.Contains("The connection's current state is closed.") ||
            msg.Contains("The server was not found or was not accessible.") ||
            msg.Contains("Could not connect to server") ||
            msg.Contains("A transport-level error has occurred when receiving results from the server."))
        {
            return true;
        }

        return false;
    }

    #endregion
}
