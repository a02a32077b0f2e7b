using System;
using System.Windows.Forms;
using EnvDTE80;
using SelsaRen.Common.Db;
using SelsaRen.Common.Misc;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Search.Contracts;

using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SelsaRen.Search.Ssms
{
    /// <summary>
    /// Application instance for SQL Search plugin
    /// </summary>
    public class RefactorManager : IRefactorManager
    {
        #region Fields

        /// <summary>
        /// Shared by every access to Instance and stays null until Initialize runs. InvokeOptions
        /// passes it on, so Initialize has to be called first.
        /// </summary>
        private static DTE2 application;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RefactorManager" /> class.
        /// </summary>
        private RefactorManager()
            : base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets RefactorManager instance.
        /// </summary>
        /// <value>The instance.</value>
        public static RefactorManager Instance
        {
            get
            {
                // A new instance is registered only when the contracts manager holds none. The
                // cast below returns null if some other IRefactorManager implementation was
                // registered first.
                if (ContractsManager.RefactorManager == null)
                    ContractsManager.RegisterContract(new RefactorManager());

                // This runs on every access to Instance, not just the first.
                ProductInfo.Instance.Initialize(SelsaRenProductId.Search, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
                return ContractsManager.RefactorManager as RefactorManager;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialzes refactor manager.
        /// </summary>
        /// <param name="app">Dte2 application instance.</param>
        public void Initialize(DTE2 app)
        {
            // This replaces the static host reference for all callers.
            application = app;
            _ = LayoutStorage.Instance;
        }

        /// <summary>
        /// Shows the AboutBox.
        /// </summary>
        internal void ShowAboutDialog(IWin32Window win)
        {
            AddinWrapper.About(win);
        }

        /// <summary>
        /// Invokes setting options.
        /// </summary>
        internal string InvokeOptions(string comm)
        {
            Shortcuts shortcutCommands = new Shortcuts();
            return shortcutCommands.CheckCommands(comm,
                application);
        }

        /// <summary>
        /// Invokes visual dependency viewer.
        /// </summary>
        internal void InvokeVisualDependencies(CurrentSession cs, string[] objects)
        {
            LogHelper.LogInformation("InvokeVisualDependencies is called.");

            // The finally block restores the cursor, even when the viewer throws and the exception
            // is rethrown.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                AddinWrapper.InvokeVisualDependencies(cs, objects, ServiceCache.MainShellWindow.Handle);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during InvokeVisualDependencies", ex);
                // The exception is rethrown after logging so the caller still sees the failure,
                // with its stack trace kept.
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Method invokes smart rename refactor.
        /// </summary>
        /// <param name="cs">CurrentSession object containing current database, server and provider.</param>
        /// <param name="objectType">Type of renamed object.</param>
        /// <param name="objectSchema">Schema of renamed object.</param>
        /// <param name="objectName">Name of renamed object (selected object in Object explorer).</param>
        /// <param name="parentName">Name of direct parent (column/index of the object).
        /// If object is not column or index it should be empty string.</param>
        public void InvokeSmartRenameRefactor(CurrentSession cs, string objectType, string objectSchema, string objectName, string parentName)
        {
            LogHelper.LogInformation("Refactor SmartRename is called.");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // 105's safe rename (through 110) checks the object and asks for the new name; a parameter is its "Param".
                var node = new SelsaRen.Common.Formatting.Helpers.SqlNode(objectName, objectSchema, parentName ?? string.Empty, objectSchema,
                    objectType == "Parameter" ? "Param" : objectType, string.Empty, SearchWindowSession.ToSession(cs));
                string refactorResult = AddinWrapper.SafeRename(node, ServiceCache.MainShellWindow, null);
                if (!string.IsNullOrEmpty(refactorResult))
                {
                    // The wait cursor is set again after the modal dialog closes, while the
                    // generated rename script opens as a query.
                    Cursor.Current = Cursors.WaitCursor;
                    SsmsLibrary.SsmsManager.OpenQuery(refactorResult, false);

                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Error during Safe rename Refactor;", ex);
                throw;
            }
            finally
            {
                // The default cursor comes back here on success, on an early return and on an
                // exception.
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
