using System.Collections.Generic;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.UI.Interfaces
{
    /// <summary>
    /// The unit tests window's presenter: the tests manager, listener and progress listener the host's commands are given,
    /// and what the window asks of it
    /// </summary>
    internal interface IUnitTestsPresenter : IUITestsManager, IMessagesListener, IStateListener, IProgressListener
    {
        int Threshold { get; set; }

        void Init(IOptionsProvider provider, List<ServerObject> defaultServers);
        void OnViewHide();
        bool IsUnitTestingAvailable(IObject obj);
        bool IsVisible(IObject obj);
        void SetCurrentObject(IObject obj);
        ExecResult RunTests(IObject obj);
        void Cancel();
        void SetCancelling();
        void Refresh(IObject obj);
        void Remove(IOptionsProvider provider, DatabaseObject database);
        void RemoveServer(ServerObject serverObject);
        void AddDatabase(IOptionsProvider provider);
        void OpenNewSQLScript(string content, string connectionString, string name, string fullScriptPath);
        void NewTest(IObject parent);
        void RenameClass(TestClassObject testClass);
        void RenameTest(TestObject test);
        bool EditClass(TestClassObject testClass, out string error);
        bool EditTest(TestObject test, out string error);
        bool DeleteClass(TestClassObject testClass, out string error);
        bool DeleteTest(TestObject testObj, out string error);
        void SetFilter(ServerObject serverObject);
        void SetFilter(DatabaseObject databaseObject);
        void SetFilter(TestClassObject testClassObject);
        void SetFilter(TestObject testObject);
        void StartInstalltSQLt(IObject obj);
        void StartInstallSqlCopTests(DatabaseObject database);
        bool IsSqlCopInstalled(IObject obj);
        void AddChild(IObject obj, IObject child);
    }
}
