using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Utility;

namespace SelsaRen.UnitTest.Ssms.Model
{
    /// <summary>
    /// Carries the add-in's commands out: tree objects are read through the current UI tests manager, changes and runs
    /// go through the database tests manager, the dialogs through the dialogs provider
    /// </summary>
    public class TestsController : ITestsController
    {
        private readonly DatabaseTestsManager m_databaseTestsManager;
        private readonly IUIDialogsProvider m_uiDialogsProvider;
        private volatile bool m_cancelled;

        public TestsController(DatabaseTestsManager databaseTestsManager, IUIDialogsProvider uiDialogsProvider)
        {
            m_databaseTestsManager = databaseTestsManager;
            m_uiDialogsProvider = uiDialogsProvider;
        }

        /// <summary>
        /// The manager of the window the command came from (the Unit Test Explorer or the Object Explorer)
        /// </summary>
        public IUITestsManager UiTestsManager { get; set; }

        #region ITestsController

        public ServerObject[] GetServers()
        {
            return UiTestsManager.GetServers();
        }

        public DatabaseObject[] GetDatabases(ServerObject server)
        {
            return UiTestsManager.GetDatabases(server);
        }

        public SqlResult<TestClassObject[]> GetTestClasses(DatabaseObject database)
        {
            return UiTestsManager.GetTestClasses(database);
        }

        public SqlResult<TestObject[]> GetTests(TestClassObject testClass)
        {
            return UiTestsManager.GetTests(testClass);
        }

        public List<ServerObject> LoadServers(List<ServerRecord> records, IMessagesListener listener)
        {
            var servers = new List<ServerObject>();
            foreach (ServerRecord record in records ?? new List<ServerRecord>())
            {
                var server = new ServerObject(record.Name, record.ConnectionString);
                foreach (string databaseName in record.Databases ?? new string[0])
                {
                    try
                    {
                        var result = m_databaseTestsManager.LoadDatabase(server, databaseName);
                        if (result.Success)
                            server.AddDatabase(result.Data);
                        else if (listener != null)
                            listener.Debug(string.Format("{0}.{1}: {2}", record.Name, databaseName, result.Message));
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogException(string.Format("Unable to load database {0}.{1}", record.Name, databaseName), ex);
                        if (listener != null)
                            listener.Debug(string.Format("{0}.{1}: {2}", record.Name, databaseName, ex.Message));
                    }
                }
                servers.Add(server);
            }
            return servers;
        }

        public TestClassObject ShowNewTestClass(IStateListener listener, DatabaseObject database)
        {
            TestClassObject testClass = m_uiDialogsProvider.NewTestClass(this, database);
            if (testClass != null && listener != null)
                listener.HandleObjectAdded(database, testClass);
            return testClass;
        }

        public TestClassObject AddTestClass(DatabaseObject database, string testClass, out string error)
        {
            return m_databaseTestsManager.CreateTestClass(database, testClass, out error);
        }

        public TestObject AddTest(DatabaseObject database, TestClassObject testClass, string test, out string error)
        {
            if (testClass == null)
            {
                error = "No test class given";
                return null;
            }
            return m_databaseTestsManager.CreateTest(testClass, test, out error);
        }

        public bool RenameObject(IObject obj, string newName, out string error)
        {
            var testClass = obj as TestClassObject;
            if (testClass != null)
                return m_databaseTestsManager.RenameClass(testClass.ConnectionString, testClass.Database.Name, testClass.Name, newName, out error);

            var test = obj as TestObject;
            if (test != null)
                return m_databaseTestsManager.RenameTest(test.ConnectionString, test.TestClass.Database.Name, test.TestClass.Name, test.Name, newName, out error);

            error = "Only test classes and tests can be renamed";
            return false;
        }

        public DatabaseObjectWithVersion[] GetAllTestableDatabases(ServerObject server)
        {
            return m_databaseTestsManager.GetAllTestableDatabases(server);
        }

        public DatabaseObjectWithVersion[] UpdateFramework(ServerObject server, DatabaseObjectWithVersion[] databases, Dictionary<string, FrameworkData> frameworksCache)
        {
            return m_databaseTestsManager.UpdateFramework(server, databases, frameworksCache);
        }

        #endregion

        public DatabaseObject ShowAddDatabase(ServerObject[] servers, DatabaseTestsManager databaseTestsManager)
        {
            return m_uiDialogsProvider.AddDatabase(servers, databaseTestsManager);
        }

        public TestObject ShowNewTest(IStateListener listener, IObject parent)
        {
            return m_uiDialogsProvider.NewTest(listener, this, parent);
        }

        public void ShowRenameClass(IStateListener listener, TestClassObject testClass)
        {
            ShowRename(listener, testClass);
        }

        public void ShowRenameTest(IStateListener listener, TestObject test)
        {
            ShowRename(listener, test);
        }

        private void ShowRename(IStateListener listener, IObject obj)
        {
            IObject renamed = m_uiDialogsProvider.Rename(this, obj);
            if (renamed != null && listener != null)
                listener.HandleObjectRenamed(obj, renamed);
        }

        public string GetTestClassContent(TestClassObject testClass, out string error)
        {
            return m_databaseTestsManager.GetTestClassContent(testClass, out error);
        }

        public string GetTestContent(TestObject test, out string error)
        {
            return m_databaseTestsManager.GetTestContent(test, out error);
        }

