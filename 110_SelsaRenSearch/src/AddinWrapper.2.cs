/*
 * Static entry points for the add-in's commands. They edit extended properties or open the
 * dependency viewer for a selected object-explorer node, and they show options, help, about and
 * support pages and check for updates. Both node commands check the node in the same order (null
 * node, then server, then database and object name). One then opens its own connection, and the
 * other builds a dotted object name for InvokeVisualDependencies. Their failures go through
 * HandleExceptionForRefactors, which either shows a plain message or logs and displays the error.
 * The update check runs on its own background thread and reports its own errors.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SelsaRen.Common.Db;
using SelsaRen.Common.DependencyViewer;
using SelsaRen.Common.ExtendedPropertyEditor;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI;
using SelsaRen.Common.UpdaterService.UI;
using Janus.Data;
using Janus.Windows.GridEX;
using Janus.Windows.UI;
using SelsaRen.Activation.UI;
using SelsaRen.Activation;
using Color = System.Drawing.Color;
using Debugger = System.Diagnostics.Debugger;
using MessageBox = System.Windows.Forms.MessageBox;
using Size = System.Drawing.Size;

namespace SelsaRen.Search
{
    public static class AddinWrapper
    {
        /// <summary>
        /// Opens the extended property editor, preset to the MS_Description property, on the
        /// database of the node's session. It returns after a message when the node has no server,
        /// database or object name, and any exception, including a failed connect, goes to
        /// HandleExceptionForRefactors.
        /// </summary>
        public static void EditExtendedProperties(SqlNode node, IWin32Window mainWindow)
        {
            try
            {
                AddinLogger.Instance.Info("Extended property editor is called");

                if (node == null)
                {
                    AddinMessage.Instance.Info(Properties.GuiStrings.GUI_CANNOT_PERFORM_EDIT_EXTENDED_PROPERTIES);
                    return;
                }

                // An empty user name is reset to null together with the password, and the change
                // is made on the caller's node object.
                if (String.IsNullOrEmpty(node.UserName))
                {
                    node.UserName = null;
                    node.Password = null;
                }

                if (string.IsNullOrEmpty(node.Server))
                {
                    AddinMessage.Instance.Warning(Properties.GuiStrings.OE_NOT_CONNECTED, MessageBoxButtons.OK);
                    return;
                }
                // The same checks and message texts are used in ViewDependencies.
                if (string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
                {
                    AddinMessage.Instance.Warning(Properties.GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER, MessageBoxButtons.OK);
                    return;
                }

                // The connection is built from the node's session, not from the Server and
                // Database strings checked above.
                Database database = new Database(node.Session.CurrentSession);
                database.Connect();

                // An Azure database reporting server version 110 gets a warning instead of the
                // editor, and the connection is still closed below.
                if (database.IsSQLAzure && database.ServerVersion == 110)
                {
                    AddinMessage.Instance.Warning("Extended properies are not supported in this version of SQL Server", MessageBoxButtons.OK);
                }
                else
                {
                    ExtendedPropertiesEditorForm form = new ExtendedPropertiesEditorForm(new Form(), database.DatabaseInfo, "MS_Description");

                    form.HelpUrl = "http://knowledgebase.example/use-search-extended-property-editor/";

                    // The dialog is modal, so the connection stays open until the user closes it.
                    form.ShowDialog(mainWindow);
                }

                if (database.Connected)
                {
                    database.CloseConnection();
                }
            }
            catch (Exception ex)
            {
                HandleExceptionForRefactors(ex);
            }
        }

        /// <summary>
        /// Opens the dependency viewer for the node's object after the same checks as
        /// EditExtendedProperties, plus a rejection of system objects; exceptions go to
        /// HandleExceptionForRefactors.
        /// </summary>
        public static void ViewDependencies(SqlNode node, IWin32Window mainWindow)
        {
            try
            {
                AddinLogger.Instance.Info("Dependency viewer is called");

                if (node == null)
                {
                    AddinMessage.Instance.Info(Properties.GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER);
                    return;
                }

                if (String.IsNullOrEmpty(node.UserName))
                {
                    node.UserName = null;
                    node.Password = null;
                }

                if (string.IsNullOrEmpty(node.Server))
                {
                    AddinMessage.Instance.Warning(Properties.GuiStrings.OE_NOT_CONNECTED, MessageBoxButtons.OK);
                    return;
                }
                if (string.IsNullOrEmpty(node.Database) || string.IsNullOrEmpty(node.ObjectName))
                {
                    AddinMessage.Instance.Warning(Properties.GuiStrings.GUI_CANNOT_PERFORM_VISUAL_DEP_VEWER, MessageBoxButtons.OK);
                    return;
                }

                if (SqlHelper.IsSystemObject(node.SchemaName, node.ObjectName))
                {
                    AddinMessage.Instance.Warning(Properties.GuiStrings.VIEW_SYS_OBJECTS_NOT_SUPPORTED, MessageBoxButtons.OK);
                    return;
                }

                // For the object types the switch lists, the schema part becomes "*"; all other
                // types keep the node's schema, which may be empty.
                string schemaName = node.SchemaName;
                switch (node.Type)
                {
                    case "Assembly":
                    case "Certificate":
                    case "PartitionFunction":
                    case "PartitionScheme":
                    case "FullTextCatalog":
                    case "FullTextStopList":
                    case "Schema":
                    case "Role":
                    case "DdlTrigger":
                    case "MessageType":
                    case "Contract":
                    case "ServiceContract":
                    case "Service":
                    case "BrokerService":
                    case "Route":
                    case "ServiceRoute":
                    case "RemoteServiceBinding":
                    case "EventNotification":
                    case "AsymmetricKey":
                    case "SymmetricKey":
                    case "User":
                        schemaName = "*";
                        break;
                    default:
                        break;
                }

                string[] objectArray = null;
                // Example: server S, database D, empty schema and object T give "S.D.dbo.T", and a
                // Role named R gives "S.D.*.R". For a Database node the array stays null, so
                // InvokeVisualDependencies falls back to the session's database name.
                if (StringUtility.Compare(node.Type, "Database", true) != 0)
                {
                    if (string.IsNullOrEmpty(schemaName))
                    {
                        objectArray = new string[] { StringUtility.Format("{0}.{1}.dbo.{2}", node.Server, node.Database, node.ObjectName) };
                    }
                    else
                    {
                        objectArray = new string[]
                    {
                        StringUtility.Format("{0}.{1}.{2}.{3}", node.Server, node.Database, schemaName, node.ObjectName)
                    };
                    }
                }

                // mainWindow is dereferenced here, so a null window ends up in the catch below.
                AddinWrapper.InvokeVisualDependencies(node.Session.CurrentSession, objectArray, mainWindow.Handle);
            }
            catch (Exception ex)
            {
                HandleExceptionForRefactors(ex);
            }
        }

        /// <summary>
        /// Shows the dependency viewer behind a wait cursor. activeDatabase is the first entry of
        /// objects (the full dotted name) when one is given, and otherwise the session's database
        /// name. Exceptions are logged and rethrown, and the cursor is reset in finally either way.
        /// </summary>
        public static void InvokeVisualDependencies(CurrentSession cs, string[] objects, IntPtr parent)
        {
            AddinLogger.Instance.Info("InvokeVisualDependencies is called.");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string activeDatabase = objects != null && objects.Length > 0 ? objects[0] : cs.DatabaseName;

                // Control.FromHandle returns null when the handle is not a Windows Forms control,
                // so the viewer may get no owner.
                DependencyViewerForm.ShowDependencyViewer(Control.FromHandle(parent), cs, objects, null, activeDatabase, "SelsaRen Search", null);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        public static DialogResult ShowOptions()
        {   
          return SearchOptionsForm.Instance.ShowDialog();
        }

        /// <summary>
        /// Decides how an error from the node commands is shown to the user.
        /// </summary>
        private static void HandleExceptionForRefactors(Exception ex)
        {
            // Connection and permission failures are shown as a message and are not logged.
            if (IsServerDisabled(ex.Message) || IsInsufficientPermission(ex.Message))
            {
                AddinMessage.Instance.Exception(ex);
            }
            else
            {
                // The column is read from the fourth ':'-separated part, up to the first ']', with
                // '[' removed. For example, "a:b:c:[Col] rest" gives "Col". A message with fewer
                // than three colons is handled like any other error below.
                if (ex.Message.Contains("column name is missing or empty") && ex.Message.Split(':').Length > 3)
                {
                    string wrongColumn = ex.Message.Split(':')[3].Split(']')[0].Replace("[", "");

                    AddinMessage.Instance.Warning(wrongColumn, MessageBoxButtons.OK);
                    return;
                }
                else if (ex.Message.ToLower().Contains("cannot recognize token") && ex.Message.Split(':').Length > 3)
                {
                    string wrongColumn = ex.Message.Split(':')[3].Split(']')[0].Replace("[", "");

                    AddinMessage.Instance.Warning(wrongColumn + ".", MessageBoxButtons.OK);
                    return;
                }

                // Every other error is logged and then displayed together with the add-in's info.
                AddinLogger.Instance.Exception(ex);
                ErrorHandlingSupport.DisplayException(ex, false, string.Empty, AddinInfo.Instance);
            }
        }

        /// <summary>
        /// Both tests are case-sensitive substring matches on fixed phrases.
        /// </summary>
        private static bool IsInsufficientPermission(string msg)
        {
            if (msg.Contains("insufficient permissions"))
                return true;
            else if (msg.Contains("Login failed for user"))
                return true;

            return false;
        }

        /// <summary>
        /// Each phrase is a case-sensitive substring test, so a failure worded differently falls
        /// through to the general handling.
        /// </summary>
        private static bool IsServerDisabled(string msg)
        {
            if (msg.Contains("SQL Server service has been paused."))
                return true;
            else if (msg.Contains("The connection's current state is closed."))
                return true;
            else if (msg.Contains("The server was not found or was not accessible."))
                return true;
            else if (msg.Contains("Could not connect to server"))
                return true;
            else if (msg.Contains("A transport-level error has occurred when receiving results from the server."))
                return true;

            return false;
        }

        public static void Help()
        {
            ProductHelp.ShowHelp(string.Empty, Properties.HelpLinks.HELP_ONLINE_LOCATION);
        }

        public static void About(IWin32Window mainWindow)
        {
            try
            {
                // This is set before the form is shown so that the product info refers to this
                // assembly.
                SelsaRen.Activation.UI.Misc.ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());

                AboutForm.Show(mainWindow, null, Properties.Resources.Search);
            }
            catch(Exception ex)
            {
                // The exception is logged, then rethrown for the caller to handle.
                AddinLogger.Instance.Exception(ex);
                throw;
            }
        }

        public static void SupportCenter()
        {
            ProductHelp.ShowHelp(string.Empty, Properties.HelpLinks.SUPPORT_CENTER_URL);
        }

        public static void ContactUs()
        {
            ProductHelp.ShowHelp(string.Empty, Properties.HelpLinks.CONTACT_US_URL);
        }

        public static void ProductPage()
        {
            ProductHelp.ShowHelp(string.Empty, Properties.HelpLinks.PRODUCT_PAGE_URL);
        }

        /// <summary>
        /// Returns at once, because the check runs on a background thread that does not keep the
        /// process alive at exit. The thread takes the calling thread's apartment state so the
        /// updater's windows run in the same model as the caller.
        /// </summary>
        public static void CheckForUpdates(IWin32Window parentForm, bool isStartup)
        {
            Thread updaterThread = new Thread(() => CheckForUpdatesInternal(parentForm, isStartup)) { IsBackground = true };
            updaterThread.SetApartmentState(Thread.CurrentThread.GetApartmentState());
            updaterThread.Start();
        }

        /// <summary>
        /// isStartup picks the startup check or the on-demand check. Exceptions are caught here
        /// because an unhandled exception on this thread would end the process, so they are logged
        /// and a warning is shown.
        /// </summary>
        private static void CheckForUpdatesInternal(IWin32Window parentForm, bool isStartup)
        {
            try
            {
                if (isStartup)
                {
                    AutoUpdateWizard.CheckForUpdatesForAddinsAtStart(parentForm, Properties.Resources.Search, AddinInfo.Instance);
                }
                else
                {
                    AutoUpdateWizard.CheckUpdatesForAddin(parentForm, Properties.Resources.Search, AddinInfo.Instance);
                }
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
                AddinMessage.Instance.Warning(Properties.GuiStrings.ERROR_SHOW_UPDATER, MessageBoxButtons.OK);
            }
        }
    }
}
