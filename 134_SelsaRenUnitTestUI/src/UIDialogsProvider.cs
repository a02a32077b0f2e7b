using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Classes;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Forms;
using SelsaRen.UnitTest.UI.Properties;
using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Utility.Options;

namespace SelsaRen.UnitTest.UI
{
    public class UIDialogsProvider : IUIDialogsProvider
    {
        /// <summary>
        /// Used as the help topic only for the product and contact pages; the other help links pass
        /// an empty topic.
        /// </summary>
        private const string SUPPORT_TOPIC = "Support";

        /// <summary>
        /// Shows form for class name providing where user can enter the name of new test class.
        /// </summary>
        /// <param name="database">The database to which the new test class will be added.</param>
        /// <returns>New class or null</returns>
        public TestClassObject NewTestClass(ITestsController testsController, DatabaseObject database)
        {
            NewTestClassForm frm = new NewTestClassForm(database, testsController);
            // Cancel, closing the window or any result other than OK all return null.
            if (DialogResult.OK != frm.ShowDialog())
                return null;

            return frm.NewTestClass;
        }

        /// <summary>
        /// Shows form for test name providing where user can enter the name of new test.
        /// </summary>
        /// <param name="parent">The object which will be owner of the new test.</param>
        /// <returns>New test or null</returns>
        public TestObject NewTest(IStateListener listener, ITestsController testsController, IObject parent)
        {
            NewTestForm frm = new NewTestForm(listener, testsController, parent);
            if (DialogResult.OK != frm.ShowDialog())
                return null;

            return frm.NewTest;
        }

        /// <summary>
        /// Shows form for add server i database in list of databases
        /// </summary>
        /// <param name="servers">Add database from this server</param>
        /// <param name="databaseTestsManager">Access to provider methods</param>
        /// <returns>If you not abort the form return the database object</returns>
        public DatabaseObject AddDatabase(ServerObject[] servers, DatabaseTestsManager databaseTestsManager)
        {
            AddDatabaseForm frm = new AddDatabaseForm(servers, databaseTestsManager);
            if (DialogResult.OK != frm.ShowDialog())
                return null;

            return frm.SelectedDatabase;
        }

        /// <summary>
        /// Shows form for renaming an object
        /// </summary>
        /// <param name="testsController">Access to tests controller</param>
        /// <param name="test">Object to rename</param>
        /// <returns>If you not abort the form return the renamed object</returns>
        public IObject Rename(ITestsController testsController, IObject test)
        {
            RenameForm frm = new RenameForm(test, testsController);
            // Returns null unless the dialog closes with OK.
            return frm.ShowDialog() == DialogResult.OK ? frm.Renamed : null;
        }

        /// <summary>
        /// Shows dialog for updating unit test framework
        /// </summary>
        /// <param name="parentWindow">Parent window</param>
        /// <param name="databaseObject">Database object which should be updated</param>
        /// <param name="mode">Select update install uninstall ect</param>
        /// <param name="defaultProviderIndex">Default selected provider</param>
        /// <param name="providers">Provider for building SQL</param>
        /// <returns></returns>
        public ExecResult<IFrameworkProvider> ShowFrameworkUpdateForm(IWin32Window parentWindow, IMappedObject databaseObject, UpdateMode mode, int defaultProviderIndex, params IFrameworkProvider[] providers)
        {
            // Both checks run before the form is created; an empty provider list or an index
            // outside 0 to Length-1 throws instead of opening the dialog.
            if (providers.Length == 0)
                throw new ArgumentException("Specify at least one framework provider", "providers");

            if (defaultProviderIndex < 0 || defaultProviderIndex >= providers.Length)
                throw new ArgumentException("Specify right framework provider index", "defaultProviderIndex");

            var updateFrm = new UpdateForm(databaseObject, mode, defaultProviderIndex, providers);

            if (updateFrm.ShowDialog(parentWindow) == DialogResult.OK)
                return new ExecResult<IFrameworkProvider>(true, updateFrm.FrameworkProvider);

            // A cancelled dialog gives a failed result with a null provider, so callers check the
            // flag before using the value.
            return new ExecResult<IFrameworkProvider>(false, null); ;
        }

        /// <summary>
        /// Shows dialog for updating unit test framework
        /// </summary>
        /// <param name="parentWindow">Parent window</param>
        /// <param name="databaseObject">Database object which should be updated</param>
        /// <param name="mode">Select update install uninstall ect</param>
        /// <param name="defaultProviderIndex">Default selected provider</param>
        /// <param name="removeClasses">Sets if classes should be removed on uninstall</param>
        /// <param name="providers">Provider for building SQL</param>
        /// <returns></returns>
        public ExecResult<IFrameworkProvider> ShowFrameworkUpdateForm(IWin32Window parentWindow, IMappedObject databaseObject, UpdateMode mode, int defaultProviderIndex, bool removeClasses, params IFrameworkProvider[] providers)
        {
            if (providers.Length == 0)
                throw new ArgumentException("Specify at least one framework provider", "providers");

            if (defaultProviderIndex < 0 || defaultProviderIndex >= providers.Length)
                throw new ArgumentException("Specify right framework provider index", "defaultProviderIndex");

            // Same as the overload above, except that the choice to remove classes is passed on to
            // the form.
            var updateFrm = new UpdateForm(databaseObject, mode, defaultProviderIndex, providers, removeClasses);

            if (updateFrm.ShowDialog(parentWindow) == DialogResult.OK)
                return new ExecResult<IFrameworkProvider>(true, updateFrm.FrameworkProvider);

            return new ExecResult<IFrameworkProvider>(false, null); ;
        }

