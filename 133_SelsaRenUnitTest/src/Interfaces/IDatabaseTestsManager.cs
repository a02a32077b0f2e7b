/*
 * Declares the database-level test operations. These cover checking a server, loading databases
 * and test classes, running and executing tests, reading test and class content, and creating,
 * renaming and deleting classes and tests. They also list testable databases, update the framework
 * and install sample data. Most methods take ServerObject, DatabaseObject, TestClassObject or
 * TestObject. Rename and delete instead take a connection string plus database and class names.
 * Problems come back as SqlResult or ExecResult values, or through an out error string beside a
 * bool or object result.
 */
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Objects;
using System.Collections.Generic;

namespace SelsaRen.UnitTest.Interfaces
{
    public interface IDatabaseTestsManager : IBaseTestsManager
    {
        int Threshold { get; set; }
        SqlResult CheckServer(ServerObject server);
        SqlResult<DatabaseObject> LoadDatabase(ServerObject server, string databaseName);
        TestClassObject LoadTestClass(DatabaseObject database, string className);
        ExecResult RunTest(IStateListener listener, TestObject test);
        string GetTestContent(TestObject test, out string error);
        string GetTestClassContent(TestClassObject testClass, out string error);
        TestClassObject CreateTestClass(DatabaseObject database, string testClassName, out string error);
        TestObject CreateTest(TestClassObject testClass, string testName, out string error);
        bool RenameClass(string connectionString, string databaseName, string oldName, string newName, out string error);
        bool RenameTest(string connectionString, string databaseName, string className, string oldName, string newName, out string error);
        bool DeleteClass(string connectionString, string databaseName, string name, out string error);
        bool DeleteTest(string connectionString, string databaseName, string testClassName, string name, out string error);
        SqlResult ExecuteTests(TestObject[] tests);
        DatabaseObjectWithVersion[] GetAllTestableDatabases(ServerObject server);
        DatabaseObjectWithVersion[] UpdateFramework(ServerObject server, DatabaseObjectWithVersion[] databases, Dictionary<string, FrameworkData> frameworkData);
        string InstallSampleDatabase(string connectionString);
        string InstallPubsDemoKit(string connectionString);
    }
}
