/*
 * Wraps one database-model SqlObject as an autocomplete hint. Its display text comes from the
 * object's name, and its short description is the schema name or, for some types, the owner. The
 * long description is an extended-property text that is loaded on demand through
 * ReloadOnDemandHelper whenever the data source is a ScriptingHintDataSource, and the script is
 * loaded the same way. Children are built in LoadSubItems. Tabled objects get columns, with a
 * wildcard entry placed first, and procedures and functions get parameters. Matching against typed
 * multi-part names uses the base class checks, and the per-instance ColumnHintsFilter narrows
 * column children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    class ObjectHint : BaseHint
    {
        /// <summary>
        /// The hint type is derived from the object through SqlObjectHelper.GetHintType, so callers
        /// pass only the object. The second overload also forwards isManuallyAdded to the base.
        /// </summary>
        public ObjectHint(SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent) : this(SqlObjectHelper.GetHintType(sqlObject), sqlObject, dbDescription, hintDataSource, parent)
        { }

        public ObjectHint(SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent, bool isManuallyAdded) : this(SqlObjectHelper.GetHintType(sqlObject), sqlObject, dbDescription, hintDataSource, parent, isManuallyAdded)
        { }

        /// <summary>
        /// Subclasses use these overloads to choose the hint type themselves. Each instance gets
        /// its own ColumnHintsFilter bound to itself, which backs HasChildsFiltered and
        /// FilterChildColumns.
        /// </summary>
        protected ObjectHint(HintType hintType, SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent) : base(hintType, hintDataSource, parent)
        {
            Object = sqlObject;
            m_dbDescription = dbDescription;
            m_columnHintsFilter = new ColumnHintsFilter(this);
        }

        protected ObjectHint(HintType hintType, SqlObject sqlObject, DbDescription dbDescription, HintDataSource hintDataSource, IHint parent, bool isManuallyAdded) : base(hintType, hintDataSource, parent, isManuallyAdded)
        {
            Object = sqlObject;
            m_dbDescription = dbDescription;
            m_columnHintsFilter = new ColumnHintsFilter(this);
        }

        /// <summary>
        /// This is virtual so a subclass can take the description from elsewhere, as OwnerHint does
        /// from its scripting. The internal setter replaces the value used by the name checks and
        /// by the child hints created later.
        /// </summary>
        public virtual DbDescription DbDescription
        {
            get { return m_dbDescription; }
            internal set { m_dbDescription = value; }
        }

        /// <summary>
        /// This is true only when the data source is a ScriptingHintDataSource with a non-null
        /// Scripting whose UseDecry is set. Any other data source gives false.
        /// </summary>
        private bool DecryptEncryptedObjects
        {
            get
            {
                var scriptingDataSource = DataSource as ScriptingHintDataSource;
                return (scriptingDataSource != null) && scriptingDataSource.Scripting != null && scriptingDataSource.Scripting.UseDecry;
            }
        }

        readonly ColumnHintsFilter m_columnHintsFilter;

        DbDescription m_dbDescription;

        /// <summary>
        /// Schema-scoped objects return their schema name first. Otherwise procedures, functions,
        /// table-valued functions and data types return Owner, and every other type gets an empty
        /// string, for example a table that is not schema-scoped.
        /// </summary>
        public override string Description
        {
            get
            {
                ISql2005SchemaScopedObject obj = Object as ISql2005SchemaScopedObject;
                if (obj != null)
                    return obj.SchemaName;

                switch (HintType)
                {
                    case HintType.Procedure:
                    case HintType.Function:
                    case HintType.TableValuedFunction:
                    case HintType.DataType:
                        return Object.Owner;
                }
                return string.Empty;
            }
        }

        public override string DisplayName => Object.Name;

        /// <summary>
        /// A null value means no description has been found yet.
        /// </summary>
        string m_extendedPropertyDescription;
        public override string FullDescription
        {
            get
            {
                // Nothing is cached while GetDescription returns null, so each access repeats the
                // on-demand load and lookup and falls back to base.FullDescription.
                if (m_extendedPropertyDescription == null)
                {
                    var scriptingDataSource = DataSource as ScriptingHintDataSource;
                    if (scriptingDataSource != null)
                        ReloadOnDemandHelper.LoadDescriptions(scriptingDataSource.Scripting as Scripting);

                    m_extendedPropertyDescription = SqlObjectHelper.GetDescription(Object);
                    if (m_extendedPropertyDescription == null)
                        return base.FullDescription;
                }

                return m_extendedPropertyDescription;
            }
        }

        /// <summary>
        /// Before children are loaded, Childs is null, and expandability is guessed from the type:
        /// tabled objects and SqlProcedure say yes. After loading, the real child count decides.
        /// </summary>
        public override bool HasChilds
        {
            get
            {
                if (Childs == null)
                    return Object is ITabledObject || Object is SqlProcedure;

                return Childs.Count > 0;
            }
        }

        public override bool HasChildsFiltered => m_columnHintsFilter.IsFiltered;

        /// <summary>
        /// An object that is not a SqlCommentedObject counts as having parameters. A commented
        /// object has them only if at least one parameter is not the return parameter. For example,
        /// an object whose only parameter is the return value gives false.
        /// </summary>
        internal bool HasParameters
        {
            get
            {
                SqlCommentedObject commentedObject = Object as SqlCommentedObject;
                if (commentedObject != null)
                {
                    foreach (SqlParameter parameter in commentedObject.Parameters)
                    {
                        if (!parameter.IsReturnParameter)
                            return true;
                    }
                    return false;
                }

                return true;
            }
        }

        internal override bool IsAllowedQuoteName => true;

        public SqlObject Object { get; }

        /// <summary>
        /// Null means there is no object, the object is an encrypted placeholder, or ScriptCreate
        /// failed. An empty string means the on-demand script load failed for a scripting data
        /// source. Callers can tell these cases apart.
        /// </summary>
        public override string ObjectScript
        {
            get
            {
                if (Object == null || IsEncryptedObject())
                    return null;

                var scriptingDataSource = DataSource as ScriptingHintDataSource;
                if (scriptingDataSource != null && 
                    !ReloadOnDemandHelper.LoadObjectScript(Object, scriptingDataSource.Scripting as Scripting))
                    return string.Empty;

                return Object.ScriptCreate(out var objectScript) ? objectScript : null;
            }
        }

        /// <summary>
        /// The script counts as loaded when there is no object or the data source is not a
        /// scripting one. Only scripting sources ask ReloadOnDemandHelper whether a load is still
        /// pending.
        /// </summary>
        public override bool ObjectScriptIsLoaded
        {
            get
            {
                if (Object == null)
                    return true;

                var scriptingDataSource = DataSource as ScriptingHintDataSource;
                return scriptingDataSource == null || 
                    !ReloadOnDemandHelper.NeedLoadObjectScript(Object, scriptingDataSource.Scripting as Scripting);
            }
        }

        /// <summary>
        /// The base class can veto. Objects that are not commented always show their script, and
        /// encrypted commented objects show it only when DecryptEncryptedObjects is true.
        /// </summary>
        public override bool ShowScript
        {
            get
            {
                if (!base.ShowScript)
                    return false;

                SqlCommentedObject commentedObject = Object as SqlCommentedObject;
                if (commentedObject == null)
                    return true;

                return !commentedObject.IsEncripted || DecryptEncryptedObjects;
            }
        }

        /// <summary>
        /// This matches only input whose object-name part is empty, that is a qualifier prefix, and
        /// whose server, database and schema parts agree with this object. All three checks run
        /// before they are combined. For example, any input whose Name is "Orders" gives false.
        /// </summary>
        internal override bool CheckOnObjectName(ObjectName name)
        {
            bool server = CheckServerName(m_dbDescription, name);
            bool db = CheckDatabaseName(m_dbDescription, name);
            bool schema = CheckSchemaName(m_dbDescription, Object, name);
            return 
                string.IsNullOrEmpty(name.Name) 
                && server
                && db
                && schema;
        }

        /// <summary>
        /// Case sensitivity follows the database's flag from CommonHelper.IsCaseInsensitiveDb.
        /// </summary>
        internal override bool CheckOnPartialName(string partialName, bool isQuotedName)
        {
            return CheckOnPartialName(Object.Name, partialName, CommonHelper.IsCaseInsensitiveDb(DbDescription), isQuotedName);
        }

        /// <summary>
        /// Only columned types run the column filter. Other hints pass the parent's result through
        /// unchanged.
        /// </summary>
        internal override bool FilterChildColumns(bool isParentChecked, string partialName, string unquotedName)
        {
            return IsColumnedHint(HintType)
                ? m_columnHintsFilter.Filter(isParentChecked, partialName, unquotedName)
                : isParentChecked;
        }

        internal override IComparer<IHint> GetComparerForChild(HintCollection hintCollection)
        {
            return GetObjectComparerForChild(hintCollection);
        }

        internal override ObjectName GetFullName(out ObjectNamePart[] parts)
        {
            return SqlObjectHelper.GetFullObjectName((ISqlObject)Object, m_dbDescription, out parts);
        }

        /// <summary>
        /// Returns null, meaning no child sorting, when the options turn off either column member
        /// lists or sorted column lists. If the collection or its Autocomplete is null, a
        /// HintComparer is still returned.
        /// </summary>
        internal static IComparer<IHint> GetObjectComparerForChild(HintCollection hintCollection)
        {
            if (hintCollection != null && hintCollection.Autocomplete != null)
            {
                if (!hintCollection.Autocomplete.Options.ShowColumnMemberLists
                    || !hintCollection.Autocomplete.Options.ShowSortedColumnList)
                    return null;
            }

            return new HintComparer(true);
        }

        /// <summary>
        /// Tables, views, table-valued functions and synonyms are the four types treated as having
        /// columns.
        /// </summary>
        internal static bool IsColumnedHint(HintType hintType)
        {
            return 
                hintType == HintType.Table 
                || hintType == HintType.View 
                || hintType == HintType.TableValuedFunction 
                || hintType == HintType.Synonym;
        }

        /// <summary>
        /// When the scripting source has a manager item, this blocks on FullLoadWaitEvent until the
        /// full load is signalled. No timeout is given.
        /// </summary>
        internal override void LoadSubItems()
        {
            var scriptingHintDataSource = DataSource as ScriptingHintDataSource;
            if (scriptingHintDataSource != null && scriptingHintDataSource.ScriptingManagerItem != null)
            {
                scriptingHintDataSource.ScriptingManagerItem.FullLoadWaitEvent.WaitOne();
            }

            // Columns are loaded on demand first, and only SqlColumn sub-objects become
            // ColumnHints. The wildcard is then inserted at index 0 so it comes before them. It is
            // named "Owner.Name", receives the Childs collection, and is added only when the
            // Columns collection is not empty.
            if (Object is ITabledObject tabledObject)
            {
                Scripting scripting = null;
                if (scriptingHintDataSource != null)
                {
                    scripting = scriptingHintDataSource.Scripting as Scripting;
                    ReloadOnDemandHelper.LoadColumns(scripting);
                }
                var columns = tabledObject.Columns;
                foreach (SqlSubObject column in columns)
                {
                    if (column is SqlColumn)
                        Childs.Add(new ColumnHint((SqlColumn)column, scripting, DbDescription, DataSource, this));
                }

                if (columns.Count > 0)
                    Childs.Insert(0, new ColumnWildcardHint(DataSource, this, new ObjectName(((ISqlObject)tabledObject).Owner + "." + ((ISqlObject)tabledObject).Name), DbDescription, Childs));
            }

            // Parameters are appended after any columns. An object that is both an ITabledObject
            // and a procedure or function therefore lists its columns and then its parameters.
            if (Object is ISqlCommentedObject commentedObject && 
                (Object is SqlProcedure || Object is SqlFunction))
            {
                Scripting scripting = null;
                if (scriptingHintDataSource != null)
                {
                    scripting = scriptingHintDataSource.Scripting as Scripting;
                    ReloadOnDemandHelper.LoadParameters(scripting);
                }
                foreach (SqlSubObject parameter in commentedObject.Parameters)
                {
                    if (parameter is SqlParameter)
                        Childs.Add(new ParameterHint((SqlParameter) parameter, scripting, DbDescription, DataSource, this));
                }
            }
        }
        
        /// <summary>
        /// This is true only when the body is flagged encrypted and its text is a single line
        /// starting with "--". ObjectScript then returns null instead of scripting the object.
        /// </summary>
        private bool IsEncryptedObject()
        {
            SqlCommentedObject commentedObject = Object as SqlCommentedObject;
            if (commentedObject != null && commentedObject.Body != null && commentedObject.Body.IsEncrypted &&
                commentedObject.Body.Body.StartsWith("--", StringComparison.Ordinal) && !commentedObject.Body.Body.Contains("\n"))
                return true;

            return false;
        }
    }
}
