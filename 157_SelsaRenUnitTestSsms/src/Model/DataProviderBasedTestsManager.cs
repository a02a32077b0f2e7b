using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data;
using SelsaRen.UnitTest.Data.Generic;
using SelsaRen.UnitTest.Data.Providers;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Objects;
using SelsaRen.UnitTest.UI.Mtms;

namespace SelsaRen.UnitTest.Ssms.Model
{
    /// <summary>
    /// The tests manager the Object Explorer's commands use when the Unit Test Explorer is not open: it reads servers,
    /// databases, classes and tests straight from the data provider
    /// </summary>
    public class DataProviderBasedTestsManager : IUITestsManager
    {
        private readonly TestsDataProvider m_testsDataProvider;
        private List<ServerObject> m_servers = new List<ServerObject>();

        public DataProviderBasedTestsManager(TestsDataProvider testsDataProvider)
        {
            m_testsDataProvider = testsDataProvider;
        }

        public event EventHandler<ObjectChangedArgs> CurrentObjectChanged;

        public void SetServers(List<ServerObject> servers)
        {
            m_servers = servers ?? new List<ServerObject>();
        }

        public ServerObject[] GetServers()
        {
            return m_servers.ToArray();
        }

        public DatabaseObject[] GetDatabases(ServerObject server)
        {
            return DatabaseTestsManager.GetDatabases(m_testsDataProvider, server);
        }

        public SqlResult<TestClassObject[]> GetTestClasses(DatabaseObject database)
        {
            return DatabaseTestsManager.GetTestClasses(m_testsDataProvider, database);
        }

        public SqlResult<TestObject[]> GetTests(TestClassObject testClass)
        {
            return DatabaseTestsManager.GetTests(m_testsDataProvider, testClass);
        }

        public IObject GetCurrentObject()
        {
            return null;
        }

        public TestClassObject NewTestClass(DatabaseObject database)
        {
            throw new NotSupportedException();
        }

        public bool ConfirmDelete(IWin32Window owner, string objectName)
        {
            return MetroMessagesUnitTest.Question(owner, string.Format("Delete '{0}'?", objectName), MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public bool ConfirmDeleteNotEmptyClass(IWin32Window owner, TestClassObject testClass)
        {
            return MetroMessagesUnitTest.Question(owner, string.Format("The test class '{0}' holds tests. Delete it with its tests?", testClass.Name), MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        public void SaveState()
        {
        }
    }
}
