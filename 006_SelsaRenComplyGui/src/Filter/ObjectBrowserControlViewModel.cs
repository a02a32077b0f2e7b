/*
 * Lets a user pick an audited server and a database, then lists that database's objects, or only
 * its schema names when built as a schema filter. Changing the server fetches its database list
 * and selects the first database. Changing the database reloads the list. Each request is a
 * message sent on a background task with a 30000 timeout argument. Results fill ObjectNames, which
 * is shown through a collection view sorted by type, schema and name. ApplyFilter narrows that
 * view by prefix matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using SelsaRen.Comply.Gui.Manage;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Gui.Filter
{
	public class ObjectBrowserControlViewModel : BaseViewModel<ObjectBrowserControlViewModel, MainViewModel>
	{
		private IEnumerable<InstanceName> m_servers;

		private IEnumerable<string> m_databases;

		private string m_currentDatabaseName;

		private InstanceName m_currentServerId;
		private string _loadingError;

		public HashSetEx<SqlObjectNameEx> ObjectNames { get; private set; }

		public ICollectionView ObjectNamesCollectionView { get; private set; }

		public IEnumerable<InstanceName> Servers
		{
			get { return m_servers; }
			set { SetProperty(p => p.Servers, ref m_servers, value); }
		}

		public IEnumerable<string> Databases
		{
			get { return m_databases; }
			set { SetProperty(p => p.Databases, ref m_databases, value); }
		}


		public string CurrentDatabaseName
		{
			get { return m_currentDatabaseName; }
			set { SetProperty(p => p.CurrentDatabaseName, ref m_currentDatabaseName, value); }
		}

		public InstanceName CurrentServerId
		{
			get { return m_currentServerId; }
			set { SetProperty(p => p.CurrentServerId, ref m_currentServerId, value); }
		}


		public IEnumerable<string> ObjectTypes
		{
			// Recomputed on every read, so loaders raise the change notification for this and
			// Schemas by hand after refilling ObjectNames.
			get { return ObjectNames.Select(a => a.ObjectTypeText).Distinct(); }
		}

		public IEnumerable<string> Schemas
		{
			get { return ObjectNames.Select(a => a.Schema).Distinct(); }
		}

		public bool IsSchemaFilter { get; private set; }

	    public ObjectBrowserControlViewModel(MainViewModel model, bool isSChemaFilter = false)
		    : base(model)
	    {
	        IsSchemaFilter = isSChemaFilter;

            Servers = model.AuditingServers.Select(p=>p.ServerId.Name);

            // The database is reset to null before the first name is assigned, so the property
            // passes through a different value even when the new server's first database has the
            // same name as the old one.
            Property(p => p.CurrentServerId).WhenChangedExecute(async (a, b) =>  {

                Databases = await GetDatabaseList();
	            CurrentDatabaseName = null;
                // An empty list gives null here, and SetDatasource then loads nothing.
                CurrentDatabaseName = Databases.FirstOrDefault();
                SetDatasource();
            });

	        Property(p => p.CurrentDatabaseName).WhenChangedExecute((a, b) => SetDatasource());

	        ObjectNames = new HashSetEx<SqlObjectNameEx>();

            // Sorting is set on the default view, so any control bound to ObjectNames through that
            // view sees the same order and filter.
            ObjectNamesCollectionView = CollectionViewSource.GetDefaultView(ObjectNames);
            ObjectNamesCollectionView.SortDescriptions.Add(new SortDescription("ObjectTypeText", ListSortDirection.Ascending));
            ObjectNamesCollectionView.SortDescriptions.Add(new SortDescription("Schema", ListSortDirection.Ascending));
            ObjectNamesCollectionView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
        }

        private async Task<IEnumerable<string>> GetDatabaseList()
        {
            ReplyMessage<CommRequestDatabaseList> reply = await Task.Factory.StartNew(() => SendMessage(new CommRequestDatabaseList { Id = new InstanceId(CurrentServerId) }, 30000));
            // A failed reply yields an empty list rather than null, so the FirstOrDefault call on
            // it still works.
            return reply.Success ? reply.Message.DatabaseNames : new List<string>();
        }

        /// <summary>
        /// This is async void, so callers cannot await it. It loads only once both a server and a
        /// database are chosen.
        /// </summary>
        private async void SetDatasource()
        {
            if (CurrentDatabaseName != null && CurrentServerId != null)
            {
                await LoadObjectsForCurrentDb();
            }
        }

        public async Task LoadObjectsForCurrentDb()
        {
            if (IsSchemaFilter)
            {
                var schemasReply = await Task.Factory.StartNew(() => SendMessage(
                    new CommGetSchemaNamesMessage { Id = new InstanceId(CurrentServerId), DatabaseName = CurrentDatabaseName }, 30000));
                if (schemasReply.Success)
                {
                    ObjectNames.Clear();
                    // Each schema becomes an entry of type Schema with "-" and null in the other
                    // positions, so the filter can match on it like an object.
                    ObjectNames.AddRange(schemasReply.Message.SchemaNames.Select(p => new SqlObjectNameEx("-", p, SqlObjectType.Schema, null)));
                    OnPropertyChanged(p => p.ObjectTypes);
                    OnPropertyChanged(p => p.Schemas);
                }
            }
            else
            {
                // The selection is captured before the await and compared afterwards. A reply for
                // a server or database the user has since left is dropped instead of replacing the
                // list with stale objects.
                var serverId = CurrentServerId;
                var databaseName = CurrentDatabaseName;
                var objectsReply = await Task.Factory.StartNew(() => SendMessage(new CommGetObjectsMessage {Id = new InstanceId(serverId), DatabaseName = databaseName}, 30000));
                if (!Equals(serverId, CurrentServerId) || databaseName != CurrentDatabaseName)
                {
                    return;
                }
                if (objectsReply.Success)
                {
                    ObjectNames.Clear();
                    ObjectNames.AddRange(objectsReply.Message.Objects.Select(p => new SqlObjectNameEx(p)));
                    OnPropertyChanged(p => p.ObjectTypes);
                    OnPropertyChanged(p => p.Schemas);
                }
                else
                {
                    LoadingError = "Failed to load data. Please check the connection to SQL Server";
                }
            }
        }

        public string LoadingError
        {
            get { return _loadingError; }
            set { SetProperty(p => p.LoadingError, ref _loadingError, value); }
        }

        /// <summary>
        /// A blank argument places no constraint on that part. Schema and name must start with the
        /// given text, ignoring case, and entries with a blank schema or name fail once that part
        /// is given. For example, "db" keeps "dbo" and "DBA" but not "sales".
        /// </summary>
        public void ApplyFilter(string objectType, string schemaName, string objectName)
        {
            // Assigning Filter replaces any earlier filter and makes the view re-evaluate every
            // item.
            ObjectNamesCollectionView.Filter = a =>
            {
                if (!string.IsNullOrWhiteSpace(objectType) && !ObjectTypeLike(((SqlObjectName)a).ObjectType, objectType))
                {
                    return false;
                }

                if (!string.IsNullOrWhiteSpace(schemaName) && (string.IsNullOrWhiteSpace(((SqlObjectName)a).Schema) || !((SqlObjectName)a).Schema.StartsWith(schemaName, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return false;
                }

                return string.IsNullOrWhiteSpace(objectName) || (!string.IsNullOrWhiteSpace(((SqlObjectName)a).Name) && ((SqlObjectName)a).Name.StartsWith(objectName, StringComparison.InvariantCultureIgnoreCase));
            };
        }

        /// <summary>
        /// Matches when the enum name starts with the text, comparing case-sensitively, or when the
        /// spaced form from AddSpaceBetweenWords starts with it, ignoring case.
        /// </summary>
        private bool ObjectTypeLike(SqlObjectType sqlObjectType, string objectType)
        {
            return sqlObjectType.ToString().StartsWith(objectType) || 
                   MiscFormatting.AddSpaceBetweenWords(sqlObjectType.ToString()).StartsWith(objectType, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
