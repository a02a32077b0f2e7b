using System.Collections.Generic;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.UI.Interfaces
{
    /// <summary>
    /// The host's commands the unit tests presenter calls
    /// </summary>
    public interface ICommandsProvider
    {
        event OnInstallFrameworkCanceledEventHandler InstallFrameworkCanceled;
        event OnUninstallFrameworkCanceledEventHandler UninstallFrameworkCanceled;

        List<ServerObject> LoadServers(List<ServerRecord> servers, IMessagesListener listener);
        void SetActiveDatabase(DatabaseObject database);
        ExecResult RunTest(IUITestsManager testsManager, IObject obj);
        void Cancel();
        IObject Refresh(IUITestsManager testsManager, IObject obj);
        DatabaseObject AddDatabase();
        void OpenNewOutputScript(string content, string connectionString, string name, string fullScriptPath);
        TestClassObject ShowNewTestClass(DatabaseObject database);
        void ShowNewTest(IUITestsManager testsManager, IObject parent);
        void RenameClass(TestClassObject testClass);
        void RenameTest(TestObject test);
        bool EditClass(TestClassObject testClass, out string error);
        bool EditTest(TestObject test, out string error);
        ExecResult DeleteClass(IUITestsManager testsManager, TestClassObject testClass);
        ExecResult DeleteTest(IUITestsManager testsManager, TestObject test);
        ServerObject ConnectNewServer();
        void StartInstalltSQLt(DatabaseObject database);
        void StartInstallSqlCopTests(DatabaseObject database);
    }
}
