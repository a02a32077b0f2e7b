/*
 * Declares the dialogs and pages the program shows. These create test classes and tests, add a
 * database and rename objects, install, update or reinstall the framework, and confirm uninstall.
 * The rest open about, help, support, product and contact pages, options, update details and
 * database updates.
 */
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Objects;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.Interfaces.Providers
{
    public interface IUIDialogsProvider
    {
        TestClassObject NewTestClass(ITestsController testsController, DatabaseObject database);
        TestObject NewTest(IStateListener listener, ITestsController testsController, IObject parent);
        DatabaseObject AddDatabase(ServerObject[] servers, DatabaseTestsManager databaseTestsManager);
        IObject Rename(ITestsController testsController, IObject obj);
        ExecResult<IFrameworkProvider> ShowFrameworkUpdateForm(IWin32Window parentWindow, IMappedObject databaseObject, UpdateMode mode, int defaultProviderIndex, params IFrameworkProvider[] providers);
        /// <summary>
        /// This overload adds a removeClasses flag; providers is a params array, so it stays last
        /// and may be passed as separate arguments.
        /// </summary>
        ExecResult<IFrameworkProvider> ShowFrameworkUpdateForm(IWin32Window parentWindow, IMappedObject databaseObject, UpdateMode mode, int defaultProviderIndex, bool removeClasses, params IFrameworkProvider[] providers);
        ExecResult<bool> ConfirmFrameworkUninstall(bool uninstall);
        void ShowAboutDialog(IWin32Window win);
        void ShowMainHelpContents();
        void ShowSupportCenter();
        void ShowProductPage();
        void ShowContactUsPage();
        /// <summary>
        /// The ref parameters let the options dialog replace the server list, the manager and both
        /// sample flags, and the out parameter returns a selected server.
        /// </summary>
        void ShowOptions(IShortcutCommand[] shortcuts, Func<string, string> checkShortcuts, ref List<ServerObject> servers, ref DatabaseTestsManager manager, ref bool demoKit, ref bool SampleDb, out ServerObject selectedServer);
        void ShowUpdateDetails(FrameworkVersion frameworkVersion);
        void ShowUpdateDatabases(IWebDataProvider dataProvider, ITestsController testsController,
            List<DatabaseObjectWithVersion> databasesToUpdate, string[] frameworkVersions, IWin32Window owner);
    }

    public enum UpdateMode
    {
        Install,
        Update,
        Reinstall
    }
}
