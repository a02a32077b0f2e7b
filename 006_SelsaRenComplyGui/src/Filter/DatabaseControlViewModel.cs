/*
 * Holds the filter settings for one database: operation types, chosen objects and an
 * all/none/include/exclude object filter. Two raw fields, Filter and IsIncludeObjectFilter, stand
 * behind a single ObjectFilterOption, which is read and written through a two-way mapping.
 * RefreshExisitingObjectsList asks the server for the database's objects and splits them into a
 * sorted source list of unchosen objects and a destination list of chosen ones. ApplyFilter
 * narrows the source view by type, schema and name prefixes. SaveState takes a snapshot into
 * m_copy, and RollbackState restores it, so SaveState must run first.
 */
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Gui.Filter
{
    public class DatabaseControlViewModel : DatabasesContainer.DatabaseObjectViewModel
    {
        #region [Fields]

        /// <summary>
        /// Snapshot made by SaveState and read back by RollbackState; it stays null until SaveState
        /// runs.
        /// </summary>
        DatabaseControlViewModel m_copy;
        ObjectFilter m_filter;
        bool m_isIncludeObjectFilter;
        #endregion

        #region [Properties]
        

        public HashSetEx<OperationType> OperationTypes { get; private set; }

        public HashSetEx<SqlObjectNameEx> ObjectNames { get; private set; }
        
        /// <summary>
        /// Not included objects
        /// </summary>
        public HashSetEx<SqlObjectNameEx> SourceObjectNames { get; private set; }

        /// <summary>
        /// Source object names view
        /// </summary>
        public System.ComponentModel.ICollectionView SourceObjectNamesCollectionView { get; private set; }

        /// <summary>
        /// Included objects
        /// </summary>
        public HashSetEx<SqlObjectNameEx> DestinationObjectNames { get; private set; }

        /// <summary>
        /// The setter also raises change notices for the two properties derived from it, so
        /// bindings on them update.
        /// </summary>
        public ObjectFilter Filter
        {
            get
            {
                return m_filter;
            }
            set
            {
                SetProperty("Filter", ref m_filter, value);
                OnPropertyChanged("ObjectFilterOption");
                OnPropertyChanged("IsCustomObjectFilter");
            }
        }

        /// <summary>
        /// Include or exclude selected objects
        /// </summary>
        public bool IsIncludeObjectFilter
        {
            get
            {
                return m_isIncludeObjectFilter;
            }
            set
            {
                // The formatted text and the combined option are computed from this flag, so both
                // are re-announced.
                SetProperty("IsIncludeObjectFilter", ref m_isIncludeObjectFilter, value);
                OnPropertyChanged("IsIncludeObjectFilterFormatted");
                OnPropertyChanged("ObjectFilterOption");
            }
        }

        public System.Collections.Generic.IEnumerable<string> ObjectTypes
        {
            get
            {
                // Recomputed on every read from the current source list, giving each type text
                // once.
                return (from a in SourceObjectNames select a.ObjectTypeText).Distinct();
            }
        }

        public System.Collections.Generic.IEnumerable<string> Schemas
        {
            get
            {
                return (from a in SourceObjectNames select a.Schema).Distinct();
            }
        }

        public ObjectFilterOptions ObjectFilterOption
        {
            get
            {
                return GetObjectFilterOption();
            }
            set
            {
                SetObjectFilterOption(value);
            }
        }

        /// <summary>
        /// Maps the two raw fields to one option: AllObjects and None pass through, and Custom
        /// splits on the flag, e.g. Custom with IsIncludeObjectFilter false gives Exclude. Any
        /// other Filter value throws.
        /// </summary>
        private ObjectFilterOptions GetObjectFilterOption()
        {
            switch (Filter)
            {
                case ObjectFilter.AllObjects:
                    {
                        return ObjectFilterOptions.AllObjects;
                    }
                case ObjectFilter.None:
                    {
                        return ObjectFilterOptions.None;
                    }
                case ObjectFilter.Custom:
                    {
                        if (!IsIncludeObjectFilter)
                            return ObjectFilterOptions.Exclude;
                        return ObjectFilterOptions.Include;
                    }
                default:
                    {
                        throw new NotSupportedException("Unknown filter option");
                    }
            }
        }

        /// <summary>
        /// Writes the backing fields directly, not through the setters, and then raises the notices
        /// itself. All and None always set the include flag to true.
        /// </summary>
        private void SetObjectFilterOption(ObjectFilterOptions value)
        {
            switch (value)
            {
                case ObjectFilterOptions.AllObjects:
                    {
                        m_filter = ObjectFilter.AllObjects;
                        m_isIncludeObjectFilter = true;
                        break;
                    }
                case ObjectFilterOptions.None:
                    {
                        m_filter = ObjectFilter.None;
                        m_isIncludeObjectFilter = true;
                        break;
                    }
                case ObjectFilterOptions.Exclude:
                    {
                        m_filter = ObjectFilter.Custom;
                        m_isIncludeObjectFilter = false;
                        break;
                    }
                case ObjectFilterOptions.Include:
                    {
                        m_filter = ObjectFilter.Custom;
                        m_isIncludeObjectFilter = true;
                        break;
                    }
                default:
                    throw new NotSupportedException("Unknown object filter option");
            }
            OnPropertyChanged("Filter");
            OnPropertyChanged("IsIncludeObjectFilter");
            OnPropertyChanged("IsCustomObjectFilter");
        }

        public bool IsCustomObjectFilter
        {
            // True only when Filter is Custom, because only Include and Exclude come from that
            // case.
            get { return ObjectFilterOption != ObjectFilterOptions.AllObjects && ObjectFilterOption != ObjectFilterOptions.None; }
        }


        public string IsIncludeObjectFilterFormatted
        {
            get
            {
                if (!IsIncludeObjectFilter)
                    return "Exclude";
                return "Include";
            }
        }

        #endregion

        #region [Constructors]

        public DatabaseControlViewModel(string databaseName, InstanceId serverId)
            : base(databaseName, serverId)
        {
            OperationTypes = new HashSetEx<OperationType>();
            ObjectNames = new HashSetEx<SqlObjectNameEx>();
            SourceObjectNames = new HashSetEx<SqlObjectNameEx>();
            // The default view is shared by every binding to SourceObjectNames, so the sorting and
            // filtering set here show up wherever the list is bound.
            SourceObjectNamesCollectionView = System.Windows.Data.CollectionViewSource.GetDefaultView(SourceObjectNames);
            // Sorts by type text, then schema, then name.
            SourceObjectNamesCollectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("ObjectTypeText", System.ComponentModel.ListSortDirection.Ascending));
            SourceObjectNamesCollectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Schema", System.ComponentModel.ListSortDirection.Ascending));
            SourceObjectNamesCollectionView.SortDescriptions.Add(new System.ComponentModel.SortDescription("Name", System.ComponentModel.ListSortDirection.Ascending));
            DestinationObjectNames = new HashSetEx<SqlObjectNameEx>();

            // Any change to the operation types or chosen objects marks the model as having
            // unsaved changes.
            this.OperationTypes.HashSetChanged += (sender, e) =>
            {
                IsDirty = true;
            };
            this.ObjectNames.HashSetChanged += (sender, e) =>
            {
                IsDirty = true;
                // Also raises a notice on ObjectNames itself, because the set instance stays the
                // same when its contents change.
                this.OnPropertyChanged("ObjectNames");
            };

            this.Property("IsIncludeObjectFilter").WhenChangedExecute((a, b) =>
            {
                IsDirty = true;
            });

            this.Property("Filter").WhenChangedExecute((a, b) =>
            {
                IsDirty = true;
            });

            // New models start in include mode.
            IsIncludeObjectFilter = true;
        }
        
        #endregion

        #region [Methods]
        /// <summary>
        /// Refreshes objects by taking a full database object listing. Processes possible changes to database structure and refreshes respective data
        /// </summary>
        public async Task RefreshExisitingObjectsList()
        {
           // The server request runs on a pool thread with a 30 second timeout, and the caller
           // awaits it.
           var reply = await Task.Factory.StartNew<ReplyMessage<CommGetObjectsMessage>>(() =>
            {
                return base.SendMessage<CommGetObjectsMessage>(new CommGetObjectsMessage()
                {
                    Id = ServerId,
                    DatabaseName = DatabaseName
                }, timeoutMiliseconds: 30000);
            });

            // On failure both lists are left as they were.
            if (reply.Success)
            {
                this.SourceObjectNames.Clear();
                // Server objects already in ObjectNames, as judged by Except's equality test, are
                // left out, and the rest are wrapped as SqlObjectNameEx.
                this.SourceObjectNames.AddRange(reply.Message.Objects.Except(this.ObjectNames).Select(p => new SqlObjectNameEx(p)));
                DestinationObjectNames.Clear();
                DestinationObjectNames.AddRange(this.ObjectNames);
            }
        }


        public override void SaveState()
        {
            // The copy gets its own new sets, so later edits to the live sets do not reach the
            // snapshot.
            m_copy = new DatabaseControlViewModel(DatabaseName, ServerId);
            m_copy.ObjectNames = new HashSetEx<SqlObjectNameEx>(ObjectNames);
            m_copy.OperationTypes = new HashSetEx<OperationType>(OperationTypes);
            m_copy.Filter = Filter;
            m_copy.IsIncludeObjectFilter = IsIncludeObjectFilter;
            // The current state counts as saved from here on.
            IsDirty = false;
        }

        public override void RollbackState()
        {
            // Restores contents into the existing set instances, so the change handlers and
            // bindings attached to them stay connected. Throws if SaveState was never called.
            ObjectNames.Clear();
            ObjectNames.AddRange(m_copy.ObjectNames);
            OperationTypes.Clear();
            OperationTypes.AddRange(m_copy.OperationTypes);
            Filter = m_copy.Filter;
            IsIncludeObjectFilter = m_copy.IsIncludeObjectFilter;
            // Cleared last, after the restore steps that can mark the model dirty, so a rollback
            // ends with no unsaved changes.
            IsDirty = false;
        }

        public void ApplyFilter(string objectType, string schemaName, string objectName)
        {
            // Replaces any earlier predicate on the shared view. A blank criterion matches
            // everything. Schema and name are case-insensitive prefix matches, so "db" matches
            // schema "dbo". An object with a blank schema or name fails once that criterion is
            // given.
            SourceObjectNamesCollectionView.Filter = (a) =>
            {
                return (string.IsNullOrWhiteSpace(objectType) || ObjectTypeLike(((SqlObjectName)a).ObjectType, objectType))
                    && (string.IsNullOrWhiteSpace(schemaName) || (!string.IsNullOrWhiteSpace(((SqlObjectName)a).Schema) && ((SqlObjectName)a).Schema.StartsWith(schemaName, StringComparison.InvariantCultureIgnoreCase)))
                    && (string.IsNullOrWhiteSpace(objectName) || (!string.IsNullOrWhiteSpace(((SqlObjectName)a).Name) && ((SqlObjectName)a).Name.StartsWith(objectName, StringComparison.InvariantCultureIgnoreCase)));
            };
        }

        private bool ObjectTypeLike(SqlObjectType sqlObjectType, string objectType)
        {
            // The first check is a case-sensitive prefix on the enum name. The second ignores case
            // and uses the text AddSpaceBetweenWords makes from it, so the typed text can match
            // either form.
            return sqlObjectType.ToString().StartsWith(objectType) || sqlObjectType.ToString().AddSpaceBetweenWords().StartsWith(objectType, StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion
    }
}
