using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.ObjectsExplorer;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.Ssms.ContextParser;
using SelsaRen.UnitTest.Ssms.Model;
using SelsaRen.UnitTest.Ssms.SsmsLibrary;
using SelsaRen.UnitTest.UI;
using SelsaRen.UnitTest.Utility;
using Xunit;

namespace SelsaRen.UnitTest.Tests
{
    /// <summary>
    /// The SSMS add-in's (157) own classes below the host: its tests controller and its Object Explorer node context
    /// </summary>
    public class SsmsAddinTests
    {
        private class ProgressRecordingListener : RecordingListener, IStateListener
        {
            public readonly List<string> Progress = new List<string>();

            void IProgressListener.ResetProgress(string mainObjectName, int total, ObjectType type) => Progress.Add(mainObjectName + ":" + total + ":" + (int)type);
        }

        private class Node : INodeInformation
        {
            public string Name { get; set; }
            public string Context { get; set; }
            public string UrnPath { get; set; }
            public SqlOlapConnectionInfoBase Connection { get; set; }
            public INodeInformation Parent { get; set; }
            public object this[string name] => null;
            public object GetService(Type serviceType) => null;
        }

        private class Explorer : IObjectExplorerProvider
        {
            public string ResolveFullServerName(string name) => name + @"\SQL2019";
        }

        private static DatabaseObject LoadedDatabase()
        {
            var database = new DatabaseObject(new ServerObject("srv", "Data Source=srv;Integrated Security=true"), "Sales");
            var orders = new TestClassObject(database, "Orders");
            orders.Tests = new[] { new TestObject(orders, "test totals"), new TestObject(orders, "test tax") };
            var stock = new TestClassObject(database, "Stock");
            stock.Tests = new[] { new TestObject(stock, "test reserve") };
            database.TestClasses = new[] { orders, stock };
            return database;
        }

        [Fact]
        public void Controller_runs_every_test_of_a_loaded_database_and_reports_each_result()
        {
            var provider = new FakeTestsDataProvider();
            provider.RunResults["Orders.test totals"] = new SqlResult(true, null);
            provider.RunResults["Orders.test tax"] = new SqlResult(false, "Expected: <5> but was: <4>");
            provider.RunResults["Stock.test reserve"] = new SqlResult(true, null);
            var controller = new TestsController(new DatabaseTestsManager(provider), new UIDialogsProvider())
            {
                UiTestsManager = new DataProviderBasedTestsManager(new TestsDataProvider())
            };
            var listener = new ProgressRecordingListener();
            DatabaseObject database = LoadedDatabase();

            ExecResult result = controller.RunTest(listener, database);

            Assert.False(result.Success);
            Assert.Equal(new[] { "Sales:3:" + (int)ObjectType.Database }, listener.Progress);
            var tests = database.TestClasses.SelectMany(c => c.Tests).ToList();
            Assert.Equal(new[] { State.Success, State.Failure, State.Success }, tests.Select(t => t.State).ToArray());
            Assert.Contains("'test tax', failed: Expected: <5> but was: <4>", listener.Messages);
            Assert.Contains("'test reserve', passed", listener.Messages);
        }

        [Fact]
        public void Controller_stops_at_the_connection_when_no_server_answers()
        {
            var provider = new TestsDataProvider();
            var controller = new TestsController(new DatabaseTestsManager(provider), new UIDialogsProvider())
            {
                UiTestsManager = new DataProviderBasedTestsManager(provider)
            };
            var listener = new ProgressRecordingListener();
            var server = new ServerObject("nowhere", "Data Source=localhost,1;Connect Timeout=1;User ID=u;Password=p");
            var testClass = new TestClassObject(new DatabaseObject(server, "Sales"), "Orders");
            testClass.Tests = new[] { new TestObject(testClass, "test totals") };

            ExecResult result = controller.RunTest(listener, testClass);

            Assert.False(result.Success);
            Assert.False(string.IsNullOrEmpty(result.Data));
            Assert.Equal(State.Failure, testClass.Tests.Single().State);
            Assert.Single(listener.Messages, m => m.StartsWith("'test totals', failed: "));
        }

        [Fact]
        public void Cancelled_run_stops_before_the_next_test()
        {
            var provider = new FakeTestsDataProvider();
            var controller = new TestsController(new DatabaseTestsManager(provider), new UIDialogsProvider());
            provider.RunResults["Orders.test totals"] = new SqlResult(true, null);
            DatabaseObject database = LoadedDatabase();
            TestObject last = database.TestClasses.First().Tests.Last();
            State before = last.State;
            var listener = new CancellingListener(controller);

            ExecResult result = controller.RunTest(listener, database.TestClasses.First());

            Assert.Equal(ExecResultState.Cancelled, result.State);
            Assert.Equal(State.Success, database.TestClasses.First().Tests.First().State);
            Assert.Equal(before, last.State);
        }

        private class CancellingListener : RecordingListener, IStateListener
        {
            private readonly TestsController m_controller;

            public CancellingListener(TestsController controller)
            {
                m_controller = controller;
            }

            void IProgressListener.HandleStateChanged(IObject obj)
            {
                if (obj.State == State.Success)
                    m_controller.CancelRun();
            }
        }

        [Fact]
        public void Object_explorer_context_built_for_a_test_reads_back_as_the_same_test()
        {
            DatabaseObject database = LoadedDatabase();
            TestObject test = database.TestClasses.First().Tests.Last();
            string context = NodeContextBuilder.BuildContext(new Explorer(), test);

            var node = new SsmsNodeContext(new Node { Context = context });

            Assert.Equal(@"Server[@Name='srv\SQL2019']/Database[@Name='Sales']/StoredProcedure[@Name='test tax' and @Schema='Orders']", context);
            Assert.Equal(ObjectType.Test, node.NodeType);
            Assert.Equal(@"srv\SQL2019", node.Server);
            Assert.Equal("Sales", node.Database);
            Assert.Equal("Orders", node.Schema);
            Assert.Equal("test tax", node.Name);
            TestObject read = node.ConvertToTest();
            Assert.Equal("test tax", read.Name);
            Assert.Equal("Orders", read.TestClass.Name);

            var classNode = new SsmsNodeContext(new Node { Context = NodeContextBuilder.BuildContext(new Explorer(), test.TestClass) });
            Assert.Equal(ObjectType.TestClass, classNode.NodeType);
            Assert.Equal("Orders", classNode.ConvertToClass().Name);
        }
    
        [Fact]
        public void A_tests_context_menu_is_read_from_the_embedded_menu_configuration()
        {
            // the unit test menu SsmsManager adds to a test's node in Object Explorer, with the texts the click handler matches
            TestObject test = LoadedDatabase().TestClasses.First().Tests.Last();
            var node = new SsmsNodeContext(new Node { Context = NodeContextBuilder.BuildContext(new Explorer(), test) });
            var menus = new List<SsmsMenuDescription>();

            typeof(SsmsMenuDescription).Assembly.GetType("SelsaRen.UnitTest.Ssms.SsmsLibrary.SsmsManager", true).GetMethod("ParsingMenu", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { node, ObjectType.Test, menus });

            SsmsMenuDescription menu = Assert.Single(menus);
            Assert.Equal("menuUnitTestTest", menu.Name);
            Assert.Equal(new[] { "Run", "Edit", "Delete" }, menu.MenuItemDescriptions.Select(i => i.Text));
        }
    }
}