        /// <summary>
        /// Show Confirmation form when remove or update unit test framework
        /// </summary>
        /// <returns>If choose No return false</returns>
        public ExecResult<bool> ConfirmFrameworkUninstall(bool uninstall)
        {
            // True shows the uninstall confirmation and false shows the reinstall one; both give
            // (false, false) when not confirmed.
            switch (uninstall)
            {
                case true:
                    {
                        var updateFrm = new ConfirmFrameworkUninstall();

                        if (updateFrm.ShowDialog() != DialogResult.OK)
                            return new ExecResult<bool>(false, false);

                        return new ExecResult<bool>(true, updateFrm.RemoveAllClasses);
                    }
                default:
                    {
                        var updateFrm = new ConfirmFrameworkReinstall();

                        if (updateFrm.ShowDialog() != DialogResult.OK)
                            return new ExecResult<bool>(false, false);

                        return new ExecResult<bool>(true, updateFrm.RemoveAllClasses);
                    }
            }
        }

        /// <summary>
        /// Shows form container for about section.
        /// </summary>
        public void ShowAboutDialog(IWin32Window win)
        {
            try
            {
                // The -1 and false are passed straight to the activation library, and errors are
                // logged and then rethrown so the caller still sees them.
                ActivationUI.ShowAbout(win, ActivationHelper.GetActivationManagerInstance(), -1);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("About dialog error", ex);
                throw;
            }
        }

        /// <summary>
        /// Shows help for the Main (Microsoft SQL Server Management Studio) window.
        /// </summary>
        public void ShowMainHelpContents()
        {
            ShowHelp(string.Empty, HelpStrings.HELP_ONLINE_LOCATION);
        }

        /// <summary>
        /// Shows help for the Support Browser.
        /// </summary>
        public void ShowSupportCenter()
        {
            ShowHelp(string.Empty, HelpStrings.HELP_SUPPORT_CENTER);
        }

        /// <summary>
        /// Shows help for "Product Page".
        /// </summary>
        public void ShowProductPage()
        {
            ShowHelp(SUPPORT_TOPIC, HelpStrings.PRODUCT_PAGE_URL);
        }

        /// <summary>
        /// Shows help for "Contact Us".
        /// </summary>
        public void ShowContactUsPage()
        {
            ShowHelp(SUPPORT_TOPIC, HelpStrings.CONTACT_US_URL);
        }

        /// <summary>
        /// Show options window
        /// </summary>
        public void ShowOptions(IShortcutCommand[] shortcuts, Func<string, string> checkShortcuts, ref List<ServerObject> servers, ref DatabaseTestsManager manager, ref bool demoKit, ref bool SampleDb, out ServerObject selectedServer)
        {
           

            // The dialog result is ignored; the output values are copied from the form after it
            // closes, whether the user confirmed or cancelled.
            using (var form = new OptionsForm(shortcuts, checkShortcuts))
            {
                // The lists are handed to the form by reference, so changes the form makes to them
                // are visible to the caller; the servers and manager references themselves are
                // never reassigned.
                form.servers = servers;
                form.manager = manager;
                form.ShowDialog();
                demoKit = form.installedPubs;
                SampleDb = form.installedSampleDb;
                selectedServer = form.selectedServer;
            }
        }

        /// <summary>
        /// Show Update Details form
        /// </summary>
        /// <param name="frameworkVersion"></param>
        public void ShowUpdateDetails(FrameworkVersion frameworkVersion)
        {
            var frm = new UpdateDetailsForm(frameworkVersion);
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowDialog();
        }

        /// <summary>
        /// Show Update Databases form to update databases
        /// to new unit test framework version
        /// </summary>
        public void ShowUpdateDatabases(IWebDataProvider dataProvider, ITestsController testsController, List<DatabaseObjectWithVersion> databasesToUpdate, string[] frameworkVersions, IWin32Window owner)
        {
            // This provider passes itself in so the update form can open the framework dialogs
            // above.
            var form = new UpdateDatabasesForm(dataProvider, testsController, this, databasesToUpdate, frameworkVersions);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog(owner);
        }

        private static void ShowHelp(string topic, string helpLink)
        {
            try
            {
                // A null parent makes the help window unowned; failures are only logged, so the
                // user gets no message.
                Help.ShowHelp(null, helpLink, topic);
            }
            catch (Exception ex)
            {
                Utility.LogHelper.LogException("SSmsUT Error: ", ex);
            }
        }
    }
}
