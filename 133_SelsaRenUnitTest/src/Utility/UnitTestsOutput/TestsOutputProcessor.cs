/*
 * Moves test results between three forms: an XML document of testsuites, testsuite and testcase
 * elements; an in-memory TestsSetExecResult; and a fixed-width text report. CreateXmlDoc,
 * AppendToXml and AppendXmlResult build or grow the XML one result or one suite at a time, and
 * they update each suite's tests, failures, errors and time attributes as testcases are added.
 * ParseXml reads that XML back into result objects, ConvertToText turns those objects into a
 * padded table plus a summary, and ParseText reads pass or fail back out of the table. The summary
 * verdict depends on the public static ratio and threshold fields, so they must be set before
 * ConvertToText runs.
 */
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Objects;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using xElement = System.Xml.Linq.XElement;
using xDocument = System.Xml.Linq.XDocument;
using xAttribute = System.Xml.Linq.XAttribute;

namespace SelsaRen.UnitTest.Utility.UnitTestsOutput
{
    public static class TestsOutputProcessor
    {
        #region -- Public fields --
        /// <summary>
        /// ConvertToText reads these as percentages and appends a % sign to Threshold and
        /// SuccessRatio when printing them. See that method for how the three values decide the
        /// verdict.
        /// </summary>
        public static int Threshold = 0;
        public static double SuccessRatio = 0;
        public static double FailsRatio = 0;

        public const string NODE_TESTSUITES = "testsuites";
        #endregion

        #region -- Const variables --
        private const string NODE_TESTSUITE = "testsuite";
        private const string NODE_TESTCASE = "testcase";
        private const string NODE_FAILURE = "failure";
        private const string NODE_ERROR = "error";

        private const string ATTRIBUTE_ID = "id";
        private const string ATTRIBUTE_NAME = "name";
        private const string ATTRIBUTE_TOTAL_TESTS = "tests";
        private const string ATTRIBUTE_TOTAL_FAILURES = "failures";
        private const string ATTRIBUTE_TOTAL_ERRORS = "errors";
        private const string ATTRIBUTE_TIMESTAMP = "timestamp";
        private const string ATTRIBUTE_TIME = "time";
        private const string ATTRIBUTE_HOSTNAME = "hostname";
        private const string ATTRIBUTE_CLASSNAME = "classname";
        private const string ATTRIBUTE_PACKAGE = "package";
        private const string ATTRIBUTE_MESSAGE = "message";
        private const string ATTRIBUTE_FAIL_TYPE = "type";

        private const string TOTAL_TEMPLATE = "%TOTAL%";
        private const string SUCCESSED_TEMPLATE = "%SUCCESSED%";
        private const string FAILED_TEMPLATE = "%FAILED%";
        private const string ERRORED_TEMPLATE = "%ERRORED%";

        private const string TEST_NAME_TEMPLATE = "%TEST_NAME%";
        private const string FAILTYPE_TEMPLATE = "%FAILTYPE%";
        private const string FAILMESSAGE_TEMPLATE = "%FAILMESSAGE%";

        private const string JOB_RESULT = "%JOB%";
        private const string JOB_THRESHOLD = "%THRESHOLD%";
        private const string JOB_SUCCESSRATE = "%SUCCESSRATE%";

