using System.Linq;
using System.Xml.Linq;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Utility.UnitTestsOutput;
using Xunit;

namespace SelsaRen.UnitTest.Tests
{
    public class TestRunTests
    {
        private static string Suite(string cls, string test, string failure)
        {
            return "<testsuites><testsuite id=\"1\" name=\"" + cls + "\" tests=\"1\" errors=\"0\" failures=\"" + (failure == null ? "0" : "1")
                + "\" timestamp=\"2026-12-14T10:00:00\" time=\"0.010\" hostname=\"srv\" package=\"tSQLt\"><properties/>"
                + "<testcase classname=\"" + cls + "\" name=\"" + test + "\" time=\"0.010\">"
                + (failure == null ? "" : "<failure message=\"" + failure + "\" type=\"tSQLt.Fail\"/>")
                + "</testcase></testsuite></testsuites>";
        }

        private static TestClassObject NewClass(string name)
        {
            var server = new ServerObject("srv", "Data Source=srv;Integrated Security=true");
            return new TestClassObject(new DatabaseObject(server, "Sales"), name);
        }

        [Fact]
        public void ExecuteTests_merges_outputs_of_each_test_and_parses_back_into_totals()
        {
            var provider = new FakeTestsDataProvider();
            provider.XmlOutputs["Orders.test totals"] = Suite("Orders", "test totals", null);
            provider.XmlOutputs["Orders.test tax"] = Suite("Orders", "test tax", "Expected: &lt;5&gt; but was: &lt;4&gt;");
            provider.XmlOutputs["Stock.test reserve"] = Suite("Stock", "test reserve", null);
            var orders = NewClass("Orders");
            var stock = new TestClassObject(orders.Database, "Stock");
            var pricing = new TestClassObject(orders.Database, "Pricing");
            var manager = new DatabaseTestsManager(provider) { Threshold = 80 };

            SqlResult result = manager.ExecuteTests(new[]
            {
                new TestObject(orders, "test totals"), new TestObject(orders, "test tax"), new TestObject(stock, "test reserve"),
                new TestObject(pricing, "test discount")
            });

            Assert.True(result.Success, result.Data);
            XElement suites = XDocument.Parse(result.Data).Root.Element("testsuites");
            Assert.Equal("4", suites.Attribute("tests").Value);
            Assert.Equal("1", suites.Attribute("failures").Value);
            Assert.Equal("error", suites.Attribute("result").Value);
            Assert.Equal(3, suites.Elements("testsuite").Count());

            TestsSetExecResult parsed = TestsOutputProcessor.ParseXml(result.Data);
            Assert.Equal(4, parsed.Total);
            Assert.Equal(1, parsed.FailedCount);
            Assert.Equal(1, parsed.ErroredCount);
            Assert.Equal(2, parsed.SuccessedCount);
            var failed = parsed.TestsResults.Single(r => r.FailureType == "tSQLt.Fail");
            Assert.Equal("test tax", failed.TestName);
            Assert.Equal("Expected: <5> but was: <4>", failed.Data);
            Assert.Equal("Test failed", parsed.TestsResults.Single(r => r.TestName == "test discount").Data);
        }

        [Fact]
        public void ExecuteTests_reports_an_error_when_the_first_test_gives_no_xml()
        {
            var provider = new FakeTestsDataProvider();
            provider.XmlOutputs["Orders.test tax"] = Suite("Orders", "test tax", null);
            var orders = NewClass("Orders");
            var manager = new DatabaseTestsManager(provider);

            SqlResult result = manager.ExecuteTests(new[] { new TestObject(orders, "test totals"), new TestObject(orders, "test tax") });

            Assert.True(result.Success, result.Data);
            XElement suites = XDocument.Parse(result.Data).Root.Element("testsuites");
            Assert.Equal("1", suites.Attribute("errors").Value);
            Assert.Equal("error", suites.Attribute("result").Value);
        }

