/*
 * Manages database unit tests through an injected tests data provider. It loads a server's
 * databases, test classes and tests into an object tree, and it creates, renames, deletes and runs
 * them, returning provider failures as result objects instead of exceptions. ExecuteTests runs
 * tests from one database one by one, merges each test's output into one XML report and grades it
 * against Threshold. That report is the input for CreateInfoInOutputDatabase, which writes it into
 * ut tables of a repository database, and for CreateSQLScript, which turns it into standalone
 * T-SQL text.
 */
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Helpers;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Web;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Properties;
using SelsaRen.UnitTest.Utility.UnitTestsOutput;
using SelsaRen.UnitTest.Utility;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace SelsaRen.UnitTest
{
    public class DatabaseTestsManager : IDatabaseTestsManager
    {
        #region fields

        /// <summary>
        /// All instance operations go through this provider; it is assigned once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly ITestsDataProvider m_testsDataProvider;
        /// <summary>
        /// Placeholder in SQL_SCRIPT_OUTPUT_DATABASE that CreateInfoInOutputDatabase replaces with
        /// the bracket-escaped repository name.
        /// </summary>
        private const string REPOSITORY_NAME = "%REPOSITORY_NAME%";
        /// <summary>
        /// Table definitions written by CreateSQLScript into the generated script; each table is
        /// created only when no user table of that name exists, so rerunning the script keeps
        /// existing rows. GO is a batch separator for script tools, not a T-SQL statement, so this
        /// text suits a script file. Its summary column names differ from the ut version, but the
        /// INSERT statements list no columns and fill them by position, so both definitions must
        /// keep the same column order and count.
        /// </summary>
        private const string SQL_SCRIPT_POPULATE_REPOSITORY =
@"
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[TestsSummaries]') AND OBJECTPROPERTY(id, N'ISUSERTABLE') = 1)
BEGIN
	CREATE TABLE [TestsSummaries] (
		[ID][CHAR] (255) NOT NULL,
		[Server] [NVARCHAR] (128) NULL,
		[Database] [NVARCHAR] (128) NULL,
		[ExecutedTests] [INT] NULL,
		[PassedTests] [INT] NULL,
		[FailedTests] [INT] NULL,
		[TestsWithErrors] [INT] NULL,
		[Threshold] [INT] NULL,
		[Result] [NVARCHAR] (7) NULL,
		[ExecutionStarted] [DATETIME] NULL,
		CONSTRAINT[PK_TestsSummaries] PRIMARY KEY ([ID])
	)
END
IF NOT EXISTS (SELECT * FROM dbo.sysobjects WHERE id = OBJECT_ID(N'[ExecutedUnitTests]') AND OBJECTPROPERTY(id, N'ISUSERTABLE') = 1)
BEGIN
	CREATE TABLE [ExecutedUnitTests] (
		[ID][CHAR](255) NOT NULL,
		[TestNumber][INT] NOT NULL,
		[TestClassName] [NVARCHAR] (128) NULL,
		[TestName] [NVARCHAR] (128) NULL,
		[DurationOfExecution] [DECIMAL] (8,3) NULL,
		[Result] [NVARCHAR] (7) NULL,
		[FailureMessage] [NVARCHAR] (MAX) NULL,
		CONSTRAINT[PK_ExecutedUnitTests] PRIMARY KEY CLUSTERED
		(
			[ID],
			[TestNumber]
		) ON [PRIMARY]
	) ON [PRIMARY]
END
GO

SET NOCOUNT ON
GO";

                /// <summary>
                /// Switches to the repository database, creates the ut schema through EXEC when it
                /// is missing (CREATE SCHEMA must stand alone in its batch), then creates both ut
                /// tables when missing; CreateInfoInOutputDatabase appends its INSERT statements
                /// directly after this text.
                /// </summary>
                private const string SQL_SCRIPT_OUTPUT_DATABASE =
@"USE[%REPOSITORY_NAME%] IF NOT EXISTS (SELECT * FROM sys.schemas WHERE name = N'ut') BEGIN EXEC(N'CREATE SCHEMA [ut]'); END IF NOT EXISTS(SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = N'ut' AND TABLE_NAME = N'TestsSummaries') BEGIN CREATE TABLE [ut].[TestsSummaries] ( [ID][CHAR] (255) NOT NULL, [Server] [NVARCHAR] (128) NULL, [Database] [NVARCHAR] (128) NULL, [TestsExecuted] [INT] NULL, [SucceededTests] [INT] NULL, [FailedTests] [INT] NULL, [TestsWithErrors] [INT] NULL, [Threshold] [INT] NULL, [Result] [NVARCHAR] (7) NULL, [ExecutionStarted] [DATETIME] NULL, CONSTRAINT[PK_TestsSummaries] PRIMARY KEY ([ID]) ) END IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = N'ut' AND TABLE_NAME = N'ExecutedUnitTests') BEGIN CREATE TABLE[ut].[ExecutedUnitTests]( [ID][CHAR](255) NOT NULL, [TestNumber][INT] NOT NULL, [TestClassName] [NVARCHAR] (128) NULL, [TestName] [NVARCHAR] (128) NULL, [DurationOfExecution] [DECIMAL] (8,3) NULL, [Result] [NVARCHAR] (7) NULL, [FailureMessage] [NVARCHAR] (MAX) NULL, CONSTRAINT[PK_ExecutedUnitTests] PRIMARY KEY CLUSTERED ( [ID], [TestNumber] ) ON [PRIMARY] ) ON [PRIMARY] END";

        #endregion

        #region Properties and indexers

        /// <summary>
        /// Gets or sets the Threshold property value which represents minimal percentage of
        /// tests that need to succeed in order for the whole test suite to pass.
        /// </summary>
        /// <value>
        /// The percentage between 0 and 100 of tests required to pass in order for a test suite to pass.
        /// </value>
        public int Threshold { get; set; }

        #endregion

        #region Constructors

        public DatabaseTestsManager(ITestsDataProvider testsDataProvider)
        {
            m_testsDataProvider = testsDataProvider;
        }

        #endregion

        #region IDatabaseTestsManager members

        /// <summary>
        /// Listing servers is not supported here; this always throws NotSupportedException.
        /// </summary>
        public ServerObject[] GetServers() => throw new NotSupportedException();
        /// <summary>
        /// These lookups delegate to the static overloads with this instance's provider. GetTests
        /// is virtual, and LoadDatabase and LoadTestClass call it through this, so an override also
        /// changes what those methods load.
        /// </summary>
        public DatabaseObject[] GetDatabases(ServerObject server) => GetDatabases(m_testsDataProvider, server);
        public SqlResult<TestClassObject[]> GetTestClasses(DatabaseObject database) => GetTestClasses(m_testsDataProvider, database);
        public virtual SqlResult<TestObject[]> GetTests(TestClassObject testClass) => GetTests(m_testsDataProvider, testClass);

        /// <summary>
        /// Any exception, including one caused by a null server, comes back as a failed SqlResult;
        /// SQL errors keep their converted code, other exceptions carry only their message.
        /// </summary>
        public SqlResult CheckServer(ServerObject server)
        {
            try { return m_testsDataProvider.CheckServer(server.ConnectionString); }
            catch (SqlException sqlException) { return sqlException.ConvertToSqlResult(); }
            catch (Exception exception) { return new SqlResult(false, exception.Message); }
        }
        
        /// <summary>
        /// Builds the full tree for one database: framework check, then its test classes, then each
        /// class's tests. Any failure returns at once with the partly filled DatabaseObject and the
        /// failing step's code and message; e.g. if the third class's tests fail, the first two
        /// classes keep their tests and later ones have none assigned.
        /// </summary>
        public SqlResult<DatabaseObject> LoadDatabase(ServerObject server, string databaseName)
        {
            DatabaseObject database = new DatabaseObject(server, databaseName);
            // The out value is discarded; only whether the framework is present matters here.
            if (!m_testsDataProvider.IsFrameworkInstalled(server.ConnectionString, databaseName, out _))
            {
                return new SqlResult<DatabaseObject>((int)ReturnCodes.FrameworkNotInstalled, database) { Message = Resources.Testing_framework_not_found };
            }

            var classes = this.GetTestClasses(database);
            if (!classes.Success)
            {
                return new SqlResult<DatabaseObject>(classes.ErrorCode, database) { Message = classes.Message };
            }
            database.TestClasses = classes.Data;
            foreach (TestClassObject testClass in database.TestClasses)
            {
                var tests = this.GetTests(testClass);
                if (!tests.Success)
                {
                    return new SqlResult<DatabaseObject>(tests.ErrorCode, database) { Message = tests.Message };
                }
                testClass.Tests = tests.Data;
            }

            return new SqlResult<DatabaseObject>(true, database);
        }

        /// <summary>
        /// Unlike LoadDatabase, a failure to load the tests is reported only as null, without the
        /// error code or message.
        /// </summary>
        public TestClassObject LoadTestClass(DatabaseObject database, string className)
        {
            TestClassObject testClass = new TestClassObject(database, className);
            var tests = this.GetTests(testClass);
            if (!tests.Success)
            {
                return null;
            }
            testClass.Tests = tests.Data;

            return testClass;
        }

        /// <summary>
        /// The test is marked Waiting and the listener notified before it runs, so listeners see
        /// that state before anything Run reports; the run's outcome is wrapped with a null second
        /// value.
        /// </summary>
        public ExecResult RunTest(IStateListener listener, TestObject test)
        {
            test.State = State.Waiting;
            listener.HandleStateChanged(test);

            return new ExecResult(test.Run(m_testsDataProvider, listener), null);
        }

        public string GetTestClassContent(TestClassObject testClass, out string error)
        {
            return m_testsDataProvider.EditTestClassContent(testClass.ConnectionString, testClass.Database.Name,
                testClass.Name, out error);
        }

        /// <summary>
        /// Database and class names come from the test's parent class, while the connection string
        /// is read from the test itself.
        /// </summary>
        public string GetTestContent(TestObject test, out string error)
        {
            TestClassObject parentTestClass = test.TestClass;
            return m_testsDataProvider.EditTestContent(test.ConnectionString, parentTestClass.Database.Name,
                parentTestClass.Name, test.Name, out error);
        }

        /// <summary>
        /// On failure this returns null and leaves error as the provider set it; on success it
        /// returns a new TestClassObject with no tests loaded.
        /// </summary>
        public TestClassObject CreateTestClass(DatabaseObject database, string testClassName, out string error)
        {
            bool success = m_testsDataProvider.CreateTestClass(database.ConnectionString, database.Name, testClassName,
                out error);
            if (!success)
            {
                return null;
            }

            // Clearing error here means a non-null error only ever comes with a null result,
            // whatever text the provider left on success.
            error = null;
            return new TestClassObject(database, testClassName);
        }

        /// <summary>
        /// Same contract as CreateTestClass: null plus the provider's error on failure, a new
        /// TestObject with a null error on success.
        /// </summary>
        public TestObject CreateTest(TestClassObject testClass, string testName, out string error)
        {
            bool success = m_testsDataProvider.CreateTest(testClass.ConnectionString, testClass.Database.Name, testClass.Name, testName, out error);
            if (!success)
            {
                return null;
            }

            error = null;
            return new TestObject(testClass, testName);
        }

        /// <summary>
        /// Renames and deletes pass straight through to the provider by raw names and return its
        /// success flag; no loaded objects are changed here.
        /// </summary>
        public bool RenameClass(string connectionString, string databaseName, string oldName, string newName,
            out string error)
        {
            return m_testsDataProvider.RenameClass(connectionString, databaseName, oldName, newName, out error);
        }

        public bool RenameTest(string connectionString, string databaseName, string className, string oldName,
            string newName, out string error)
        {
            return m_testsDataProvider.RenameTest(connectionString, databaseName, className, oldName, newName, out error);
        }

        public bool DeleteClass(string connectionString, string databaseName, string name, out string error)
        {
            return m_testsDataProvider.DeleteClass(connectionString, databaseName, name, out error);
        }

        public bool DeleteTest(string connectionString, string databaseName, string testClassName, string name,
            out string error)
        {
            return m_testsDataProvider.DeleteTest(connectionString, databaseName, testClassName, name, out error);
        }

        /// <summary>
        /// Returns one merged XML report as the result data. Each test counts once; failures and
        /// errors are summed from each test's XML, and output that is not XML counts as one error.
        /// Example: three tests, one reporting failures="1", one returning plain text and one
        /// passing, give tests=3, failures=1, errors=1 and result "error".
        /// </summary>
        public SqlResult ExecuteTests(TestObject[] tests)
        {
            if (tests == null || tests.Length == 0)
            {
                return new TestsSetExecResult((int)TestsSetExecResult.ErrorCodes.TestListIsEmpty, "Tests list is empty");
            }

            // Every test must belong to the same database as the first, since all are executed
            // over that database's connection and reported under one server and database.
            DatabaseObject database = tests.First().TestClass.Database;
            if (tests.Any(t => !t.TestClass.Database.Equals(database)))
            {
                return new TestsSetExecResult((int)TestsSetExecResult.ErrorCodes.TestMustBelongToSameDatabase, "All provided tests must be declared in one database");
            }

            int totalNumberOfTests = 0;
            int testsWithFailures = 0;
            int testsWithErrors = 0;
            XDocument mergedXmlDoc = null;
            double scoreInPercent = 0;

            foreach (TestObject test in tests)
            {
                // Each test is executed with the final argument true, and is counted once whatever
                // comes back.
                SqlResult xmlTestResult = m_testsDataProvider.ExecuteTest(database.ConnectionString, database.Name, test.TestClass.Name, test.Name, true);
                totalNumberOfTests++;
                // For XML output the counts are read from the testsuite element under the root;
                // int.Parse throws if either attribute is missing or not an integer.
                if (TestsOutputProcessor.IsXml(xmlTestResult.Data))
                {
                    using (StringReader stringReader = new StringReader(xmlTestResult.Data))
                    {
                        XElement xTestsSuite = XDocument.Load(stringReader).Root.Element("testsuite");
                        testsWithFailures += int.Parse(xTestsSuite.Attribute("failures").Value);
                        testsWithErrors += int.Parse(xTestsSuite.Attribute("errors").Value);
                    }
                }
                else
                {
                    testsWithErrors++;
                }

                // The first output becomes the report skeleton with server, database, date and
                // threshold; later outputs are appended, and a failed append ends the run without
                // returning the report.
                if (mergedXmlDoc == null)
                {
                    mergedXmlDoc = CreateXmlDoc(test, xmlTestResult);
                }
                else if (!AppendXmlResult(mergedXmlDoc, test, xmlTestResult))
                {
                    return new TestsSetExecResult((int)TestsSetExecResult.ErrorCodes.UnableToMergeXmlOutput, "Unable to merge xml output");
                }
            }

            // The totals gathered in the loop overwrite whatever counts the merged testsuites
            // element carried.
            XElement xTestSuites = mergedXmlDoc.Root.Element("testsuites");
            xTestSuites.SetAttributeValue("tests", totalNumberOfTests);
            xTestSuites.SetAttributeValue("failures", testsWithFailures);
            xTestSuites.SetAttributeValue("errors", testsWithErrors);

            // Errors take precedence: any error gives "error" whatever the score. Otherwise the
            // score is compared with Threshold; e.g. 10 tests with 2 failures score 80, so
            // Threshold 90 gives "failed" and Threshold 80 gives "passed".
            scoreInPercent = CalculatePercentageOfSuccessfulTests(testsWithFailures, testsWithErrors, totalNumberOfTests);
            if (testsWithErrors > 0)
            {
                xTestSuites.SetAttributeValue("result", "error");
            }
            else if (scoreInPercent < Threshold)
            {
                xTestSuites.SetAttributeValue("result", "failed");
            }
            else
            {
                xTestSuites.SetAttributeValue("result", "passed");
            }

            return new TestsSetExecResult(true, mergedXmlDoc.ToString());
        }

        /// <summary>
        /// Failures and errors both lower the score, computed in double precision: failures 1,
        /// errors 1, total 8 gives 100 - 200/8 = 75. ExecuteTests rejects empty lists, so it never
        /// passes zero; a direct call with zero yields NaN or negative infinity instead of
        /// throwing.
        /// </summary>
        public static double CalculatePercentageOfSuccessfulTests(int failures, int errors, int totalNumberOfTests)
        {
            return 100 - ((failures + errors) * 100.0 / totalNumberOfTests);
        }

        /// <summary>
        /// The framework listing, framework update and sample installs pass straight through to the
        /// provider.
        /// </summary>
        public DatabaseObjectWithVersion[] GetAllTestableDatabases(ServerObject server)
        {
            return m_testsDataProvider.GetAllTestableDatabases(server);
        }

        public DatabaseObjectWithVersion[] UpdateFramework(ServerObject server, DatabaseObjectWithVersion[] databases, Dictionary<string, FrameworkData> frameworkData)
        {
            return m_testsDataProvider.UpdateFramework(server, databases, frameworkData);
        }

        public string InstallSampleDatabase(string connectionString)
        {
            return m_testsDataProvider.InstallSampleDatabase(connectionString);
        }

        public string InstallPubsDemoKit(string connectionString)
        {
            return m_testsDataProvider.InstallPubsDemoKit(connectionString);
        }

        /// <summary>
        /// Wraps each database name from the provider in a DatabaseObject tied to the given server,
        /// keeping the provider's order.
        /// </summary>
        public static DatabaseObject[] GetDatabases(ITestsDataProvider testsDataProvider, ServerObject server)
        {
            return testsDataProvider.GetDatabases(server.ConnectionString)
                .Select(database => new DatabaseObject(server, database)).ToArray();
        }

        /// <summary>
        /// Provider errors never escape: a failed provider result keeps its code and message, a
        /// SqlException is converted to its code, and any other exception becomes UnknownError with
        /// the full exception text. Data is null in every failure case.
        /// </summary>
        public static SqlResult<TestClassObject[]> GetTestClasses(ITestsDataProvider testsDataProvider, DatabaseObject database)
        {
            try
            {
                var testClasses = testsDataProvider.GetTestClasses(database.ConnectionString, database.Name);
                if (!testClasses.Success)
                {
                    return new SqlResult<TestClassObject[]>(testClasses.ErrorCode, null) { Message = testClasses.Message };
                }

                TestClassObject[] testClassObjects = testClasses.Data.Select(test => new TestClassObject(database, test)).ToArray();
                return new SqlResult<TestClassObject[]>(true, testClassObjects);
            }
            catch (SqlException sqlException)
            {
                SqlResult result = sqlException.ConvertToSqlResult();
                // Only Success and ErrorCode of the converted result are passed on.
                return new SqlResult<TestClassObject[]>(result.Success, null, result.ErrorCode);
            }
            catch (Exception exception)
            {
                return new SqlResult<TestClassObject[]>((int)SqlResult.ErrorCodes.UnknownError, null)
                {
                    Message = exception.ToString()
                };
            }
        }

        /// <summary>
        /// Same error handling as GetTestClasses, producing one TestObject per test name under the
        /// given class.
        /// </summary>
        public static SqlResult<TestObject[]> GetTests(ITestsDataProvider testsDataProvider, TestClassObject testClass)
        {
            try
            {
                var tests = testsDataProvider.GetTests(testClass.ConnectionString, testClass.Database.Name, testClass.Name);
                if (!tests.Success)
                {
                    return new SqlResult<TestObject[]>(tests.ErrorCode, null) { Message = tests.Message };
                }

                TestObject[] testObjects = tests.Data.Select(test => new TestObject(testClass, test)).ToArray();
                return new SqlResult<TestObject[]>(true, testObjects);
            }

            catch (SqlException sqlException)
            {
                SqlResult result = sqlException.ConvertToSqlResult();
                return new SqlResult<TestObject[]>(result.Success, null, result.ErrorCode);
            }
            catch (Exception exception)
            {
                return new SqlResult<TestObject[]>((int)SqlResult.ErrorCodes.UnknownError, null)
                {
                    Message = exception.ToString()
                };
            }
        }
        #endregion

        /// <summary>
        /// Writes one merged report into the repository's ut tables as a single batch: a summary
        /// row under a fresh id, then one row per testcase. The XML must carry the testsuites
        /// attributes threshold, tests, failures, errors and result plus root elements server,
        /// database and date, otherwise reading them throws NullReferenceException.
        /// </summary>
        public bool CreateInfoInOutputDatabase(string repositoryName, string connectionString, string xmlOutput)
        {
            SqlConnection connection = new SqlConnection(connectionString);
            connection.Open();
            
            // NEWID converted to char(255) is padded with trailing spaces; removing them leaves
            // the plain GUID text, and this one id links the summary row to every test row.
            string id = SqlHelper.ExecTableQuery(
                            connection,
                            "SELECT CONVERT(char(255), NEWID()) AS 'ID'").Rows[0].ItemArray[0].ToString();
            id = id.Replace(" ", "");
            string fullSqlScript = string.Empty;
            // The repository name sits inside brackets after USE, so only ] needs escaping, by
            // doubling.
            string sqlScriptPopulateRepository = SQL_SCRIPT_OUTPUT_DATABASE.Replace(REPOSITORY_NAME, EscapeSqlIdentifier(repositoryName));
            fullSqlScript += sqlScriptPopulateRepository;

            XDocument xmlDocument = new XDocument();
            using (StringReader stringReader = new StringReader(xmlOutput))
            {
                xmlDocument = XDocument.Load(stringReader);

                int numberOfTest = 1;
                XElement xTestsuites = xmlDocument.Root.Element("testsuites");
                // The report's threshold attribute is what ends up in the Threshold column.
                string maxFailedTests = xTestsuites.Attribute("threshold").Value;
                string totalNumberOfTests = xTestsuites.Attribute("tests").Value;
                string failures = xTestsuites.Attribute("failures").Value;
                string errors = xTestsuites.Attribute("errors").Value;
                string result = xTestsuites.Attribute("result").Value;
                string server = xmlDocument.Root.Element("server").Value;
                string database = xmlDocument.Root.Element("database").Value;
                string date = xmlDocument.Root.Element("date").Value;

                // Succeeded tests are derived, not read: tests 10, failures 2, errors 1 gives 7.
                int succeededTests = int.Parse(totalNumberOfTests) - (int.Parse(failures) + int.Parse(errors));

                // Counts go in as unquoted numeric literals; text values become N'' literals with
                // single quotes doubled.
                string testSummariesToExecute = string.Format(" INSERT INTO [ut].[TestsSummaries] VALUES (N'{0}', N'{1}', N'{2}', {3}, {4}, {5}, {6}, {7}, N'{8}', N'{9}')",
                                                                                id, EscapeSqlString(server), EscapeSqlString(database), totalNumberOfTests, succeededTests.ToString(), failures, errors, int.Parse(maxFailedTests), EscapeSqlString(result), EscapeSqlString(date));
                fullSqlScript += testSummariesToExecute;


                // Every child of testsuites is treated as a suite, and only its testcase children
                // become rows.
                foreach (XElement testsuite in xTestsuites.Elements())
                {
                    foreach(XElement testcase in testsuite.Elements("testcase"))
                    {
                        string className = testcase.Attribute("classname").Value;
                        string name = testcase.Attribute("name").Value;
                        string duration = testcase.Attribute("time").Value;
                        string testResult = testcase.Attribute("result").Value;
                        // The unquoted word NULL stores SQL NULL when there is no failure element
                        // or it has no message attribute; otherwise the message becomes a quoted
                        // N'' literal.
                        string failureMessage = "NULL";

                        if (testcase.Element("failure") != null)
                        {
                            XElement failure = testcase.Element("failure");
                            if (failure.Attribute("message") != null)
                            {
                                failureMessage = "N'" + EscapeSqlString(failure.Attribute("message").Value) + "'";
                            }
                        }
                        
                        string unitTestsToExecute = string.Format(" INSERT INTO [ut].[ExecutedUnitTests] VALUES (N'{0}', {1}, N'{2}', N'{3}', {4}, N'{5}', {6})",
                                                                                id, numberOfTest, EscapeSqlString(className), EscapeSqlString(name), FormatSqlDecimal(duration), EscapeSqlString(testResult), failureMessage);
                        fullSqlScript += unitTestsToExecute;

                        // Numbering continues across suites from 1, so together with the shared id
                        // it gives each row a distinct two-column primary key.
                        numberOfTest++;
                    }
                }

                // This final SELECT makes the batch return a one-row 'true' value, which
                // bool.Parse turns into the return value.
                fullSqlScript += " SELECT 'true' AS result";
            }

            connection.Close();
            return bool.Parse(SqlHelper.ExecTableQuery(
                connection,
                fullSqlScript).Rows[0].ItemArray[0].ToString());
        }

        /// <summary>
        /// Turns a merged report into standalone T-SQL text: header comments, the table creation
        /// script, a summary INSERT and one INSERT per testcase. The connection is used only to
        /// fetch a new id; nothing else is executed. The XML must have the same shape as for
        /// CreateInfoInOutputDatabase, but here tables use the default schema and no USE is
        /// emitted, so the script targets whatever database it is run against.
        /// </summary>
        public string CreateSQLScript(string xmlOutput, SqlConnection connection)
        {
            string id = SqlHelper.ExecTableQuery(
                            connection,
                            "SELECT CONVERT(char(255), NEWID()) AS 'ID'").Rows[0].ItemArray[0].ToString();
            id = id.Replace(" ", "");

            StringBuilder sqlScript = new StringBuilder();

            Stopwatch stopwatch = new Stopwatch();
            TimeSpan timeSpan;
            XDocument xmlDocument = new XDocument();
            using (StringReader stringReader = new StringReader(xmlOutput))
            {
                xmlDocument = XDocument.Load(stringReader);

                // Captures the local time of day to the millisecond; the stopwatch started next
                // measures how long building the script takes, and the footer shows this start
                // time plus that elapsed time.
                timeSpan = TimeSpan.Parse(DateTime.Now.ToString("HH:mm:ss.fff", DateTimeFormatInfo.InvariantInfo));

                stopwatch.Start();

                // Add import info
                sqlScript.AppendLine("-- Created with SelsaRen Unit Test " + Assembly.GetExecutingAssembly().GetName().Version.ToString() +
                                        " on " + DateTime.UtcNow.ToString("MM/dd/yyyy", new CultureInfo("en-US")) + " " + timeSpan.ToString());
                sqlScript.AppendLine("-- Server: " + xmlDocument.Root.Element("server").Value);
                sqlScript.AppendLine("-- Database: " + xmlDocument.Root.Element("database").Value);

                string sqlScriptCreateRepository = SQL_SCRIPT_POPULATE_REPOSITORY;
                sqlScript.AppendLine(sqlScriptCreateRepository);

                int numberOfTest = 1;
                XElement xTestsuites = xmlDocument.Root.Element("testsuites");
                string maxFailedTests = xTestsuites.Attribute("threshold").Value;
                string totalNumberOfTests = xTestsuites.Attribute("tests").Value;
                string failures = xTestsuites.Attribute("failures").Value;
                string errors = xTestsuites.Attribute("errors").Value;
                string result = xTestsuites.Attribute("result").Value;
                string server = xmlDocument.Root.Element("server").Value;
                string database = xmlDocument.Root.Element("database").Value;
                string date = xmlDocument.Root.Element("date").Value;

                // Derived as in CreateInfoInOutputDatabase; e.g. tests 4, failures 1, errors 0
                // gives 3.
                int succeededTests = int.Parse(totalNumberOfTests) - (int.Parse(failures) + int.Parse(errors));
   
                string sqlInsertTestsSummaries = string.Format("INSERT INTO [TestsSummaries] VALUES (N'{0}', N'{1}', N'{2}', {3}, {4}, {5}, {6}, {7}, N'{8}', N'{9}')",
                                                    id, EscapeSqlString(server), EscapeSqlString(database), totalNumberOfTests, succeededTests.ToString(), failures, errors, int.Parse(maxFailedTests), EscapeSqlString(result), EscapeSqlString(date));
                sqlScript.AppendLine(sqlInsertTestsSummaries);
                sqlScript.AppendLine();

                foreach (XElement testsuite in xTestsuites.Elements()) // e.g. testsuite
                {
                    foreach (XElement testcase in testsuite.Elements("testcase"))
                    {
                        // This check parses the text of the whole owning document rather than the
                        // testcase alone, so it has the same outcome for every testcase of one
                        // report.
                        if (TestsOutputProcessor.IsXml(testcase.Document.ToString()))
                        {
                            string className = testcase.Attribute("classname").Value;
                            string name = testcase.Attribute("name").Value;
                            string duration = testcase.Attribute("time").Value;
                            string testResult = testcase.Attribute("result").Value;
                            string failureMessage = "NULL";

                            if (testcase.Element("failure") != null)
                            {
                                XElement failure = testcase.Element("failure");
                                if (failure.Attribute("message") != null)
                                {
                                    failureMessage = "N'" + EscapeSqlString(failure.Attribute("message").Value) + "'";
                                }
                            }
                            
                            // Values follow the ExecutedUnitTests column order by position;
                            // FormatSqlDecimal writes the duration with a dot separator, e.g.
                            // 0.250 stays 0.250 under any current culture.
                            string sqlInsertExecutedUnitTests = string.Format("INSERT INTO [ExecutedUnitTests] VALUES (N'{0}', {1}, N'{2}', N'{3}', {4}, N'{5}', {6})",
                                                            id, numberOfTest, EscapeSqlString(className), EscapeSqlString(name), FormatSqlDecimal(duration), EscapeSqlString(testResult), failureMessage);
                            sqlScript.AppendLine(sqlInsertExecutedUnitTests);
                            numberOfTest++;
                        }
                    }
                }
            }

            // The final GO closes the batch of inserts in the script file.
            sqlScript.AppendLine("GO");

            //Stop stopwatch and calculate elapsed time
            stopwatch.Stop();
            // For example, a start of 14:05:10.500 plus 1.2 seconds elapsed gives 14:05:11.700 in
            // the footer.
            TimeSpan finishTime = stopwatch.Elapsed.Add(timeSpan);

            // Add import info
            sqlScript.AppendLine();
            sqlScript.AppendLine("--Finished on " + DateTime.UtcNow.ToString("MM/dd/yyyy", new CultureInfo("en-US")) + " " + finishTime.ToString());
            sqlScript.AppendLine("--End of file");

            return sqlScript.ToString();
        }

        /// <summary>
        /// Builds the report skeleton from the first test: a root element with a title, placeholder
        /// legal and author text, the local time formatted for en-US, and server and database names
        /// taken three and two levels up the test's parent chain. XML output contributes its
        /// testsuites element tagged with Threshold and a result; other output is converted by the
        /// processor into a testsuites element carrying the same threshold.
        /// </summary>
        internal virtual XDocument CreateXmlDoc(TestObject test, SqlResult xmlTestResult)
        {
            XDocument xmlDocRoot;

            xmlDocRoot =
            new XDocument(
                        new XElement("root",
                                    new XAttribute("name", "XML tests execution report"),
                                    new XElement("legal", "[Insert legal tag]"),
                                    new XElement("author", "[Insert author name]"),
                                    new XElement("date", DateTime.Now.ToString(new CultureInfo("en-US"))),
                                    new XElement("server", test.Parent.Parent.Parent.Name),
                                    new XElement("database", test.Parent.Parent.Name)));

            if (TestsOutputProcessor.IsXml(xmlTestResult.Data))
            {
                using (StringReader stringReader = new StringReader(xmlTestResult.Data))
                {
                    XElement xTestsSuites = XDocument.Load(stringReader).Element("testsuites");
                    xTestsSuites.SetAttributeValue("threshold", Threshold);

                    XElement xTestsSuite = xTestsSuites.Element("testsuite");
                    // Result order: errors="1" gives "errors", otherwise failures="0" gives
                    // "passed", otherwise "failed"; only the first testcase of the first testsuite
                    // is tagged.
                    if (int.Parse(xTestsSuite.Attribute("errors").Value) == 1)
                    {
                        xTestsSuite.Element("testcase").SetAttributeValue("result", "errors");
                    }
                    else if (int.Parse(xTestsSuite.Attribute("failures").Value) == 0)
                    {
                        xTestsSuite.Element("testcase").SetAttributeValue("result", "passed");
                    }
                    else
                    {
                        xTestsSuite.Element("testcase").SetAttributeValue("result", "failed");
                    }
                    // Adding an element that already belongs to another document stores a copy, so
                    // the threshold and result must be set before this call; the finished root is
                    // then handed to the processor as text to build the returned document.
                    xmlDocRoot.Root.Add(xTestsSuites);

                    return TestsOutputProcessor.CreateXmlDoc(xmlDocRoot.ToString());
                }
            }
            else
            {
                XElement xTestsSuites = TestsOutputProcessor.CreateXmlDoc(test, xmlTestResult.State, xmlTestResult.Data).Root;
                xTestsSuites.SetAttributeValue("threshold", Threshold);
                xmlDocRoot.Root.Add(xTestsSuites);
                return xmlDocRoot;
            }
        }


        /// <summary>
        /// Adds a later test's output to the merged report: XML is parsed and appended, other
        /// output is converted from the test, its state and the raw text; false from either path
        /// makes ExecuteTests stop with UnableToMergeXmlOutput.
        /// </summary>
        internal virtual bool AppendXmlResult(XDocument mergedXmlDoc, TestObject test, SqlResult xmlTestResult)
        {
            if (TestsOutputProcessor.IsXml(xmlTestResult.Data))
            {
                return TestsOutputProcessor.AppendXmlResult(mergedXmlDoc, XDocument.Parse(xmlTestResult.Data));
            }
            return TestsOutputProcessor.AppendToXml(mergedXmlDoc, test, xmlTestResult.State, xmlTestResult.Data);
        }

        /// <summary>
        /// Doubles single quotes for use inside N'' literals, e.g. it's becomes it''s; null stays
        /// null, which string.Format writes as an empty string.
        /// </summary>
        private static string EscapeSqlString(string value) => value?.Replace("'", "''");

        /// <summary>
        /// Doubles closing brackets for a [ ]-quoted name, e.g. a]b becomes a]]b.
        /// </summary>
        private static string EscapeSqlIdentifier(string value) => value?.Replace("]", "]]");

        /// <summary>
        /// Parses and rewrites the duration with the invariant culture so the SQL literal always
        /// uses a dot as decimal separator; text that is not a number throws FormatException.
        /// </summary>
        private static string FormatSqlDecimal(string value) =>
            decimal.Parse(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
    }
}
