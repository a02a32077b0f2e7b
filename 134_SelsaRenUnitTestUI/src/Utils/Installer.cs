/*
 * Drives installation, uninstallation and reinstallation of the tSQLt framework, and installation
 * of SQL Cop tests, on a mapped database. Each public entry point returns at once while another
 * operation is busy. It collects the user's choices through the dialogs provider, then hands a
 * database action to ShowProgressForm. ShowProgressForm opens a connection, runs the action, and
 * clears the busy flag and closes the form when the work completes or fails. After each change,
 * the cached flags for that server and database are updated so that later checks reflect the new
 * state.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Helpers;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.UI.Forms;
using SelsaRen.UnitTest.UI.Utils.FrameworkProviders;
using SelsaRen.UnitTest.Utility;

namespace SelsaRen.UnitTest.UI.Utils
{
    public static class Installer
    {
        /// <summary>
        /// Shown in the embedded provider's description as the version of the bundled tSQLt script.
        /// </summary>
        public const string DEFAULT_VERSION = "1.0.5873.27393";

        /// <summary>
        /// WinForms file-filter format: the text before the bar is the label and the text after it
        /// is the pattern, so only files named tSQLt.class.sql match.
        /// </summary>
        public const string FILESYSTEM_FILTER = "tSqlt library file (tSQLt.class.sql)|tSQLt.class.sql";

        /// <summary>
        /// Index into the array from CreateFrameworkProviders; 0 preselects the embedded provider.
        /// </summary>
        private const int DEFAULT_PROVIDER_INDEX = 0;

        /// <summary>
        /// Set to true inside the progress work and cleared by CloseProgress, so a new operation is
        /// ignored while one is running.
        /// </summary>
        private static bool s_busy;

        /// <summary>
        /// Holds only the most recent progress form; CloseProgress closes whichever form this
        /// refers to.
        /// </summary>
        private static ProgressForm s_form;

        /// <summary>
        /// Sets busy state
        /// </summary>
        /// <param name="busy">Busy</param>
        public static void SetBusy(bool busy)
        {
            s_busy = busy;
        }

        #region Framework

        /// <summary>
        /// Start framework instalation
        /// </summary>
        /// <param name="parentWindow">ParentWindow</param>
        /// <param name="webDataProvider">WebDataProvider</param>
        /// <param name="dialogsProvider">DialogsProvider</param>
        /// <param name="database">Database</param>
        /// <param name="handleInstallationComplete">Handle installation complete</param>
        public static void StartFrameworkInstallation(IWin32Window parentWindow, IWebDataProvider webDataProvider, IUIDialogsProvider dialogsProvider, IMappedObject database, Action<List<object>> handleInstallationComplete)
        {
            if (s_busy) return;

            var providersList = CreateFrameworkProviders(parentWindow, dialogsProvider, webDataProvider);

            // The result data is the provider choice that is later passed to InstallFramework and
            // type-tested against the SQLCop wrapper.
            var execResult = dialogsProvider.ShowFrameworkUpdateForm(parentWindow, database, UpdateMode.Install, DEFAULT_PROVIDER_INDEX, providersList);
            if (!execResult.Success)
            {
                // The callback still fires when the dialog is aborted, so callers must handle an
                // empty list.
                handleInstallationComplete?.Invoke(new List<object>());
                return;
            }

            ShowProgressForm(database.ConnectionString, "Installing tSQLt framework...", "tSQLt framework installation failed",
            (con) =>
            {
                // Callers read the list by position: index 0 is the bool outcome and index 1 is
                // the error text, which is empty on success.
                var parameters = new List<object>(2);
                var result = true;
                var error = string.Empty;
                var breakFlow = false;

                try
                {
                    // If TRUSTWORTHY is off, the user must confirm the listed commands, and the
                    // database is altered before the framework is installed.
                    if (!FrameworkHelper.IsTrustworthyOn(con, database.Database))
                    {
                        var dialogResult = MetroMessagesUnitTest.Question(parentWindow, Properties.Resources.COMMANDS_TO_BE_EXECUTED, MessageBoxButtons.OKCancel);

                        if (dialogResult == DialogResult.OK)
                        {
                            FrameworkHelper.AlterDatabase(con, database.Database);
                            FrameworkHelper.InstallFramework(con, database.Database, execResult.Data);
                        }
                        else
                            breakFlow = true;
                    }
                    else
                        FrameworkHelper.InstallFramework(con, database.Database, execResult.Data);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Failed to install framework.", ex);
                    // For a duplicate-object error, only the text before the first period is kept.
                    // For example, "There is already an object named 'Foo' in the database. More"
                    // becomes "Failed to install framework: There is already an object named 'Foo'
                    // in the database".
                    if (ex.Message.StartsWith("There is already an object named"))
                        error = $"Failed to install framework: {ex.Message.Split('.')[0]}";
                    else
                        error = $"Failed to install framework: {ex.Message}";
                    result = false;
                }

                // The installed flag is cached even on failure (as false), and the database cache
                // is cleared so that later reads pick up the new state.
                // When the user declines TRUSTWORTHY, the empty list signals "cancelled" just like
                // an aborted dialog, and nothing is cached.
                if (!breakFlow)
                {
                    CachedProperties.UpsertFrameworkInstalled(database.Server, database.Database, result);
                    CachedProperties.CleanDatabaseCache(database.Server, database.Database);

                    // When the chosen provider is the SQLCop wrapper, SQL Cop is recorded with the
                    // same outcome as the framework.
                    if (execResult.Data is SQLCopFrameworkProvider)
                        CachedProperties.UpsertSqlCopInstalled(database.Server, database.Database, result);

                    parameters.Add(result);
                    parameters.Add(error);
                }

                // Runs inside the progress action, before the progress form is closed.
                handleInstallationComplete?.Invoke(parameters);
            });
        }

        /// <summary>
        /// Starts framework uninstallation
        /// </summary>
        /// <param name="dialogsProvider">Dialog provider</param>
        /// <param name="database">Database</param>
        /// <param name="handleUninstallationComplete">Handle uninstallation complete</param>
        public static void StartFrameworkUninstallation(IUIDialogsProvider dialogsProvider, IMappedObject database, Action handleUninstallationComplete)
        {
            if (s_busy) return;

            // The true argument here differs from the false passed by reinstallation. The returned
            // data is the choice passed to UninstallFramework as removeClasses.
            var confirmResult = dialogsProvider.ConfirmFrameworkUninstall(true);
            if (!confirmResult.Success) return;

            var removeClasses = confirmResult.Data;

            ShowProgressForm(database.ConnectionString, "Uninstalling tSQLt framework...", "tSQLt framework uninstallation failed",
            (con) =>
            {
                // This lambda catches nothing, so an exception skips the cache updates and the
                // callback and goes to ShowProgressForm's error handler.
                FrameworkHelper.UninstallFramework(con, database.Database, removeClasses);
                CachedProperties.UpsertFrameworkInstalled(database.Server, database.Database, false);
                CachedProperties.CleanDatabaseCache(database.Server, database.Database);

                handleUninstallationComplete?.Invoke();
            });
        }

        /// <summary>
        /// Starts framework reinstallation
        /// </summary>
        /// <param name="parentWindow">ParentWindow</param>
        /// <param name="webDataProvider">Web data provider</param>
        /// <param name="dialogsProvider"> Dialog provider </param>
        /// <param name="database">Database</param>
        /// <param name="handleReinstallationComplete">Handle reinstallation complete</param>
        public static void StartFrameworkReinstallation(IWin32Window parentWindow, IWebDataProvider webDataProvider, IUIDialogsProvider dialogsProvider, IMappedObject database, Action<bool> handleReinstallationComplete)
        {
            if (s_busy) return;

            var confirmResult = dialogsProvider.ConfirmFrameworkUninstall(false);
            if (!confirmResult.Success) return;

            var removeClasses = confirmResult.Data;

            // The uninstall progress form is shown first; the provider dialog below opens after
            // this call returns.
            ShowProgressForm(database.ConnectionString, "Uninstalling tSQLt framework...", "tSQLt framework uninstallation failed",
            (con) =>
            {
                FrameworkHelper.UninstallFramework(con, database.Database, removeClasses);
                CachedProperties.UpsertFrameworkInstalled(database.Server, database.Database, false);
                CachedProperties.CleanDatabaseCache(database.Server, database.Database);
            });

            var providersList = CreateFrameworkProviders(parentWindow, dialogsProvider, webDataProvider);

            // Reinstall mode also passes the removeClasses choice to the dialog.
            var execResult = dialogsProvider.ShowFrameworkUpdateForm(parentWindow, database, UpdateMode.Reinstall, DEFAULT_PROVIDER_INDEX, removeClasses, providersList);
            if (!execResult.Success) return;

            // Captured by the lambda and set to false only when InstallFramework throws.
            var success = true;

            ShowProgressForm(database.ConnectionString, "Reinstalling tSQLt framework...", "tSQLt framework reinstallation failed",
            (con) =>
            {
                try
                {
                    FrameworkHelper.InstallFramework(con, database.Database, execResult.Data);
                }
                catch (Exception ex)
                {
                    LogHelper.LogException("Failed to reinstall framework.", ex);
                    success = false;
                }
                // The outcome is cached even on failure, and the same outcome is recorded for SQL
                // Cop when the SQLCop wrapper was chosen.
                CachedProperties.UpsertFrameworkInstalled(database.Server, database.Database, success);
                if (execResult.Data is SQLCopFrameworkProvider)
                    CachedProperties.UpsertSqlCopInstalled(database.Server, database.Database, success);

                handleReinstallationComplete?.Invoke(success);
            });
        }

        /// <summary>
        /// Starts SQLCop installation
        /// </summary>
        /// <param name="parentWindow">Parent window</param>
        /// <param name="dialogsProvider">Dialogs provider</param>
        /// <param name="database">Database</param>
        /// <param name="handleInstallationComplete">Handle installation complete</param>
        public static void StartSqlCopInstallation(IWin32Window parentWindow, IUIDialogsProvider dialogsProvider, IMappedObject database, Action<bool> handleInstallationComplete)
        {
            if (s_busy) return;

            ShowProgressForm(database.ConnectionString, "Installing SQL Cop tests...", "SQL Cop tests installation failed",
            (con) =>
            {
                var success = true;
                try
                {
                    // Any exception here becomes success = false without logging, so it does not
                    // reach the progress form's error handler.
                    FrameworkHelper.InstallSqlCopTests(con, database.Database);
                }
                catch (Exception)
                {
                    success = false;
                }
                CachedProperties.UpsertSqlCopInstalled(database.Server, database.Database, success);
                CachedProperties.CleanDatabaseCache(database.Server, database.Database);

                handleInstallationComplete?.Invoke(success);
            });
        }

        #endregion

        /// <summary>
        /// Builds a progress form whose work opens a connection and runs databaseAction. On
        /// completion, the form's success callback closes it; on an exception, its error callback
        /// closes it, logs the error and warns the user.
        /// </summary>
        private static void ShowProgressForm(string connectionString, string progressMessage, string logErrorMessage, Action<SqlConnection> databaseAction)
        {
            s_form = new ProgressForm(progressMessage, (() =>
            {
                // The busy flag is set inside the work itself, so it is raised only once the form
                // starts that work.
                SetBusy(true);
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    // The connection is open for the whole action and disposed when the action
                    // returns or throws, so the action must not keep it afterwards.
                    databaseAction(connection);
                }
                // Always true; failures are reported only by throwing.
                return true;
            }), (b =>
            {
                CloseProgress();
            }), exception =>
            {
                CloseProgress();
                LogHelper.LogException(logErrorMessage, exception);
                // The user sees the inner exception's message. When there is no inner exception,
                // or the exception is null, the generic unknown-error text is shown.
                var message = exception?.InnerException == null ? global::SelsaRen.UnitTest.Properties.Resources.Unknown_error : exception.InnerException.Message;
                MetroMessagesUnitTest.Warning(message, MessageBoxButtons.OK);
            });

            s_form.Show();
        }

        private static void CloseProgress()
        {
            // Busy is cleared before the form closes, on both the completion path and the error
            // path.
            SetBusy(false);

            s_form.Close();
        }

        private static IFrameworkProvider[] CreateFrameworkProviders(IWin32Window parentWindow, IUIDialogsProvider dialogsProvider, IWebDataProvider webDataProvider)
        {
            var fileSystemFrameworkProvider = new FileSystemFrameworkProvider(parentWindow, FILESYSTEM_FILTER);
            var webFrameworkProvider = new WebFrameworkProvider(dialogsProvider, webDataProvider);
            // The array order sets the dialog's indexes: 0 is the embedded script, 1 is the file
            // picker and 2 is the web list.
            return new IFrameworkProvider[] { new EmbedFrameworkProvider(), fileSystemFrameworkProvider, webFrameworkProvider };
        }
    }
}
