// The Visual Studio add-in's refactor manager (114 holds the SSMS one), over 110's AddinWrapper: about, view
// dependencies, safe rename (its script opened in a new query file, as the Refactor add-in 107 opens its scripts), and
// the shortcut check of the options screen.
using System;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Common.Db;
using SelsaRen.Search.Contracts;

namespace SelsaRen.Search.Msvs
{
    public class RefactorManager : IRefactorManager
    {
        /// <summary>
        /// The host, set by Initialize.
        /// </summary>
        private static DTE2 application;

        private RefactorManager()
        {
        }

        public static RefactorManager Instance
        {
            get
            {
                if (ContractsManager.RefactorManager == null)
                    ContractsManager.RegisterContract(new RefactorManager());
                return ContractsManager.RefactorManager as RefactorManager;
            }
        }

        public void Initialize(DTE2 app)
        {
            application = app;
        }

        internal void ShowAboutDialog(IWin32Window win)
        {
            AddinWrapper.About(win);
        }

        /// <summary>
        /// The host command that already holds the shortcut, if any.
        /// </summary>
        internal string InvokeOptions(string comm)
        {
            return new SelsaRen.Search.Ssms.Shortcuts().CheckCommands(comm, application);
        }

        internal void InvokeVisualDependencies(CurrentSession cs, string[] objects)
        {
            IWin32Window owner = Utils.GetOwnerForm();
            AddinWrapper.InvokeVisualDependencies(cs, objects, owner == null ? IntPtr.Zero : owner.Handle);
        }

        /// <summary>
        /// Safe rename of an object, or of a column or parameter of its parent; the rename script opens in a new file.
        /// </summary>
        public void InvokeSmartRenameRefactor(CurrentSession cs, string objectType, string objectSchema, string objectName, string parentName)
        {
            var node = new SelsaRen.Common.Formatting.Helpers.SqlNode(objectName, objectSchema, parentName ?? string.Empty, objectSchema,
                objectType == "Parameter" ? "Param" : objectType, string.Empty, SearchWindowSession.ToSession(cs));
            string refactorResult = AddinWrapper.SafeRename(node, Utils.GetOwnerForm(), null);
            if (!string.IsNullOrEmpty(refactorResult))
                OpenNewFile(string.Format("{0}.{1}.{2}.{3}.sql", cs.ServerName, cs.DatabaseName, objectSchema, parentName ?? objectName), refactorResult);
        }

        /// <summary>
        /// Opens an unsaved file window holding the text.
        /// </summary>
        internal void OpenNewFile(string caption, string content)
        {
            Document newDocument = application.ItemOperations.NewFile("General\\Text File", caption,
                "{FFFFFFFF-FFFF-FFFF-FFFF-FFFFFFFFFFFF}").Document;

            TextSelection selection = newDocument.Selection as TextSelection;
            if (selection != null)
            {
                selection.SelectAll();
                selection.Text = "";
                selection.Insert(content, (int)vsInsertFlags.vsInsertFlagsCollapseToEnd);
            }
        }
    }
}
