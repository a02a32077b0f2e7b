using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using SelsaRen.Common.Db;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.UI.Core;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// The linking wizard's model: what the wizard's pages and the filters read and set.
    /// </summary>
    internal partial class Model : IDisposable
    {
        private SourceControlDriver m_driver;
        private ScConnectionInfo m_initialConnection;

        /// <summary>
        /// The database being linked; none when the wizard only picks a repository.
        /// </summary>
        public IDatabaseInfo DatabaseInfo { get; private set; }

        /// <summary>
        /// The repository connection the login pages fill.
        /// </summary>
        public ScConnectionInfo ConnectionInfo { get; } = new ScConnectionInfo();

        /// <summary>
        /// The recent connections of the selected driver.
        /// </summary>
        public List<ScConnectionInfo> ConnectionInfoList { get; set; } = new List<ScConnectionInfo>();

        /// <summary>
        /// The recent connections of every driver, by driver and connection.
        /// </summary>
        public ConnectionInfoCollection RecentConnections { get; } = new ConnectionInfoCollection();

        public ComparisonOptions ComparisonOptions { get; set; }

        public bool ShowLabel { get; set; }

        public bool ShowDatabaseModel { get; set; }

        public Color EncryptedObjectsColor { get; set; }

        /// <summary>
        /// The folder the drivers keep their local state in.
        /// </summary>
        public string LocalDataFolder { get; set; }

        /// <summary>
        /// Set once the connection differs from the one the wizard opened with.
        /// </summary>
        public bool NeedFullRefresh { get; private set; }

        public void SetInitialConnection(ScConnectionInfo connectionInfo)
        {
            m_initialConnection = new ScConnectionInfo();
            m_initialConnection.Init(connectionInfo, IsAzure(), IsAmazon());
        }

        /// <summary>
        /// Whether the connection points elsewhere than the one the wizard opened with.
        /// </summary>
        public bool IsConnetionModified(ScConnectionInfo connectionInfo)
        {
            bool modified = m_initialConnection == null
                || !string.Equals(m_initialConnection.SourceControlType, connectionInfo.SourceControlType, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(m_initialConnection.Server, connectionInfo.Server, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(m_initialConnection.Repository, connectionInfo.Repository, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(m_initialConnection.ProjectPath, connectionInfo.ProjectPath, StringComparison.OrdinalIgnoreCase)
                || !string.Equals(m_initialConnection.Branch, connectionInfo.Branch, StringComparison.OrdinalIgnoreCase);
            if (modified)
                NeedFullRefresh = true;
            return modified;
        }

        /// <summary>
        /// Loads the linked database's objects and lists them to the filters.
        /// </summary>
        public void ConnectToDatabase()
        {
            if (DatabaseInfo == null)
                return;
            var scripter = new SelsaRen.Common.Scripting.Scripting();
            using (var connection = new SqlConnection(DatabaseInfo.ConnectionString))
            {
                connection.Open();
                scripter.Init(connection);
                scripter.Reload();
            }
            Scripter = scripter;
            GetListOfObjects(Scripter.Objects);
        }

        /// <summary>
        /// The linked database is an Azure SQL database (its server's level is an Azure one).
        /// </summary>
        public bool IsAzure()
        {
            return Scripter != null && SelsaRen.Common.Scripting.Scripting.IsAzureCompatible((ScriptCompatibilityLevel)Scripter.Description.ServerVersion);
        }

        /// <summary>
        /// The linked database is on an Amazon RDS instance.
        /// </summary>
        public bool IsAmazon()
        {
            return Scripter != null && Scripter.Description.IsRDS;
        }

        /// <summary>
        /// The driver picked on the first page; the pages follow its change.
        /// </summary>
        public SourceControlDriver Driver
        {
            get { return m_driver; }
            set
            {
                if (ReferenceEquals(m_driver, value))
                    return;
                m_driver = value;
                SelectedDriverChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler SelectedDriverChanged;

        /// <summary>
        /// The object type to file mapping the filter page edits.
        /// </summary>
        public DbTypeToFileNameMap Map { get; set; }

        /// <summary>
        /// Set when the mapping changed, so the confirm-mapping step lists the objects again.
        /// </summary>
        public bool NeedRefreshConfirmMapping { get; set; }

        /// <summary>
        /// The objects the confirm-mapping step last mapped, by their qualified name.
        /// </summary>
        public Dictionary<string, ISqlObject> DicLastMappedObjects { get; } = new Dictionary<string, ISqlObject>();

        public void ResetRecentlyMappedObjects()
        {
            DicLastMappedObjects.Clear();
        }

        /// <summary>
        /// Frees the scripter's metadata.
        /// </summary>
        public void Dispose()
        {
            Scripter?.Free();
            Scripter = null;
        }

        /// <summary>
        /// The linked database's scripter; the filters reload it to list its objects again.
        /// </summary>
        public IScripting Scripter { get; set; }

        /// <summary>
        /// Raised with the schemas (no sender) and then with the objects (the model as sender).
        /// </summary>
        public event EventHandler<ItemEventArgs> OnObjectsLoaded;

        /// <summary>
        /// Lists the user objects of the collection, and their schemas, to the filters.
        /// </summary>
        public void GetListOfObjects(IObjectsCollection objects)
        {
            var schemas = new SelsaRen.Common.SC.GenericObjectsCollection();
            var items = new SelsaRen.Common.SC.GenericObjectsCollection();
            var sqlObjects = objects?.AsICollection?.OfType<ISqlObject>().Where(o => !o.IsSystemObject).ToList();
            if (sqlObjects != null)
            {
                foreach (var owner in sqlObjects.Select(o => o.Owner).Where(o => !string.IsNullOrEmpty(o)).Distinct())
                    schemas.Add(new ObjectItem<GenericClass>(owner, SqlObjClass.Schema));
                foreach (var sqlObject in sqlObjects)
                    items.Add(new ObjectItem<GenericClass>(sqlObject.Name, sqlObject.ObjectClass, sqlObject.Owner));
            }
            OnObjectsLoaded?.Invoke(null, new ItemEventArgs(schemas));
            OnObjectsLoaded?.Invoke(this, new ItemEventArgs(items));
        }
    }
}