        public ExecResult DeleteClass(IWin32Window owner, IStateListener listener, TestClassObject testClass, bool silent)
        {
            if (!silent)
            {
                bool confirmed = testClass.Tests != null && testClass.Tests.Any()
                    ? UiTestsManager.ConfirmDeleteNotEmptyClass(owner, testClass)
                    : UiTestsManager.ConfirmDelete(owner, testClass.Name);
                if (!confirmed)
                    return new ExecResult(false, null);
            }

            string error;
            if (!m_databaseTestsManager.DeleteClass(testClass.ConnectionString, testClass.Database.Name, testClass.Name, out error))
                return new ExecResult(false, error);

            if (listener != null)
                listener.HandleObjectDeleted(testClass);
            return new ExecResult(true, null);
        }

        public ExecResult DeleteTest(IWin32Window owner, IStateListener listener, TestObject test)
        {
            if (!UiTestsManager.ConfirmDelete(owner, test.Name))
                return new ExecResult(false, null);

            string error;
            if (!m_databaseTestsManager.DeleteTest(test.ConnectionString, test.TestClass.Database.Name, test.TestClass.Name, test.Name, out error))
                return new ExecResult(false, error);

            if (listener != null)
                listener.HandleObjectDeleted(test);
            return new ExecResult(true, null);
        }

        /// <summary>
        /// Runs every test under the object (all servers for ServerObject.EMPTY), one after the other, until cancelled;
        /// a test that cannot be run is reported to the listener as failed, with the reason
        /// </summary>
        public ExecResult RunTest(IStateListener listener, IObject obj)
        {
            m_cancelled = false;

            List<TestObject> tests;
            try
            {
                tests = CollectTests(obj);
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Unable to read the tests to run", ex);
                listener.HandleMessage(obj, ex.Message);
                return new ExecResult(false, ex.Message);
            }

            listener.ResetLogState();
            listener.HandleRootObject(obj);
            listener.ResetProgress(obj.Name, tests.Count, obj.ObjectType);

            bool success = true;
            string lastError = null;
            foreach (TestObject test in tests)
            {
                if (m_cancelled)
                    return new ExecResult(ExecResultState.Cancelled, null);

                try
                {
                    m_databaseTestsManager.RunTest(listener, test);
                    success &= test.State == State.Success;
                }
                catch (Exception ex)
                {
                    LogHelper.LogException(string.Format("Unable to run test {0}", test.Name), ex);
                    test.State = State.Failure;
                    listener.HandleStateChanged(test);
                    listener.HandleMessage(test, string.Format("'{0}', failed: {1}", test.Name, ex.Message));
                    lastError = ex.Message;
                    success = false;
                }
            }

            return new ExecResult(success, lastError);
        }

        public void CancelRun()
        {
            m_cancelled = true;
        }

        /// <summary>
        /// Reads the object again: a database with its classes and tests, a class with its tests, a server with its
        /// databases; null when it can no longer be loaded
        /// </summary>
        public IObject Refresh(IObject obj)
        {
            var database = obj as DatabaseObject;
            if (database != null)
            {
                var result = m_databaseTestsManager.LoadDatabase(database.Server, database.Name);
                return result.Success ? result.Data : null;
            }

            var testClass = obj as TestClassObject;
            if (testClass != null)
                return m_databaseTestsManager.LoadTestClass(testClass.Database, testClass.Name);

            var server = obj as ServerObject;
            if (server != null)
            {
                var refreshed = new ServerObject(server.Name, server.ConnectionString);
                foreach (DatabaseObject db in server.Databases.ToArray())
                {
                    var result = m_databaseTestsManager.LoadDatabase(server, db.Name);
                    if (result.Success)
                        refreshed.AddDatabase(result.Data);
                }
                return refreshed;
            }

            return obj;
        }

        private List<TestObject> CollectTests(IObject obj)
        {
            var tests = new List<TestObject>();

            var test = obj as TestObject;
            if (test != null)
            {
                tests.Add(test);
                return tests;
            }

            var testClass = obj as TestClassObject;
            if (testClass != null)
            {
                tests.AddRange(testClass.Tests != null && testClass.Tests.Any() ? testClass.Tests : ReadTests(testClass));
                return tests;
            }

            var database = obj as DatabaseObject;
            if (database != null)
            {
                var classes = database.TestClasses != null && database.TestClasses.Any() ? database.TestClasses : ReadTestClasses(database);
                foreach (TestClassObject c in classes)
                    tests.AddRange(CollectTests(c));
                return tests;
            }

            var server = obj as ServerObject;
            if (server != null)
            {
                IEnumerable<ServerObject> servers = ServerObject.EMPTY.Equals(server) ? UiTestsManager.GetServers() : new[] { server };
                foreach (ServerObject s in servers)
                {
                    var databases = s.Databases != null && s.Databases.Any() ? s.Databases : UiTestsManager.GetDatabases(s);
                    foreach (DatabaseObject db in databases)
                        tests.AddRange(CollectTests(db));
                }
            }

            return tests;
        }

        private IEnumerable<TestClassObject> ReadTestClasses(DatabaseObject database)
        {
            var result = UiTestsManager.GetTestClasses(database);
            if (!result.Success)
                throw new InvalidOperationException(result.Message);
            return result.Data;
        }

        private IEnumerable<TestObject> ReadTests(TestClassObject testClass)
        {
            var result = UiTestsManager.GetTests(testClass);
            if (!result.Success)
                throw new InvalidOperationException(result.Message);
            return result.Data;
        }
    }
}
