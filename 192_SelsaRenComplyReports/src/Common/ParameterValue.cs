/*
 * Holds one report filter: its type, a loosely typed value and, for operation filters, the visible
 * and selected operation lists, and decides whether the filter is at its default. Value is an
 * object whose real type depends on ParameterType: a Period for start time, a sequence of
 * operations for operations, otherwise a string. Lookup caches for autocomplete columns are static
 * and shared by all instances. The first read of LookupItems opens a database connection,
 * initializes the lookups and loads every autocomplete column's cache. After that, GetLookupCache
 * maps a column type to its cache.
 */
namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Collections.Generic;
    using SelsaRen.Comply.Crd.Api;
    using SelsaRen.Comply.Reports.Common.Enums;
    using SelsaRen.Comply.Reports.Shared;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Types;
    using System.Xml.Serialization;

    /// <summary>
    /// Represents a concrete parameter value.
    /// </summary>
    public partial class ParameterValue : NotifyPropertyChanged<ParameterValue>
    {
        /// <summary>
        /// Shared across all instances and set only by LoadLookups.
        /// </summary>
        private static ComplyDbManager s_manager;
        private static Lookups s_lookupsManager;

        #region Properties

        #region ParameterType

        private ParameterType m_parameterType;

        public ParameterType ParameterType
        {
            get { return m_parameterType; }
            set
            {
                // The notification fires only on an actual change, whereas Value below raises it
                // on every assignment, even of the same object.
                if (m_parameterType != value)
                {
                    m_parameterType = value;
                    OnPropertyChanged(p => p.ParameterType);
                }
            }
        }

        #endregion

        #region ParameterInfo

        /// <summary>
        /// Gets parameter information about parameter.
        /// </summary>
        public Parameter ParameterInfo
        {
            get
            {
                // Looked up on every read, so ParameterType must have an entry in
                // Parameter.Dictionary.
                return Parameter.Dictionary[ParameterType];
            }
        }

        #endregion

        #region Value

        private object m_value;

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        public object Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                OnPropertyChanged(p => p.Value);
            }
        }

        public object GetValue()
        {
            // An explicit selection wins over the stored value, so for operation filters the
            // chosen subset, not the visible list, is what gets reported.
            if (SelectedOperations != null)
            {
                return SelectedOperations;
            }

            return Value;
        }

        /// <summary>
        /// Determine whether the value is equal to the default one.
        /// </summary>
        public bool IsEmpty()
        {
            switch (ParameterType)
            {
                // A period counts as empty only when it is missing or both ends are unset; one
                // bound alone, such as a start date with no end date, is an active filter.
                case ParameterType.StartTime:

                    Period p = ((Period)Value);

                    if (p == null
                        || (p.StartDate == null
                        && p.EndDate == null))
                    {
                        return true;
                    }

                    break;

                case ParameterType.Operation:
                    // With no visible list, Value is read as an int array and is empty at length
                    // zero; otherwise the selection is checked, falling back to the visible list
                    // when nothing was selected.
                    if (VisibleOperations == null)
                    {
                        return ((int[])Value).Length == 0;
                    }
                    else
                    {
                        return !(SelectedOperations ?? VisibleOperations).Any();
                    }

                default:
                    // Every other parameter type expects a string, and null, empty or
                    // whitespace-only text counts as empty.
                    return ((string)Value).IsNullOrWhiteSpace();
            }

            return false;
        }



        #endregion

        #region Operation Specific

        /// <summary>
        /// Not a separate store: it reads and writes Value, so setting it also raises the Value
        /// notification.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<OperationType> VisibleOperations
        {
            get
            {
                return (IEnumerable<OperationType>)Value;
            }
            set
            {
                Value = value;
            }
        }

        [XmlIgnore]
        public IEnumerable<OperationType> SelectedOperations { get; set; }

        #endregion

        #region Lookup

        public static Lookups LookupsManager
        {
            get
            {
                return s_lookupsManager;
            }
        }

        public IEnumerable<string> LookupItems
        {
            get
            {
                // Lazy one-time initialization on first access; later reads reuse the static
                // caches.
                if (s_lookupsManager == null)
                {
                    LoadLookups();
                }

                return GetLookupCache(ParameterInfo.ColumnType).Values;
            }
        }

        private static void LoadLookups()
        {
            string connectionString = SqlSettings.GetActiveDataSourceConnectionString();
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                conn.Open();
                // The manager is created on this connection and transaction, and every
                // autocomplete column's cache is loaded before both are disposed at the end of the
                // using blocks.
                using (var transaction = conn.BeginTransaction())
                {
                    s_manager = new ComplyDbManager(conn, transaction, new ManagerContext() { IsDebug = false });

                    Crd.Api.Lookups.Initialize(s_manager);
                    s_lookupsManager = Crd.Api.Lookups.Instance;
                    foreach (var column in AutoCompleteColumns)
                    {
                        GetLookupCache(column.Type).LoadAll();
                    }
                }
            }
        }

        public static IEnumerable<Column> AutoCompleteColumns
        { 
            get 
            {
                // Where is deferred, so Column.Columns is filtered afresh each time the sequence
                // is enumerated.
                var columns = Column.Columns.Values.Where(c => c.IsAutocomplete); 

                return columns;
            } 
        }

        #endregion

        #endregion

        #region Methods

        #region GetLookup
 
        static ILookupCache GetLookupCache(ColumnType columnType)
        {
            // Only these seven column types have caches; any other type throws
            // ApplicationException, including an autocomplete column without a case here when
            // LoadLookups reaches it.
            switch (columnType)
            {
                case ColumnType.ServerName:
                    return LookupsManager.ServerName;

                case ColumnType.DatabaseName:
                    return LookupsManager.DatabaseName;

                case ColumnType.SchemaName:
                    return LookupsManager.SchemaName;

                case ColumnType.ObjectName:
                    return LookupsManager.ObjectName;

                case ColumnType.ApplicationName:
                    return LookupsManager.ApplicationName;

                case ColumnType.LoginName:
                    return LookupsManager.LoginName;

                case ColumnType.ClientHostName:
                    return LookupsManager.ClientHostName;

                default:
                    throw new ApplicationException("Lookup data source isn't defined for ColumnType {0} ".FormatWith(columnType));
            }
        }

        #endregion

        #endregion
    }

}