        /// <summary>
        /// ConvertToText fills these placeholders by plain string replacement. A line for errored
        /// tests is appended after this text only when the two ratios do not add up to 100.
        /// </summary>
        private static string TEMPLATE_CASE_SUMMARY = Environment.NewLine
            + "%JOB%" + Environment.NewLine
            + Environment.NewLine
            + "\tSuccess rate:      %SUCCESSRATE%" + Environment.NewLine
            + "\tSuccess threshold: %THRESHOLD%" + Environment.NewLine
            + Environment.NewLine
            + "Summary details" + Environment.NewLine
            + Environment.NewLine
            + "\tExecuted:   %TOTAL%" + Environment.NewLine
            + "\tPassed:     %SUCCESSED%" + Environment.NewLine
            + "\tFailed:     %FAILED%" + Environment.NewLine;
        /// <summary>
        /// Only the inner %FAILMESSAGE% is replaced, so the message stays wrapped in single percent
        /// signs. For example, a message of Expected 1 produces failed: (failed) %Expected 1%.
        /// </summary>
        private const string TEMPLATE_CASE_ERROR = @"%TEST_NAME% failed: (%FAILTYPE%) %%FAILMESSAGE%%";
        private const string TEMPLATE_SUMMARY = @"Test Execution Summary:";
        private const string TEMPLATE_TESTS_HEADER = "|No|Test Case Name|Dur(ms)|Result|";
        #endregion

        #region -- Public methods --
        public static TestsSetExecResult ParseXml(string data)
        {
            // Null input returns null rather than a failed result. Malformed XML is not caught
            // here, so Parse throws.
            if (data == null)
            {
                return null;
            }

            xDocument xDoc = xDocument.Parse(data);

            // The testsuites element is accepted either as a child of the document's root element
            // or as the root element itself.
            var root = xDoc.Root.Element(NODE_TESTSUITES);
            if (root == null)
            {
                root = xDoc.Element(NODE_TESTSUITES);
            }

            if (root == null)
            {
                LogHelper.LogWarning("Root xml element not found");
                return new TestsSetExecResult(false, "Parsing failed");
            }

            var testSuites = root.Elements(NODE_TESTSUITE);

            var xmlElements = testSuites as xElement[] ?? testSuites.ToArray();
            if (testSuites == null || !xmlElements.Any())
            {
                LogHelper.LogWarning("testsuite xml element not found");
                return new TestsSetExecResult(false, "Parsing failed");
            }

            List<TestExecResult> testsResults = new List<TestExecResult>();
            double time = 0.0;
            int total = 0;
            int totalFailures = 0;
            int totalErrors = 0;
            // The document totals are summed from each suite's tests, failures, errors and time
            // attributes, not counted from its testcase elements.
            foreach (var testSuite in xmlElements)
            {
                double suiteTime = GetTime(testSuite);
                // Every suite must have tests, failures and errors attributes. A missing time
                // attribute counts as 0.
                int suiteTotal = Convert.ToInt32(testSuite.Attribute(ATTRIBUTE_TOTAL_TESTS).Value);
                int suiteFailures = GetClassFailures(testSuite);
                int suiteErrors = GetClassErrors(testSuite);

                time += suiteTime;
                total += suiteTotal;
                totalFailures += suiteFailures;
                totalErrors += suiteErrors;
                foreach (var testcase in GetTestcases(testSuite))
                {
                    string className = GetCaseTestClass(testcase);
                    string testName = GetTestName(testcase);
                    double testTime = GetTime(testcase);

                    // A failure child takes precedence over an error child. A testcase with
                    // neither child counts as a pass, with a null message and a null failure type.
                    // Whichever child is used must carry both message and type attributes.
                    var failedNode = testcase.Element(NODE_FAILURE);
                    if (failedNode == null)
                    {
                        var errorNode = testcase.Element(NODE_ERROR);
                        if (errorNode == null)
                        {
                            testsResults.Add(new TestExecResult(true, null, className, testName, testTime));
                        }
                        else
                        {
                            testsResults.Add(new TestExecResult(false, errorNode.Attribute(ATTRIBUTE_MESSAGE).Value, className, testName, testTime)
                            {
                                FailureType = errorNode.Attribute(ATTRIBUTE_FAIL_TYPE).Value
                            });
                        }
                    }
                    else
                    {
                        testsResults.Add(new TestExecResult(false, failedNode.Attribute(ATTRIBUTE_MESSAGE).Value, className, testName, testTime)
                        {
                            FailureType = failedNode.Attribute(ATTRIBUTE_FAIL_TYPE).Value
                        });
                    }
                }
            }

            return new TestsSetExecResult(true, null)
            {
                TotalExecutionTime = time,
                Total = total,
                FailedCount = totalFailures,
                ErroredCount = totalErrors,
                TestsResults = testsResults.ToArray()
            };
        }