        [Fact]
        public void ExecuteTests_counts_a_test_without_xml_in_the_suite_of_its_class()
        {
            var provider = new FakeTestsDataProvider();
            provider.XmlOutputs["Orders.test totals"] = Suite("Orders", "test totals", null);
            var orders = NewClass("Orders");

            SqlResult result = new DatabaseTestsManager(provider).ExecuteTests(new[] { new TestObject(orders, "test totals"), new TestObject(orders, "test tax") });

            TestsSetExecResult parsed = TestsOutputProcessor.ParseXml(result.Data);
            Assert.Equal(2, parsed.Total);
            Assert.Equal(1, parsed.ErroredCount);
        }

        [Fact]
        public void One_failure_in_three_tests_falls_below_a_threshold_of_67()
        {
            Assert.True(DatabaseTestsManager.CalculatePercentageOfSuccessfulTests(1, 0, 3) < 67);
        }

        [Fact]
        public void ExecuteTests_refuses_an_empty_list_and_tests_of_two_databases()
        {
            var manager = new DatabaseTestsManager(new FakeTestsDataProvider());
            Assert.Equal((int)SqlResult.ErrorCodes.TestListIsEmpty, manager.ExecuteTests(new TestObject[0]).ErrorCode);

            var other = new TestClassObject(new DatabaseObject(new ServerObject("srv", "x"), "Hr"), "Orders");
            var result = manager.ExecuteTests(new[] { new TestObject(NewClass("Orders"), "test a"), new TestObject(other, "test b") });
            Assert.False(result.Success);
            Assert.Equal((int)SqlResult.ErrorCodes.TestMustBelongToSameDatabase, result.ErrorCode);
        }

        [Fact]
        public void RunTest_moves_the_test_through_waiting_and_running_to_its_outcome()
        {
            var provider = new FakeTestsDataProvider();
            provider.RunResults["Orders.test tax"] = new SqlResult(false, "Expected: <5> but was: <4>");
            provider.RunResults["Orders.test totals"] = new SqlResult(true, null);
            var listener = new RecordingListener();
            var manager = new DatabaseTestsManager(provider);
            var failing = new TestObject(NewClass("Orders"), "test tax");
            var passing = new TestObject(failing.TestClass, "test totals");

            Assert.True(manager.RunTest(listener, failing).Success);
            manager.RunTest(listener, passing);

            Assert.Equal(new[] { State.Waiting, State.Running, State.Failure, State.Waiting, State.Running, State.Success }, listener.States.ToArray());
            Assert.Contains(listener.Messages, m => m.Contains("'test tax', failed"));
        }

        [Fact]
        public void ParseXml_counts_a_failure_before_an_error_and_reads_errors_as_not_passed()
        {
            string xml = "<testsuites><testsuite name=\"Orders\" tests=\"2\" errors=\"1\" failures=\"1\" time=\"0.5\">"
                + "<testcase classname=\"Orders\" name=\"test a\" time=\"0.2\"><failure message=\"boom\" type=\"tSQLt.Fail\"/><error message=\"e\" type=\"SQL Error\"/></testcase>"
                + "<testcase classname=\"Orders\" name=\"test b\" time=\"0.3\"><error message=\"Invalid object\" type=\"SQL Error\"/></testcase>"
                + "</testsuite></testsuites>";

            TestsSetExecResult parsed = TestsOutputProcessor.ParseXml(xml);

            Assert.Equal(0, parsed.SuccessedCount);
            Assert.Equal("tSQLt.Fail", parsed.TestsResults[0].FailureType);
            Assert.Equal("boom", parsed.TestsResults[0].Data);
            Assert.Equal("SQL Error", parsed.TestsResults[1].FailureType);
            Assert.False(TestsOutputProcessor.ParseXml("<testsuites/>").Success);
        }

        [Fact]
        public void CreateTest_refuses_names_that_would_break_the_procedure_before_connecting()
        {
            var provider = new TestsDataProvider();
            string error;
            Assert.False(provider.CreateTest("Data Source=nowhere", "Sales", "Orders", "test it's", out error));
            Assert.Equal("Name can not contain apostrophe", error);
            Assert.False(provider.CreateTest("Data Source=nowhere", "Sales", "Orders", "check totals", out error));
            Assert.Contains("'test' prefix", error);
        }
    }
}
