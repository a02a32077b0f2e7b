/*
 * Abstract base for database objects that carry columns and parameters. It holds their name parts,
 * column and parameter lists, a per-instance UniqueId, and optional select-statement and
 * database-description data. Columns are rebuilt lazily: assigning DbDescription, calling
 * SetSelectStatementData or calling Clear sets a stale flag, and the next read of Columns calls
 * the derived class's LoadColumns before returning the list. Derived classes supply the SQL type,
 * column and parameter creation, function type and loading; the Internal members let them reach
 * the same state without raising the flag.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Metadata
{
    abstract class BaseScriptObject : Declaration, IScriptObject
    {
        #region Fields (5)

        private string m_baseObjectName;
       
        #endregion Fields 
        /// <summary>
        /// Readonly, so the list instance never changes; Clear empties it, and Columns and
        /// InternalColumns both return this same list.
        /// </summary>
        private readonly List<BaseColumn> m_columns = new List<BaseColumn>();
        private readonly List<BaseColumn> m_parameters = new List<BaseColumn>();
        private readonly UniqueId m_uniqueId = new UniqueId();

        private string m_schemaName;

        private string m_databaseName;

        private SelectStatementData selectStatementData = null;
        /// <summary>
        /// Starts false, so until something marks the columns stale, reading Columns returns the
        /// list as is without calling LoadColumns.
        /// </summary>
        private bool needReloadColumns = false;

        private DbDescription dbDescription = null;


        private bool isCaseInsensitive;

        #region Properties (19)

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string SchemaName
        {
            get { return m_schemaName; }
            set { m_schemaName = value; }
        }

        public string DatabaseName
        {
            get { return m_databaseName; }
            set { m_databaseName = value; }
        }

        public List<BaseColumn> Columns
        {
            get
            {
                // This getter never clears the flag itself; every read keeps calling LoadColumns
                // until NeedReloadColumns is set back to false.
                if (NeedReloadColumns)
                {
                    LoadColumns();
                }

                return InternalColumns;
            }
        }

        /// <summary>
        /// Unlike Columns, parameters are never reloaded lazily; the list is returned as it stands.
        /// </summary>
        public List<BaseColumn> Parameters
        {
            get {
				return InternalParameters;
			}
        }

        public virtual int ParametersCount
        {
			get{
				return InternalParameters.Count;
			}
        }

        public DbDescription DbDescription
        {
            get { return InternalDbDescription; }
            // Any assignment, even the same instance or null, marks the columns stale;
            // InternalDbDescription sets the field without doing that.
            set
            {
                InternalDbDescription = value;
                NeedReloadColumns = true;
            }
        }

        /// <summary>
        /// Always false at this level, and the setter discards its value; only an override can
        /// report a dropped object.
        /// </summary>
        public virtual bool IsDropped
        {
            get { return false; }
            internal set { }
        }

        public UniqueId UniqueId
        {
            get { return m_uniqueId; }
        }
        public SelectStatementData SelectStatementData
        {
            get
            {
                return InternalSelectStatementData;
            }
        }

        public bool IsCaseInsensitive
        {
            get { return isCaseInsensitive; }
            set { isCaseInsensitive = value; }
        }

        internal string BaseObjectName
        {
            get { return m_baseObjectName; }
            set { m_baseObjectName = value; }
        }

        protected internal List<BaseColumn> InternalColumns
        {
            get { return m_columns; }
        }

        protected internal List<BaseColumn> InternalParameters
        {
            get { return m_parameters; }
        }

        /// <summary>
        /// Setting this directly skips the reload flag, whereas SetSelectStatementData raises it.
        /// </summary>
        protected internal SelectStatementData InternalSelectStatementData
        {
            get { return selectStatementData; }
            set { selectStatementData = value; }
        }

        protected internal DbDescription InternalDbDescription
        {
            get { return dbDescription; }
            set { dbDescription = value; }
        }

        protected internal bool NeedReloadColumns
        {
            get { return needReloadColumns; }
            set { needReloadColumns = value; }
        }
        #endregion Properties

        #region Methods (10)

        public void AddColumn(string name, string type)
        {
            // Adds a plain column: not identity, not primary key, not row-guid.
            AddColumn(name, type, false, false, false);
        }

        public void SetSelectStatementData(SelectStatementData selectStatementData)
        {
            this.selectStatementData = selectStatementData;
            NeedReloadColumns = true;
        }

        public abstract SqlTypes SqlType { get; }
        public abstract void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol);

        public abstract void AddParameter(string name, string type);
        public abstract void SetFunctionType(SqlObjClassEx sqlObjClassEx);

        internal ObjectName GetObjectName()
        {
            // A fresh ObjectName built from the current name parts on each call, so later renames
            // of this object do not change one returned earlier.
            return new ObjectName { Name = m_name, SchemaName = SchemaName, DatabaseName = DatabaseName };
        }

        internal virtual void Clear()
        {
            // Empties both lists and drops the select data, but keeps the database description,
            // name parts, UniqueId and case setting; the flag makes the next Columns read call
            // LoadColumns.
            m_columns.Clear();
            m_parameters.Clear();
            selectStatementData = null;
            needReloadColumns = true;
        }

		internal abstract void LoadColumns();

        #endregion Methods

        /// <summary>
        /// Plain data holder for one column or parameter; its flags default to false and its name
        /// and type to null.
        /// </summary>
        internal class BaseColumn
        {
            #region Fields (5)

            private string m_columnType;
            private bool m_isIdentity;
            private bool m_isPrimaryKeyColumn;
            private bool m_isRowGuidCol;
            private string m_name;

            #endregion Fields

            #region Properties (5)

            public string Name
            {
                get { return m_name; }
                set { m_name = value; }
            }

            public string ColumnType
            {
                get { return m_columnType; }
                set { m_columnType = value; }
            }

            public bool IsIdentity
            {
                get { return m_isIdentity; }
                set { m_isIdentity = value; }
            }

            public bool IsRowGuidCol
            {
                get { return m_isRowGuidCol; }
                set { m_isRowGuidCol = value; }
            }


            public bool IsPrimaryKeyColumn
            {
                get { return m_isPrimaryKeyColumn; }
                set { m_isPrimaryKeyColumn = value; }
            }

            #endregion Properties
        }
    }
}