        /// <summary>
        /// Reads result rows back from the text table produced by ConvertToText. The first match is
        /// the header row and is skipped. A fourth column of passed, as written by ConvertToText, or
        /// Success counts as passed; padding is ignored.
        /// </summary>
        internal static List<SqlResult> ParseText(string execInfo)
        {
            Regex outputRegEx = new Regex(@"(?:\|(.+?)\|(.+?)\|(.+?)\|(.+?)\|)", RegexOptions.Multiline);
            MatchCollection matches = outputRegEx.Matches(execInfo);
            List<SqlResult> results = new List<SqlResult>();

            // Starting at 1 skips the header row. The rule line written by ConvertToText uses +
            // instead of | as its border, so it never matches and needs no skipping.
            for (int i = 1; i < matches.Count; i++)
            {
               // Only the fourth column is read, and the second constructor argument is null for
               // every row.
               SqlResult result = new SqlResult(matches[i].Groups[4].Value.Trim().Equals("passed") || matches[i].Groups[4].Value.Trim().Equals("Success"),null);

                results.Add(result);
            }
            return results;
        }
        
        public static bool IsXml(string data)
        {
            try
            {
                // Any parse exception makes this return false, including the one thrown for null
                // input.
                CreateXmlDoc(data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static xDocument CreateXmlDoc(string data)
        {
            return xDocument.Parse(data);
        }

        public static xDocument CreateXmlDoc(TestObject test, ExecResultState state, string message)
        {
            xElement xmlTestSuites = new xElement(NODE_TESTSUITES);

            // A new document holds a single suite with id 1, which contains one testcase for the
            // given result.
            xElement xmlTestSuite = CreateTestSuite(1, test, state, message);

            xmlTestSuites.Add(xmlTestSuite);

            return new xDocument(xmlTestSuites);
        }

        public static bool AppendXmlResult(xDocument xmlDoc, xDocument sourceXml)
        {
            // xmlDoc must have testsuites as a child of its root element, while sourceXml must
            // have testsuites as its root. Only the first testsuite in sourceXml is merged.
            var root = xmlDoc.Root.Element(NODE_TESTSUITES);
            xElement eTestSuites = sourceXml.Element(NODE_TESTSUITES);
            if (root == null || eTestSuites == null)
            {
                LogHelper.LogWarning("One of root nodes not found");
                return false;
            }

            xElement eTestSuite = eTestSuites.Element(NODE_TESTSUITE);
            if (eTestSuite == null)
            {
                LogHelper.LogWarning("testsuite xml element not found");
                return false;
            }

            string newClassName = GetSuiteTestClass(eTestSuite);

            // Suites are matched on their name attribute, so every suite in both documents needs
            // one.
            var xmlTestSuite = root.Elements(NODE_TESTSUITE)
                                   .Where(c => GetSuiteTestClass(c).Equals(newClassName))
                                   .FirstOrDefault();

            if (xmlTestSuite == null)
            {
                // An unmatched suite is renumbered to come after the existing suites; with three
                // present it gets id 4. Its first testcase is tagged with a result attribute:
                // passed when the suite reports zero failures, failed otherwise.
                eTestSuite.Attribute(ATTRIBUTE_ID).Value = (root.Elements(NODE_TESTSUITE).Count() + 1).ToString();
                if (int.Parse(eTestSuite.Attribute(ATTRIBUTE_TOTAL_FAILURES).Value) == 0)
                    eTestSuite.Element(NODE_TESTCASE).SetAttributeValue("result", "passed");
                else
                    eTestSuite.Element(NODE_TESTCASE).SetAttributeValue("result", "failed");
                
                root.Add(eTestSuite);
                return true;
            }

            // Elements is evaluated lazily, so refTestcases must be counted before the new cases
            // are added below. Counting later would include the new cases twice.
            var refTestcases = GetTestcases(xmlTestSuite);
            var newTestcases = GetNewTestCases(eTestSuite);

            int errors_1 = GetClassErrors(xmlTestSuite);
            int errors_2 = GetClassErrors(eTestSuite);
            int failures_1 = GetClassFailures(xmlTestSuite);
            int failures_2 = GetClassFailures(eTestSuite);

            // The tests value is recounted from elements, not from the old attribute: 3 existing
            // testcases plus 1 new gives 4. Errors and failures are summed from the two suites'
            // attributes.
            xmlTestSuite.Attribute(ATTRIBUTE_TOTAL_TESTS).Value = (refTestcases.Count() + newTestcases.Count()).ToString();
            xmlTestSuite.Attribute(ATTRIBUTE_TOTAL_ERRORS).Value = (errors_1 + errors_2).ToString();
            xmlTestSuite.Attribute(ATTRIBUTE_TOTAL_FAILURES).Value = (failures_1 + failures_2).ToString();

            // The times are summed and written with the decimal separator the existing suite
            // already uses. Under a comma culture, 1.200 plus 0.300 is written as 1.500, not
            // 1,500.
            string timeStr = GetTimeStr(GetTime(xmlTestSuite) + GetTime(eTestSuite), xmlTestSuite);
            xmlTestSuite.Attribute(ATTRIBUTE_TIME).Value = timeStr;

            xmlTestSuite.Add(newTestcases);
            return true;
        }

        /// <summary>
        /// Appends one test result to a document whose root is testsuites. An existing suite gains
        /// the testcase, and its tests, failures and errors counters are raised to match.
        /// </summary>
        public static bool AppendToXml(xDocument xmlDoc, TestObject test, ExecResultState state, string message)
        {
            // Unlike AppendXmlResult, testsuites is accepted either under the root element or as
            // the root element.
            var xmlTestSuites = xmlDoc.Root.Element(NODE_TESTSUITES) ?? xmlDoc.Element(NODE_TESTSUITES);
            if (xmlTestSuites == null)
            {
                LogHelper.LogWarning("One of root nodes not found for AppendToXml");
                return false;
            }

            // The suite is found by comparing its name attribute with the test's class name.
            var xmlTestSuite = xmlTestSuites.Elements(NODE_TESTSUITE)
                .Where(c => GetSuiteTestClass(c).Equals(test.TestClass.Name))
                .FirstOrDefault();

            if (xmlTestSuite == null)
            {
                // When no suite matches, a new one is added with an id one past the current number
                // of suites.
                xmlTestSuites.Add(CreateTestSuite(xmlTestSuites.Elements(NODE_TESTSUITE).Count() + 1, test, state, message));
                return true;
            }

            // A Success state whose message contains Fail (case-sensitive) is a failure, an Error
            // state is an error, and anything else passes. For example, Success with the message
            // Test Failed counts as a failure. The message is only inspected when the state is
            // Success.
            bool isFailure = state == ExecResultState.Success && message.Contains("Fail");
            bool isError = !isFailure && state == ExecResultState.Error;

            // The tests counter always rises by one, while failures and errors rise only for the
            // matching kind. For example, 5 tests with 1 failure become 6 tests with 2 failures
            // after a new failure.
            xmlTestSuite.Attribute(ATTRIBUTE_TOTAL_TESTS).Value = (Convert.ToInt32(xmlTestSuite.Attribute(ATTRIBUTE_TOTAL_TESTS).Value) + 1).ToString();
            xmlTestSuite.Attribute(ATTRIBUTE_TOTAL_FAILURES).Value = (GetClassFailures(xmlTestSuite) + (isFailure ? 1 : 0)).ToString();
            xmlTestSuite.Attribute(ATTRIBUTE_TOTAL_ERRORS).Value = (GetClassErrors(xmlTestSuite) + (isError ? 1 : 0)).ToString();
            xmlTestSuite.Add(CreateTest(test, message, isFailure, isError));

            return true;
        }

        private static string FindTimeDecimalSplitter(string decimalValue)
        {
            // Returns the current culture's separator if the value already contains it, otherwise
            // a dot. Under a comma culture, 0,500 gives a comma and 0.500 gives a dot.
            if (decimalValue.Contains(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator))
            {
                return CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }

            return ".";
        }

        private static double GetTime(xElement testSuite)
        {
            xAttribute attr = testSuite.Attribute(ATTRIBUTE_TIME);
            if (attr == null) return 0;
            // Both comma and dot are converted to the current culture's separator before parsing,
            // so 1.250 and 1,250 both read as 1.25 in any culture.
            return Convert.ToDouble(attr.Value
                                      .Replace(",", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator)
                                      .Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator));
        }

        private static IEnumerable<xElement> GetTestcases(xElement testSuite)
        {
            return testSuite.Elements(NODE_TESTCASE);
        }

        private static IEnumerable<xElement> GetNewTestCases(xElement testSuite)
        {
            // Tags only the first testcase with a result attribute based on the suite's failures
            // count, then returns all of the suite's testcases as a lazy sequence.
            if (int.Parse(testSuite.Attribute(ATTRIBUTE_TOTAL_FAILURES).Value) == 0)
                testSuite.Element(NODE_TESTCASE).SetAttributeValue("result", "passed");
            else
                testSuite.Element(NODE_TESTCASE).SetAttributeValue("result", "failed");

            return testSuite.Elements(NODE_TESTCASE);
        }

        private static string GetSuiteTestClass(xElement testSuite)
        {
            // Throws when the name attribute is missing; the attribute readers below behave the
            // same way for their attributes.
            return testSuite.Attribute(ATTRIBUTE_NAME).Value;
        }

        private static string GetCaseTestClass(xElement testcase)
        {
            return testcase.Attribute(ATTRIBUTE_CLASSNAME).Value;
        }

        private static string GetTestName(xElement testcase)
        {
            return testcase.Attribute(ATTRIBUTE_NAME).Value;
        }

        private static int GetClassErrors(xElement testSuite)
        {
            return Convert.ToInt32(testSuite.Attribute(ATTRIBUTE_TOTAL_ERRORS).Value);
        }

        private static int GetClassFailures(xElement testSuite)
        {
            return Convert.ToInt32(testSuite.Attribute(ATTRIBUTE_TOTAL_FAILURES).Value);
        }

        public static string ConvertToText(string data)
        {
            if (data == null)
            {
                return null;
            }

            StringBuilder outputResult = new StringBuilder();

            // The table is built from the parsed results, so data is expected to be results XML in
            // the shape ParseXml accepts.
            TestsSetExecResult results = ParseXml(data);
            List<string[]> table = new List<string[]>();
            // Splitting the header template gives four column titles, and their lengths set the
            // starting widths. For example, the No column stays 2 wide until an index reaches 100.
            string[] header = TEMPLATE_TESTS_HEADER.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            int[] columnWidths = new int[header.Length];
            UpdateMaxWidths(columnWidths, header);

            for (int i = 0; i < results.TestsResults.Length; i++)
            {
                var result = results.TestsResults[i];
                string testName = BuildTestName(result);
                // A null failure type is shown as passed, and a tSQLt. prefix is stripped, so
                // tSQLt.Failure becomes Failure. Fail, as written by CreateTest, is then shown as
                // failed.
                string failureType = ConvertFailureType(result.FailureType);
                if (failureType == "Fail")
                {
                    failureType = "failed";
                }

                // The columns are the zero-based row index, the name as [class].[name], the
                // duration in whole milliseconds truncated from seconds (0.1239 s gives 123), and
                // the result word.
                string[] row = new string[]
                {
                    i.ToString(), testName, ((int)(result.ExecutionTime * 1000)).ToString(), failureType
                };
                UpdateMaxWidths(columnWidths, row);
                table.Add(row);

                // Each non-passing test also gets a detail line. These lines are written as the
                // loop runs, so they all appear before the table.
                if (!string.IsNullOrEmpty(result.FailureType))
                {
                    string failResult = TEMPLATE_CASE_ERROR
                       .Replace(TEST_NAME_TEMPLATE, testName)
                       .Replace(FAILTYPE_TEMPLATE, failureType)
                       .Replace(FAILMESSAGE_TEMPLATE, result.Data);
                    outputResult.AppendLine(failResult);
                }
            }
            outputResult.AppendLine();
            outputResult.AppendLine(TEMPLATE_SUMMARY);
            outputResult.AppendLine();
            outputResult.AppendLine(BuildRow(header, columnWidths, ' ', '|'));

            // An array of nulls draws the rule line: each cell is filled with dashes to its column
            // width and bounded by +. Widths 2 and 4 give +--+----+.
            string[] rowHeader = new string[columnWidths.Length];
            outputResult.AppendLine(BuildRow(rowHeader, columnWidths, '-', '+'));

            foreach (string[] row in table)
            {
                outputResult.AppendLine(BuildRow(row, columnWidths, ' ', '|'));
            }


            string txtResult = "Summary result: passed";
            // This is an exact double comparison. The verdict is passed only when the ratios add
            // up to exactly 100 and SuccessRatio is not below Threshold. For example, 92 and 8
            // pass with Threshold 90 but fail with Threshold 95, and any other sum reports errors.
            if (FailsRatio + SuccessRatio == 100)
            {
                if (Threshold > SuccessRatio)
                    txtResult = "Summary result: failed";
            }
            else
            {
                txtResult = "Summary result: failed with some errors";

            }

            string resultSummary = TEMPLATE_CASE_SUMMARY
                .Replace(JOB_RESULT, txtResult)
                .Replace(JOB_SUCCESSRATE, SuccessRatio.ToString() + "%")
                .Replace(JOB_THRESHOLD, Threshold.ToString() + "%")
                .Replace(TOTAL_TEMPLATE, results.Total.ToString())
                .Replace(SUCCESSED_TEMPLATE, results.SuccessedCount.ToString())
                .Replace(FAILED_TEMPLATE, results.FailedCount.ToString());

            if (FailsRatio + SuccessRatio != 100)
            {
                // The share missing from 100 is reported as errored tests: ratios of 80 and 15
                // give a line ending in (5%).
                resultSummary += "\tTests with errors:    " + results.ErroredCount.ToString() + " ("
                                    + (100 - (FailsRatio + SuccessRatio)) + "%)";
            }

            outputResult.AppendLine(resultSummary);
            return outputResult.ToString();
        }

        private static string BuildTestName(TestExecResult res)
        {
            return string.Format("[{0}].[{1}]", res.TestClass, res.TestName);
        }

        private static string ConvertFailureType(string failureType)
        {
            if (failureType == null)
            {
                return "passed";
            }
            if (failureType.StartsWith("tSQLt."))
            {
                // Removes the six characters of the tSQLt. prefix.
                return failureType.Substring(6);
            }
            return failureType;
        }

        private static void UpdateMaxWidths(int[] maxWidths, string[] values)
        {
            // values must have at least as many entries as maxWidths. Widths only ever grow.
            for (int i = 0; i < maxWidths.Length; i++)
            {
                if (maxWidths[i] < values[i].Length)
                {
                    maxWidths[i] = values[i].Length;
                }
            }
        }

        private static string BuildRow(string[] row, int[] maxWidths, char expandChar, char boundChar)
        {
            StringBuilder rowBase = new StringBuilder();
            // Start bound
            rowBase.Append(boundChar);

            for (int i = 0; i < row.Length; i++)
            {
                // Null cells are treated as empty, which is how the rule line gets drawn.
                string value = row[i] ?? string.Empty;
                rowBase.Append(ExpandString(value, maxWidths[i], expandChar));
                // End bound
                rowBase.Append(boundChar);
            }
            return rowBase.ToString();
        }

        private static string ExpandString(string value, int width, char expandChar)
        {
            // Pads on the right up to width. This only works if width is at least the value's
            // length, which holds because every printed row was first measured by UpdateMaxWidths.
            return value
                   + new string(expandChar, width - value.Length);
        }

        private static xElement CreateTestSuite(int id, TestObject test, ExecResultState state, string message)
        {
            // Uses the same classification as AppendToXml, so a new suite's counters match its
            // single testcase.
            bool isFailure = state == ExecResultState.Success && message.Contains("Fail");
            bool isError = !isFailure && state == ExecResultState.Error;

            xElement eTestSuite = new xElement(NODE_TESTSUITE);
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_ID), id);
            // The suite is named after the test itself, while its testcase's classname is the test
            // class name.
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_NAME), test.Name);
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_TOTAL_TESTS), 1);
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_TOTAL_ERRORS), isError ? 1 : 0);
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_TOTAL_FAILURES), isFailure ? 1 : 0);
            // The timestamp is local time in the sortable s format. The time starts at zero with
            // three decimals because no duration is known here.
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_TIMESTAMP), DateTime.Now.ToString("s"));
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_TIME), GetTimeStr(0));
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_HOSTNAME), GetHostname(test));
            eTestSuite.SetAttributeValue(XName.Get(ATTRIBUTE_PACKAGE), "tSQLt");

            xElement eTest = CreateTest(test, message, isFailure, isError);

            eTestSuite.Add(eTest);

            return eTestSuite;
        }

        private static xElement CreateTest(TestObject test, string message, bool isFailure, bool isError)
        {
            xElement eTestcase = new xElement(NODE_TESTCASE);
            eTestcase.SetAttributeValue(XName.Get(ATTRIBUTE_CLASSNAME), test.TestClass.Name);
            eTestcase.SetAttributeValue(XName.Get(ATTRIBUTE_NAME), test.Name);
            eTestcase.SetAttributeValue(XName.Get(ATTRIBUTE_TIME), GetTimeStr(0));

            // Failure and error children get the types Fail and Error. ParseXml reads these back
            // as the failure type. A passing test gets no child element.
            if (isFailure)
            {
                xElement eFailure = new xElement(NODE_FAILURE);
                eFailure.SetAttributeValue(XName.Get(ATTRIBUTE_MESSAGE), message);
                eFailure.SetAttributeValue(XName.Get(ATTRIBUTE_FAIL_TYPE), "Fail");

                eTestcase.Add(eFailure);
            }
            else if (isError)
            {
                xElement eFailure = new xElement(NODE_ERROR);
                eFailure.SetAttributeValue(XName.Get(ATTRIBUTE_MESSAGE), message);
                eFailure.SetAttributeValue(XName.Get(ATTRIBUTE_FAIL_TYPE), "Error");

                eTestcase.Add(eFailure);
            }

            return eTestcase;
        }

        private static string GetTimeStr(double evaluatedTume, xElement testClassNode = null)
        {
            // Formats with three decimals in the current culture. When a suite node is given, the
            // culture's separator is swapped for the one that node's time attribute already uses.
            string result = evaluatedTume.ToString("0.000");

            if (testClassNode == null)
            {
                return result;
            }

            string decimalSplitter = FindTimeDecimalSplitter(testClassNode.Attribute(ATTRIBUTE_TIME).Value);
            result = result.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, decimalSplitter);

            return result;
        }

        private static string GetHostname(TestObject test)
        {
            try
            {
                // The hostname is the connection string's data source. If the builder rejects the
                // connection string, the hostname is empty.
                var result = new SqlConnectionStringBuilder(test.ConnectionString);
                return result.DataSource;
            }
            catch { return string.Empty; }
        }
        #endregion
    }
}
