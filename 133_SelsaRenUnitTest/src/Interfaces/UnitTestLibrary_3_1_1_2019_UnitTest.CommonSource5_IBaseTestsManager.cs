using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Objects;

namespace SelsaRen.UnitTest.Interfaces
{
    /// <summary>
    /// Common methods for UTE managers
    /// </summary>
    public interface IBaseTestsManager
    {
        /// <summary>
        /// Get all servers levels from UTE configuration file.
        /// <para>
        /// Returned result has a tree structure: all results at the first level are servers, 
        /// at the second level - database at server, at third level - testable class at database
        /// </para>
        /// </summary>
        ServerObject[] GetServers();

        /// <summary>
        /// Gets available databases on the specified server
        /// </summary>
        /// <param name="server">Server to get databases from</param>
        DatabaseObject[] GetDatabases(ServerObject server);

        /// <summary>
        /// Gets available Test Execution Units from the specified database
        /// </summary>
        /// <param name="database">Database to get unit tests from</param>
        SqlResult<TestClassObject[]> GetTestClasses(DatabaseObject database);

        /// <summary>
        /// Gets unit tests from the specified class in the database
        /// </summary>
        /// <param name="testClass">Class to get tests from</param>
        SqlResult<TestObject[]> GetTests(TestClassObject testClass);
    }
}
