using System.Collections.Generic;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Tests
{
    // Test double: answers the run calls from a table of tSQLt outputs instead of a server.
    internal class FakeTestsDataProvider : ITestsDataProvider
    {
        public readonly Dictionary<string, string> XmlOutputs = new Dictionary<string, string>();
        public readonly Dictionary<string, SqlResult> RunResults = new Dictionary<string, SqlResult>();

        public SqlResult ExecuteTest(string connectionString, string databaseName, string testClass, string testName, bool resultAsXml)
        {
            string xml;
            return XmlOutputs.TryGetValue(testClass + "." + testName, out xml) ? new SqlResult(true, xml) : new SqlResult(false, "Test failed");
        }

        public SqlResult RunTest(string connectionString, string databaseName, string className, string testName)
            => RunResults[className + "." + testName];

        public bool IsFrameworkInstalled(string connectionString, string databaseName, out string error) { error = null; return true; }
        public string InstallSampleDatabase(string connectionString) => throw new System.NotSupportedException();
        public string InstallPubsDemoKit(string connectionString) => throw new System.NotSupportedException();
        public DatabaseObjectWithVersion[] UpdateFramework(ServerObject server, DatabaseObjectWithVersion[] databases, Dictionary<string, FrameworkData> frameworkData) => throw new System.NotSupportedException();
        public DatabaseObjectWithVersion[] GetAllTestableDatabases(ServerObject server) => throw new System.NotSupportedException();
        public SqlResult CheckServer(string connectionString) => throw new System.NotSupportedException();
        public string[] GetDatabases(string connectionString) => throw new System.NotSupportedException();
        public SqlResult<string[]> GetTestClasses(string connectionString, string databaseName) => throw new System.NotSupportedException();
        public SqlResult<string[]> GetTests(string connectionString, string databaseName, string className) => throw new System.NotSupportedException();
        public string EditTestContent(string connectionString, string databaseName, string className, string name, out string error) => throw new System.NotSupportedException();
        public string EditTestClassContent(string connectionString, string databaseName, string className, out string error) => throw new System.NotSupportedException();
        public bool CreateTestClass(string connectionString, string databaseName, string className, out string error) => throw new System.NotSupportedException();
        public bool CreateTest(string connectionString, string databaseName, string className, string testName, out string error, bool fail = false) => throw new System.NotSupportedException();
        public bool RenameClass(string connectionString, string databaseName, string oldName, string newName, out string error) => throw new System.NotSupportedException();
        public bool RenameTest(string connectionString, string databaseName, string className, string oldName, string newName, out string error) => throw new System.NotSupportedException();
        public bool DeleteClass(string connectionString, string databaseName, string name, out string error) => throw new System.NotSupportedException();
        public bool DeleteTest(string connectionString, string databaseName, string className, string name, out string error) => throw new System.NotSupportedException();
    }

    internal class RecordingListener : IStateListener
    {
        public readonly List<State> States = new List<State>();
        public readonly List<string> Messages = new List<string>();

        public void HandleStateChanged(IObject obj) => States.Add(((TestObject)obj).State);
        public void HandleMessage(IObject source, string message) => Messages.Add(message);
        public void ResetProgress(string mainObjectName, int total, ObjectType type) { }
        public void ResetLogState() { }
        public void HandleRootObject(IObject obj) { }
        public void HandleObjectAdded(IObject parent, IObject newObj) { }
        public void HandleObjectRenamed(IObject oldObj, IObject newObj) { }
        public void HandleObjectDeleted(IObject obj) { }
    }
}
