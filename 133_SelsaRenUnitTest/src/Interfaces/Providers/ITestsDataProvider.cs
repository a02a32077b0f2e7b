/*
 * Declares data access that works with raw connection strings and database, class and test names
 * rather than the object tree. It checks whether the framework is installed, installs sample data,
 * lists databases, test classes and tests, runs or executes a test, and reads test and class
 * content. It also creates, renames and deletes classes and tests. Results come as SqlResult
 * values, plain arrays, or a bool or string with an out error.
 */
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Objects;
using System.Collections.Generic;

namespace SelsaRen.UnitTest.Interfaces.Providers
{
    public interface ITestsDataProvider
    {
        bool IsFrameworkInstalled(string connectionString, string databaseName, out string error);

        string InstallSampleDatabase(string connectionString);
        string InstallPubsDemoKit(string connectionString);

        DatabaseObjectWithVersion[] UpdateFramework(ServerObject server, DatabaseObjectWithVersion[] databases, Dictionary<string, FrameworkData> frameworkData);
        DatabaseObjectWithVersion[] GetAllTestableDatabases(ServerObject server);

        SqlResult CheckServer(string connectionString);
        string[] GetDatabases(string connectionString);
        SqlResult<string[]> GetTestClasses(string connectionString, string databaseName);
        SqlResult<string[]> GetTests(string connectionString, string databaseName, string className);
        SqlResult RunTest(string connectionString, string databaseName, string className, string testName);
        /// <summary>
        /// Unlike RunTest, ExecuteTest also takes a resultAsXml flag.
        /// </summary>
        SqlResult ExecuteTest(string connectionString, string databaseName, string testClass, string testName, bool resultAsXml);
        string EditTestContent(string connectionString, string databaseName, string className, string name, out string error);
        string EditTestClassContent(string connectionString, string databaseName, string className, out string error);
        bool CreateTestClass(string connectionString, string databaseName, string className, out string error);
        /// <summary>
        /// The fail parameter is optional and defaults to false, so callers may leave it out; it
        /// follows the out parameter.
        /// </summary>
        bool CreateTest(string connectionString, string databaseName, string className, string testName, out string error, bool fail = false);
        bool RenameClass(string connectionString, string databaseName, string oldName, string newName, out string error);
        bool RenameTest(string connectionString, string databaseName, string className, string oldName, string newName, out string error);
        bool DeleteClass(string connectionString, string databaseName, string name, out string error);
        bool DeleteTest(string connectionString, string databaseName, string className, string name, out string error);
    }
}
