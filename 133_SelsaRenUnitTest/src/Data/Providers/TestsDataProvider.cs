/*
 * Manages tSQLt unit tests in SQL Server databases: it lists databases, test classes (schemas) and
 * test procedures, and it creates, renames, deletes and runs them. Most methods that take a
 * connection string open their own SqlConnection and switch to the target database with
 * SqlHelper.UseDatabase. They then pass the open connection to private static helpers, which query
 * whatever database is current, so the switch must come first. Names reach SQL text through
 * EscapeLiteral for string literals and EscapeIdentifier for bracketed names. Outcomes return
 * either as a bool with an out error taken from Resources, or as SqlResult objects carrying
 * ReturnCodes values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Helpers;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Properties;
using SelsaRen.UnitTest.Utility;
using SelsaRen.UnitTest.Utility.UnitTestsOutput;

namespace SelsaRen.UnitTest.Data.Providers
{
    /// <summary>
    /// Instantiates and processes tests data provider for MS SQL Server 
    /// </summary>
    public class TestsDataProvider : ITestsDataProvider
    {
        /// <summary>
        /// Query used to get non-system DB names.
        /// </summary>
        private const string GET_NONSYSTEM_DB = "SELECT * FROM master.sys.databases WHERE Cast(CASE WHEN name IN('master', 'model', 'msdb', 'tempdb') THEN 1 ELSE is_distributor END As bit) = 0";

        /// <summary>
        /// Prefix of a Test Execution Units name. 
        /// <para>All tests should begin with it.</para>
        /// </summary>
        private const string TEST_PREFIX = "test";


        /// <summary>
        /// Static form of the framework check, so callers without a provider instance can use it;
        /// the interface method IsFrameworkInstalled forwards here.
        /// </summary>
        public static bool FrameworkInstalled(string connectionString, string databaseName, out string error)
        {
            return FrameworkHelper.IsFrameworkInstalled(connectionString, databaseName, out error);
        }

        public static bool SqlCopInstalled(string connectionString, string database, out string error)
        {
            return FrameworkHelper.IsSqlCopInstalled(connectionString, database, out error);
        }

        /// <summary>
        /// Determines that <paramref name="testClassName"/>  is valid unit test class
        /// </summary>
        /// <param name="connectionString">Connection string</param>
        /// <param name="databaseName">DB Name where framework placed</param>
        /// <param name="testClassName">Checking test class name</param>
        /// <returns>True, if <paramref name="testClassName"/> is test class, otherwise - false</returns>
        public static bool IsClass(string connectionString, string databaseName, string testClassName)
        {
            // The using block disposes the connection, closing it even when the existence query
            // throws.
            using (var connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // The switch must come before the check, because IsTestClassExists resolves
                // SCHEMA_ID and the tSQLt objects in the current database.
                SqlHelper.UseDatabase(connection, databaseName);
                return IsTestClassExists(connection, testClassName);
            }
        }

        #region ITestsDataProvider Members

        public bool IsFrameworkInstalled(string connectionString, string databaseName,
                                                     out string error)
        {
            return FrameworkInstalled(connectionString, databaseName, out error);
        }

        public string InstallSampleDatabase(string connectionString)
        {
            return FrameworkHelper.InstallSampleDatabase(connectionString);
        }

        public string InstallPubsDemoKit(string connectionString)
        {
            return FrameworkHelper.InstallPubsDemoKit(connectionString);
        }

        /// <summary>
        /// Reinstalls or updates the framework in each listed database over one shared connection
        /// and returns only the databases where that finished without an exception. A failure in
        /// one database is logged and the loop moves on. A failure to open the connection returns
        /// an empty array.
        /// </summary>
        public DatabaseObjectWithVersion[] UpdateFramework(ServerObject server,
                                                                         DatabaseObjectWithVersion[] databases,
                                                                         Dictionary<string, FrameworkData> frameworkData)
        {
            List<DatabaseObjectWithVersion> updated = new List<DatabaseObjectWithVersion>();

            // Builds one InMemoryFrameworkProvider per framework version key, so each database is
            // matched by its Version string. A database whose version has no entry makes the
            // lookup throw KeyNotFoundException, which the inner catch logs as a failed update.
            Dictionary<string, InMemoryFrameworkProvider> providersDictionary = frameworkData.ToDictionary(
                (pair) => pair.Key, (pair) => new InMemoryFrameworkProvider(pair.Value));

            try
            {
                using (SqlConnection connection = new SqlConnection(server.ConnectionString))
                {
                    connection.Open();

                    foreach (DatabaseObjectWithVersion database in databases)
                    {
                        try
                        {
                            FrameworkHelper.ReinstallOrUpdateFramework(
                                connection, database.Name, providersDictionary[database.Version]);
                            // Reached only after ReinstallOrUpdateFramework returned without
                            // throwing, so the result lists exactly the databases that were
                            // updated.
                            updated.Add(database);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.LogException(
                                string.Format("Failed to update database '{1}' at server '{0}'", server.Name, database),
                                ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException(string.Format("Unable connect to server '{0}'", server.Name), ex);
            }

            return updated.ToArray();
        }

        /// <summary>
        /// Returns those databases of server.Databases that have the framework installed and report
        /// a non-empty installed version. Because the list is declared outside the try, an
        /// exception partway through the loop still returns the databases collected before it.
        /// </summary>
        public DatabaseObjectWithVersion[] GetAllTestableDatabases(ServerObject server)
        {
            List<DatabaseObjectWithVersion> testableDbs = new List<DatabaseObjectWithVersion>();

            try
            {
                using (SqlConnection connection = new SqlConnection(server.ConnectionString))
                {
                    connection.Open();
                    // Receives the reason for a failed check on each iteration, but nothing reads
                    // it; the bool result alone decides.
                    string error;

                    foreach (DatabaseObject databaseObject in server.Databases)
                    {
                        if (FrameworkHelper.IsFrameworkInstalled(connection, databaseObject.Name, out error))
                        {
                            string installedVersion = FrameworkHelper.GetInstalledVersion(connection, databaseObject.Name);
                            if (string.IsNullOrEmpty(installedVersion))
                            {
                                // A database with the framework but no readable version is logged
                                // and left out, so it cannot be offered for UpdateFramework, which
                                // needs a version key.
                                LogHelper.LogInformation(string.Format("Installed version not found for database '{0}'", databaseObject.Name));
                            }
                            else
                            {
                                testableDbs.Add(new DatabaseObjectWithVersion(databaseObject.Server, databaseObject.Name, installedVersion));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogException(string.Format("Unable connect to server '{0}'", server.Name), ex);
            }

            return testableDbs.ToArray();
        }


        /// <summary>
        /// Opening the connection is the whole check. An unreachable server throws from Open
        /// instead of returning a failed result, so any result that is returned has Success set to
        /// true.
        /// </summary>
        public SqlResult CheckServer(string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                connection.Close();
            }

            return new SqlResult(true, string.Empty);
        }

        public string[] GetDatabases(string connectionString)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                // The query drops master, model, msdb and tempdb, and any database flagged as a
                // distributor; only the name column of each remaining row is returned.
                DataTable databases = SqlHelper.ExecTableQuery(connection, GET_NONSYSTEM_DB);

                return databases.Rows.Cast<DataRow>().Select(row => row["name"].ToString()).ToArray();
            }
        }

        /// <summary>
        /// Checks the framework before switching databases, because FrameworkHelper receives the
        /// database name directly; test classes are then read from tSQLt.TestClasses in that
        /// database.
        /// </summary>
        public SqlResult<string[]> GetTestClasses(string connectionString,
                                                              string databaseName)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();

                string error;
                if (!FrameworkHelper.IsFrameworkInstalled(connection, databaseName, out error))
                {
                    // The SqlResult(int, T) constructor sets State to Error, so the caller gets
                    // Success false with ErrorCode 101 (FrameworkNotInstalled) and null Data.
                    return new SqlResult<string[]>((int)ReturnCodes.FrameworkNotInstalled, null)
                    {
                        Message = Resources.Testing_framework_not_found
                    };
                }

                SqlHelper.UseDatabase(connection, databaseName);
                string[] testClasses = GetTestClasses(connection);
                return new SqlResult<string[]>(true, testClasses);
            }
        }

        /// <summary>
        /// Returns the names of the test procedures in one class. A missing class yields Success
        /// false with null Data and only a Message, without a ReturnCodes value.
        /// </summary>
        public SqlResult<string[]> GetTests(string connectionString,
                                                       string databaseName, string className)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!IsTestClassExists(connection, className))
                {
                    return new SqlResult<string[]>(false, null)
                    {
                        Message = Resources.Test_class_not_found
                    };
                }

                return GetTests(connection, className);
            }
        }

        /// <summary>
        /// Runs one test with the XML formatter and reduces the output to that test's own
        /// SqlResult. ExecuteTest produces the raw output, TestsOutputProcessor parses it, and
        /// exactly one parsed result is required.
        /// </summary>
        public SqlResult RunTest(string connectionString,
                                             string databaseName, string className, string testName)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                bool resultAsXml = true;

                // Failures from ExecuteTest (missing class or test, SQL error, empty output) are
                // returned unchanged, so their ErrorCode reaches the caller.
                SqlResult res = ExecuteTest(connection, className, testName, resultAsXml);

                if (!res.Success)
                {
                    return res;
                }

                List<SqlResult> unitTestResults;

                if (resultAsXml)
                {
                    // A null parse, a failed parse, or any count of results other than one
                    // collapses into the same "Test failed" result. The specific reason goes only
                    // to the log.
                    TestsSetExecResult testsSetExecResult = TestsOutputProcessor.ParseXml(res.Data);

                    if (testsSetExecResult == null)
                    {
                        LogHelper.LogWarning("Output is null");
                        return new SqlResult(false, "Test failed");
                    }

                    if (!testsSetExecResult.Success)
                    {
                        LogHelper.LogWarning(testsSetExecResult.Data);
                        return new SqlResult(false, "Test failed");
                    }

                    // The check also rejects zero results, even though the log text mentions too
                    // many.
                    if (testsSetExecResult.TestsResults.Length != 1)
                    {
                        LogHelper.LogWarning("Results parsing failed. Too many results");
                        return new SqlResult(false, "Test failed");
                    }

                    unitTestResults = new List<SqlResult> { testsSetExecResult.TestsResults[0] };
                }
                else
                {
                    // The text formatter's output is split into per-test results, and the same
                    // exactly-one rule applies.
                    unitTestResults = TestsOutputProcessor.ParseText(res.Data);

                    if (unitTestResults.Count != 1)
                    {
                        LogHelper.LogWarning("Results parsing failed. Too many results");
                        return new SqlResult(false, "Test failed");
                    }
                }

                return unitTestResults[0];
            }
        }

        /// <summary>
        /// Returns the raw runner output in Data, unparsed, after switching to the named database.
        /// </summary>
        public SqlResult ExecuteTest(string connectionString, string databaseName,
                                                 string testClass, string testName, bool resultAsXml)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                return ExecuteTest(connection, testClass, testName, resultAsXml);
            }
        }

        /// <summary>
        /// Produces an editable script: a USE line, a GO line, then the procedure text rewritten to
        /// ALTER PROCEDURE. The class is checked before the test, so the error names the first
        /// level that is missing.
        /// </summary>
        public string EditTestContent(string connectionString, string databaseName,
                                                string className, string name, out string error)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!IsTestClassExists(connection, className))
                {
                    error = Resources.Test_class_not_found;
                    return null;
                }

                if (!IsTestExists(connection, className, name))
                {
                    error = Resources.Test_not_found;
                    return null;
                }

                error = null;
                return EditTestContent(connection, databaseName, className, name);
            }
        }

        /// <summary>
        /// Concatenates the script of every test in the class, each followed by a GO line. Each
        /// test script carries its own USE and GO, so with two tests the output reads USE, GO,
        /// ALTER, GO, USE, GO, ALTER, GO. A class with no tests yields an empty string with error
        /// null.
        /// </summary>
        public string EditTestClassContent(string connectionString, string databaseName,
                                                      string className, out string error)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!IsTestClassExists(connection, className))
                {
                    error = Resources.Test_class_not_found;
                    return null;
                }

                SqlResult<string[]> result = GetTests(connection, className);

                if (!result.Success)
                {
                    error = result.Message;
                    return null;
                }

                StringBuilder sb = new StringBuilder();

                foreach (string test in result.Data)
                {
                    sb.AppendLine(EditTestContent(connection, databaseName, className, test));
                    sb.AppendLine("GO");
                }

                error = null;
                return sb.ToString();
            }
        }

        /// <summary>
        /// Opens a separate connection through IsClass instead of reusing one, so each call costs a
        /// connect and a database switch.
        /// </summary>
        public bool IsTestClassExists(string connectionString, string databaseName,
                                                  string testClassName)
        {
            return IsClass(connectionString, databaseName, testClassName);
        }

        /// <summary>
        /// The existence check and the creation both happen in the static overload; when it returns
        /// false, its out error is passed through unchanged.
        /// </summary>
        public bool CreateTestClass(string connectionString, string databaseName,
                                                string className, out string error)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!CreateTestClass(connection, className, out error))
                {
                    return false;
                }
            }

            error = null;
            return true;
        }

        /// <summary>
        /// Validates the name before any connection is opened. Apostrophes are rejected, then right
        /// square brackets, then any name lacking the "test" prefix. The order decides the message:
        /// "test'x" reports the apostrophe error. These checks matter because CreateProcedure
        /// formats the name straight into the procedure template.
        /// </summary>
        public bool CreateTest(string connectionString, string databaseName,
                                           string className, string testName, out string error, bool fail = false)
        {
            if (testName.Contains("'"))
            {
                error = Resources.Apostrophe_error;
                return false;
            }

            if (testName.Contains(@"]"))
            {
                error = Resources.RightSquareBracket_error;
                return false;
            }

            if (!IsTestNameValid(testName))
            {
                error = Resources.Test_name_should_start_with__test__prefix;
                return false;
            }

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                // With fail set, CreateProcedure adds a tSQLt.Fail call to the body, so the new
                // test fails until it is edited.
                if (!CreateTest(connection, className, testName, out error, fail))
                {
                    return false;
                }
            }

            error = null;
            return true;
        }

        public bool RenameClass(string connectionString, string databaseName,
                                            string oldName, string newName, out string error)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!IsTestClassExists(connection, oldName))
                {
                    error = Resources.Old_test_class_not_found;
                    return false;
                }

                if (IsTestClassExists(connection, newName))
                {
                    error = Resources.New_test_class_already_exists;
                    return false;
                }

                // tSQLt.RenameClass takes both names as string arguments, so only quote escaping
                // applies: "O'Brien" becomes 'O''Brien'. The call can omit EXEC because it is the
                // first statement of its batch.
                string query = string.Format("tSQLt.RenameClass '{0}', '{1}'", EscapeLiteral(oldName), EscapeLiteral(newName));

                SqlHelper.ExecNonQuery(connection, query);
            }

            error = null;
            return true;
        }

        /// <summary>
        /// A test is a stored procedure, so renaming means reading the old procedure's text,
        /// creating a procedure under the new name from it, then dropping the old one. The prefix
        /// checks on both names run after the connection is already open.
        /// </summary>
        public bool RenameTest(string connectionString, string databaseName,
                                           string className, string oldName, string newName, out string error)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!IsTestNameValid(oldName))
                {
                    error = Resources.Old_test_name_should_start_with__test__prefix;
                    return false;
                }

                if (!IsTestNameValid(newName))
                {
                    error = Resources.New_test_name_should_start_with__test__prefix;
                    return false;
                }

                if (!IsTestExists(connection, className, oldName))
                {
                    error = Resources.Old_test_not_found;
                    return false;
                }

                if (IsTestExists(connection, className, newName))
                {
                    error = Resources.New_test_not_found;
                    return false;
                }

                // GetTestContent returns the text already rewritten to ALTER PROCEDURE
                // [class].[oldName]; ModifyProcedureName turns it back into CREATE and swaps in
                // the new name.
                string spBody = GetTestContent(connection, databaseName, className, oldName);

                // Create then drop: the new procedure is built from the saved body with only the
                // name in its header changed.
                string modifiedSpBody = ModifyProcedureName(spBody, className, oldName, newName);
                // Because the create runs first, an exception here leaves the old test in place,
                // and no drop is attempted.
                SqlHelper.ExecNonQuery(connection, modifiedSpBody);

                // The drop is guarded by OBJECT_ID with type 'P', so it does nothing if no
                // procedure by the old name is found.
                string query = DropProcedureIfExists(className, oldName);
                SqlHelper.ExecNonQuery(connection, query);
            }

            error = null;
            return true;
        }

        /// <summary>
        /// Removes the whole test class through tSQLt.DropClass, after confirming that the class
        /// exists.
        /// </summary>
        public bool DeleteClass(string connectionString, string databaseName,
                                            string name, out string error)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!IsTestClassExists(connection, name))
                {
                    error = Resources.Test_class_not_found;
                    return false;
                }

                DropClass(connection, name);
            }

            error = null;
            return true;
        }

        /// <summary>
        /// Both levels are checked before the drop, so a missing class and a missing test give
        /// different errors.
        /// </summary>
        public bool DeleteTest(string connectionString, string databaseName,
                                           string className, string name, out string error)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, databaseName);

                if (!IsTestClassExists(connection, className))
                {
                    error = Resources.Test_class_not_found;
                    return false;
                }

                if (!IsTestExists(connection, className, name))
                {
                    error = Resources.Test_not_found;
                    return false;
                }

                // Both parts are bracket-escaped: a class named "a]b" becomes [a]]b].
                string query = string.Format("DROP PROCEDURE [{0}].[{1}]", EscapeIdentifier(className), EscapeIdentifier(name));

                SqlHelper.ExecNonQuery(connection, query);
            }

            error = null;
            return true;
        }

        /// <summary>
        /// Applies the name-prefix rule before touching the server. A name without the "test"
        /// prefix returns false without connecting.
        /// </summary>
        public bool IsTestExists(string connectionString, string dbName, string testClass, string test)
        {
            return IsTest(connectionString, dbName, testClass, test);
        }

        #endregion

        /// <summary>
        /// Check if <paramref name="testName"/> is valid test name (starts with <see cref="TEST_PREFIX"/>)
        /// </summary>
        /// <param name="testName">Checking test name</param>
        /// <returns>True if <paramref name="testName"/> is valid, otherwise - false</returns>
        public static bool IsTestNameValid(string testName)
        {
            // StartsWith here is case-sensitive: "testFoo" and "test" pass, while "TestFoo", null
            // and empty fail.
            return !string.IsNullOrEmpty(testName) && testName.StartsWith(TEST_PREFIX);
        }

        /// <summary>
        /// Determines that <paramref name="test"/> name has correct prefix and 
        /// <paramref name="testClass"/> is test class (class that implemented as stored procedure schema)
        /// </summary>
        /// <returns>True, if name has correct prefix and is test class (schema of stored procedure),
        /// otherwise - false</returns>
        internal static bool IsTest(string connectionString, string dbName,
                                    string testClass, string test)
        {
            // We can't create test names that do not start from testPrefix, so we just should't check them
            if (!IsTestNameValid(test))
            {
                return false;
            }

            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                SqlHelper.UseDatabase(connection, dbName);

                return IsTestExists(connection, testClass, test);
            }
        }

        /// <summary>
        /// Create new test class in specified database
        /// </summary>
        public static bool CreateTestClass(SqlConnection connection, string className, out string error)
        {
            // The existence check runs first, so an existing class yields an error and no
            // NewTestClass call is made.
            if (IsTestClassExists(connection, className))
            {
                error = Resources.Class_with_same_name_already_exists;
                return false;
            }

            // The class name is passed to tSQLt.NewTestClass as a string literal, so only single
            // quotes are doubled.
            string query = string.Format("EXEC tSQLt.NewTestClass '{0}';", EscapeLiteral(className));

            SqlHelper.ExecNonQuery(connection, query);

            error = null;
            return true;
        }

        /// <summary>
        /// Create new test in specified class
        /// </summary>
        public static bool CreateTest(SqlConnection connection, string className, string testName, out string error, bool fail = false)
        {
            if (!IsTestClassExists(connection, className))
            {
                error = Resources.Test_class_not_found;
                return false;
            }

            if (IsTestExists(connection, className, testName))
            {
                error = Resources.Test_with_same_name_already_exists;
                return false;
            }

            // This overload does not check the "test" prefix or reject quotes and brackets; only
            // the connection-string overload does, so direct callers must validate the name
            // themselves.
            CreateProcedure(connection, className, testName, fail);

            error = null;
            return true;
        }

        internal static void CreateProcedure(SqlConnection connection, string testClassName,
                                           string testName, bool fail = false)
        {
            // The embedded template is used as a composite format string, with {0} for the class
            // and {1} for the test name. Any literal braces it contains must be doubled.
            string template = Utils.GetEmbeddedText(@"Scripts.StoredProcedureTemplate.sql");

            // The fail statement goes on its own line, just before the template's final END. Its
            // line ending matches the template's line ending.
            if (fail)
            {
                int index;
                bool lineEnd = true;

                // Example: a template ending in "\r\nEND" of length L gives index L-4, which is
                // the '\n'. Inserting at index+1 places "EXEC tSQLt.Fail 'Test failed';\r\n"
                // directly before END. In this first branch the line ending follows whether the
                // template contains "\r\n" anywhere. The ending "\nEND\r\n" keeps CRLF, "\nEND\n"
                // switches to LF, and any other ending throws. The matching ignores case, so a
                // final "end" also qualifies.
                if (template.EndsWith("\nEND", StringComparison.InvariantCultureIgnoreCase))
                {
                    index = template.Length - "\nEND".Length;
                    lineEnd = template.Contains("\r\n");
                }
                else if (template.EndsWith("\nEND\r\n", StringComparison.InvariantCultureIgnoreCase))
                {
                    index = template.Length - "\nEND\r\n".Length;
                }
                else if (template.EndsWith("\nEND\n", StringComparison.InvariantCultureIgnoreCase))
                {
                    index = template.Length - "\nEND\n".Length;
                    lineEnd = false;
                }
                else
                {
                    throw new Exception("Can not insert tSQLt.Fail");
                }

                string statement = "EXEC tSQLt.Fail 'Test failed';";

                template = template.Insert(index + 1, string.Format("{0}{1}", statement, lineEnd ? "\r\n" : "\n"));
            }

            // The inserted statement contains no braces, so formatting after the insertion
            // substitutes only the class and test names.
            string query = string.Format(template, testClassName, testName);

            SqlHelper.ExecNonQuery(connection, query);
        }

        /// <summary>
        /// Delete all test classses in specified database
        /// </summary>
        internal static void DeleteAllClasses(SqlConnection connection, string database)
        {
            // Switches database itself, then drops every class listed in tSQLt.TestClasses. The
            // list is fully read into an array before the first drop, so dropping classes does not
            // disturb the iteration.
            SqlHelper.UseDatabase(connection, database);

            foreach (string testClass in GetTestClasses(connection))
            {
                DropClass(connection, testClass);
            }
        }

        /// <summary>
        /// Determines that <paramref name="testClassName"/>  is valid unit test class
        /// </summary>
        /// <param name="connection">sql connection</param>
        /// <param name="testClassName">Checking test class name</param>
        /// <returns>True, if <paramref name="testClassName"/> is test class, otherwise - false</returns>
        private static bool IsTestClassExists(SqlConnection connection, string testClassName)
        {
            // Either branch selects exactly one integer row, so Rows[0][0] always exists and the
            // int cast holds; the class name is quote-escaped because it appears only inside
            // literals.
            string query = string.Format(@"IF SCHEMA_ID('{0}') IS NOT NULL AND tSQLt.Private_IsTestClass('{0}') = 1 
    select 1
else
	select 0", EscapeLiteral(testClassName));

            return ((int)SqlHelper.ExecTableQuery(connection, query).Rows[0][0] == 1);
        }

        /// <summary>
        /// Determines that <paramref name="testName"/> name has correct prefix and 
        /// <paramref name="testClassName"/> has this test (schema of stored procedure)
        /// </summary>
        /// <returns>True, if name and class has test (schema of stored procedure),
        /// otherwise - false</returns>
        private static bool IsTestExists(SqlConnection connection,
                                    string testClassName, string testName)
        {
            // Matches the test by schema id and by exact Name in tSQLt.Tests. The test name is
            // compared as a literal, so only quotes are escaped.
            string query = string.Format(@"IF SCHEMA_ID('{0}') IS NOT NULL AND 
EXISTS(select Name from tSQLt.Tests where SchemaId = SCHEMA_ID('{0}') AND Name = '{1}')
    select 1
else
	select 0", EscapeLiteral(testClassName), EscapeLiteral(testName));

            return ((int)SqlHelper.ExecTableQuery(connection, query).Rows[0][0] == 1);
        }

        /// <summary>
        /// Return array of existing classes in a specified database
        /// </summary>
        internal static string[] GetTestClasses(SqlConnection connection)
        {
            // Reads the class list from the current database, so the caller must already have
            // switched to the right one.
            DataTable classes = SqlHelper.ExecTableQuery(connection, "select Name from tSQLt.TestClasses");

            return classes.Rows.Cast<DataRow>().Select(row => row["Name"].ToString()).ToArray();
        }

        /// <summary>
        /// Return stored procedure body definition.
        /// <para>Should be executed after IsTestClassExists()</para>
        /// </summary>
        private static string GetTestContent(SqlConnection connection,
                                             string databaseName, string className, string name)
        {
            // The names sit in bracketed identifiers inside an N'' literal, so they are
            // bracket-escaped first and quote-escaped second. For example, a class "o'b]" becomes
            // "o'b]]" and then "o''b]]".
            string query = string.Format("EXEC sp_helptext N'[{0}].[{1}].[{2}]';",
                EscapeLiteral(EscapeIdentifier(databaseName)), EscapeLiteral(EscapeIdentifier(className)), EscapeLiteral(EscapeIdentifier(name)));

            DataTable definition = SqlHelper.ExecTableQuery(connection, query);

            StringBuilder sb = new StringBuilder();

            // sp_helptext returns the definition split across rows, and appending the rows in
            // order without separators rebuilds the text.
            foreach (DataRow row in definition.Rows)
            {
                sb.Append(row[0]);
            }

            string spBody = sb.ToString();
            // The header may use any keyword case and bracketed or plain names after the dot.
            int createIndex = spBody.IndexOf("CREATE PROC", StringComparison.OrdinalIgnoreCase);
            // Example: "CREATE PROCEDURE [c].[testA] AS ..." finds ".[testA" at the dot. nameEnd
            // is nameIndex+2+5, which lands on ']', and the bracket step moves past it. For
            // "CREATE PROC c.testA AS", the fallback finds ".testA" and nameEnd is nameIndex+1+5.
            // Either way the header is replaced with "ALTER PROCEDURE [c].[testA]", and any text
            // before CREATE is kept.
            int nameIndex = spBody.IndexOf(".[" + name, createIndex, StringComparison.OrdinalIgnoreCase);
            // nameEnd is computed for the bracketed form before the miss check, and the fallback
            // recomputes it for the plain form.
            int nameEnd = nameIndex + 2 + name.Length;
            if (nameIndex < 0)
            {
                nameIndex = spBody.IndexOf("." + name, createIndex, StringComparison.OrdinalIgnoreCase);
                nameEnd = nameIndex + 1 + name.Length;
            }
            if (nameEnd < spBody.Length && spBody[nameEnd] == ']')
            {
                nameEnd++;
            }

            spBody = spBody.Substring(0, createIndex) + "ALTER PROCEDURE [" + className + "].[" + name + "]" +
                     spBody.Substring(nameEnd);

            return spBody;
        }

        /// <summary>
        /// Only builds the SQL text; the caller executes it. OBJECT_ID receives a two-part name
        /// inside a literal, while DROP uses escaped bracketed identifiers.
        /// </summary>
        private static string DropProcedureIfExists(string className, string oldName)
        {
            return string.Format(@"IF OBJECT_ID ( '{0}.{1}', 'P' ) IS NOT NULL 
    DROP PROCEDURE [{2}].[{3}];", EscapeLiteral(className), EscapeLiteral(oldName), EscapeIdentifier(className), EscapeIdentifier(oldName));
        }

        /// <summary>
        /// Return stored procedure body definition.
        /// <para>Should be executed after IsTestClassExists()</para>
        /// </summary>
        private static string EditTestContent(SqlConnection connection, string databaseName, string className, string name)
        {
            // GO is a batch separator for client tools, not T-SQL, so this script is meant for an
            // editor or script runner rather than a single server call.
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("USE [{0}]", databaseName));
            sb.AppendLine("GO");

            sb.AppendLine(GetTestContent(connection, databaseName, className, name));

            return sb.ToString();
        }

        /// <summary>
        /// Works on the ALTER form from GetTestContent. It changes ALTER PROCEDURE to CREATE
        /// PROCEDURE only in the text before the first ".[oldName", which leaves the body alone. It
        /// then finds the class qualifier after CREATE PROCEDURE, first as "class." and then as
        /// "[class].", and replaces the first oldName after it. Example: "ALTER PROCEDURE
        /// [c].[testA] AS EXEC testA2" renamed to testB gives "CREATE PROCEDURE [c].[testB] AS EXEC
        /// testA2".
        /// </summary>
        private static string ModifyProcedureName(string spBody,
                                                  string testClass, string oldName, string newName)
        {
            string spBodyNew = spBody;
            spBodyNew = spBodyNew.Substring(0, spBodyNew.IndexOf(".[" + oldName)).Replace("ALTER PROCEDURE", "CREATE PROCEDURE") +
                        spBodyNew.Substring(spBodyNew.IndexOf(".[" + oldName));

            string templateFirst = "CREATE PROCEDURE";
            int indexBody = spBodyNew.IndexOf(templateFirst);

            int indexProc = indexBody;

            string classNameSearch = string.Format("{0}.", testClass);

            indexProc = spBodyNew.IndexOf(classNameSearch, indexBody);

            if (indexProc < 0)
            {
                classNameSearch = string.Format("[{0}].", testClass);
                indexProc = spBodyNew.IndexOf(classNameSearch, indexBody);
            }

            indexProc = spBodyNew.IndexOf(oldName, indexProc);

            return spBodyNew.Substring(0, indexProc) + newName +
                   spBodyNew.Substring(indexProc + oldName.Length);
        }

        /// <summary>
        /// Get string array of tests (methods of sql tests class) by specified class name.
        /// <para>Should be executed after IsTestClassExists()</para>
        /// </summary>
        private static SqlResult<string[]> GetTests(SqlConnection connection, string testClassName)
        {
            // Reads the test names of one schema from tSQLt.Tests. The result is always marked
            // successful, and an empty class gives an empty array.
            string query = string.Format("select Name from tSQLt.Tests where SchemaId = SCHEMA_ID('{0}')", EscapeLiteral(testClassName));

            DataTable tests = SqlHelper.ExecTableQuery(connection, query);

            return new SqlResult<string[]>(true, tests.Rows.Cast<DataRow>().Select(row => row["Name"].ToString()).ToArray());
        }

        /// <summary>
        /// Drop schema by specified name.
        /// <para>Should be executed after IsTestClassExists()</para>
        /// </summary>
        private static void DropClass(SqlConnection connection, string name)
        {
            // The call can omit EXEC because it is the only statement in its batch; the name is
            // passed as a quote-escaped literal.
            string query = string.Format("tSQLt.DropClass '{0}'", EscapeLiteral(name));

            SqlHelper.ExecNonQuery(connection, query);
        }

        /// <summary>
        /// Doubles single quotes so the value can be placed inside a SQL string literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            // Example: "O'Neil" becomes "O''Neil"; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Doubles closing brackets so the value can be placed inside a bracketed SQL identifier.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            // Example: "a]b" becomes "a]]b", which fits inside [a]]b]; null is returned as null.
            return value == null ? null : value.Replace("]", "]]");
        }

        /// <summary>
        /// Executes specified test that is member of specified test class.
        /// </summary>
        /// <param name="connection">SqlConnection object</param>
        /// <param name="className">Class name to execute test in</param>
        /// <param name="testName">Test name to execute</param>
        /// <param name="resultAsXml">Show the results as XML or not</param>
        /// <returns>Successful result holding the test output, otherwise - failed result</returns>
        private SqlResult ExecuteTest(SqlConnection connection, string className, string testName, bool resultAsXml)
        {
            // The class is checked before the test so the two failures carry distinct codes, 111
            // (ClassNotFound) and 112 (TestsNotFound), before anything runs.
            if (!IsTestClassExists(connection, className))
            {
                return new SqlResult((int)ReturnCodes.ClassNotFound, string.Format("Test class [{0}] not found", className));
            }

            if (!IsTestExists(connection, className, testName))
            {
                return new SqlResult((int)ReturnCodes.TestsNotFound, string.Format("Test [{0}].[{1}] not found", className, testName));
            }

            string tests;
            
            try
            {
                // tSQLt.Run receives "[class].[test]" as a string literal, so brackets are escaped
                // first and quotes second.
                string execStmt = string.Format("EXEC tSQLt.Run '[{0}].[{1}]';",
                    EscapeLiteral(EscapeIdentifier(className)), EscapeLiteral(EscapeIdentifier(testName)));

                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                if (resultAsXml)
                {
                    // The formatter is set before the run to match resultAsXml; the shape of the
                    // output that RunTest parses depends on it.
                    SqlHelper.ExecNonQuery(connection, "EXEC tSQLt.SetTestResultFormatter @Formatter='tSQLt.XmlResultFormatter'");

                    DataSet data = SqlHelper.ExecDatasetSql(connection, execStmt);

                    if (data.Tables.Count == 0)
                    {
                        tests = string.Empty;
                    }
                    else
                    {
                        // Only the last result table is read. Its cells are concatenated in row
                        // and column order, which rejoins XML split across several cells.
                        foreach (DataRow row in data.Tables[data.Tables.Count - 1].Rows)
                        {
                            foreach (object item in row.ItemArray)
                            {
                                sb.Append(item);
                            }
                        }

                        tests = sb.ToString();
                    }
                }
                else
                {
                    SqlHelper.ExecNonQuery(connection, "EXEC tSQLt.SetTestResultFormatter @Formatter='tSQLt.DefaultResultFormatter'");
                    // The default formatter's output is read through SqlHelper.ExecInfo rather
                    // than from a result set.
                    tests = SqlHelper.ExecInfo(connection, execStmt);
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is turned into a failed SqlResult; other exception types
                // propagate to the caller.
                return Utils.ConvertToSqlResult(ex);
            }

            // No result tables, empty cells or empty text all end here as ExecutionResultNotFound
            // (114).
            if (string.IsNullOrEmpty(tests))
            {
                LogHelper.LogWarning("Tests execution result is empty");
                return new SqlResult((int)ReturnCodes.ExecutionResultNotFound, "Test failed");
            }

            return new SqlResult(true, tests);
        }
    }
}
