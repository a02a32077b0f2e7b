/*
 * Models the user tables of a database and the per-table properties callers may read. When asked
 * to populate, TableCollection wraps each table from the scripter's list except system objects and
 * names starting with '#'; otherwise it stays empty. Each Table answers cheap facts such as ids,
 * dates, file groups and SET options from its Sql2005Table record, and the rest from an SMO table
 * fetched by name and schema on first use and cached. Properties that older servers lack check the
 * server version first and return a fixed default, skipping the SMO lookup. Trigger, index and
 * permission queries go through lazily built child collections and SMO.
 */
using System;
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    public sealed class TableCollection : SqlObjectsBase<Table>
    {
        /// <summary>
        /// Parent is set before anything else so it is available even when nothing is populated.
        /// </summary>
        internal TableCollection (Database aDatabase, bool populate)
        {
            Parent = aDatabase;
            // With populate false no scripter tables are read and the collection starts empty.
            if (populate)
            {
                foreach (Sql2005Table s in aDatabase.Scripter.Tables)
                {
                    // Skips system tables and any name beginning with '#', so a table named
                    // '#work' is never wrapped.
                    if (s.IsSystemObject == false && s.Name.StartsWith("#") == false)
                    {
                        Table table = new Table(s, aDatabase);
                        Add(table);
                    }
                }
            }
        }
        /// <summary>
        /// Holds whichever table a caller marks as current; the collection itself never sets it.
        /// </summary>
        public Table ActiveTable
        {
            get { return currentTable; }
            set { currentTable = value; }
        }        

        private Table currentTable;

        public Database Parent { get; private set; }
    }

    public sealed class Table : TableViewBase
    {
        internal Table(Sql2005Table table, Database db)
            : base(table, db)
        {
            // The same object also goes to the base constructor, which casts it to
            // ISql2005SchemaScopedObject.
            ScripterTable = table;
        }

        /// <summary>
        /// Keeps the Sql2005Table passed to the constructor with its concrete type, hiding the
        /// inherited member of the same name.
        /// </summary>
        internal new Sql2005Table ScripterTable { get; private set; }

        public bool AnsiNullsStatus
        {
            get
            {
                return ScripterTable.IsAnsiNullsOn;
            }
        }
        public bool ChangeTrackingEnabled
        {
            get
            {
                // The version flag is read two levels up through Parent.Parent; below 2008 false
                // is returned and SmoTable is never touched.
                if (Parent.Parent.IsSql2008OrGreater == false)
                {
                    return false;
                }
                return SmoTable.ChangeTrackingEnabled;
            }
        }

        public CheckCollection Checks
        {
            get
            {
                if (checks == null)
                {
                    checks = new CheckCollection(this);
                }
                return checks;
            }
        }
        CheckCollection checks;


        public DateTime CreateDate
        {
            get
            {
                return ScripterTable.CreateDate;
            }
        }



        public double DataSpaceUsed
        {
            get
            {
                return SmoTable.DataSpaceUsed;
            }
        }

        public DateTime DateLastModified
        {
            get
            {
                // Before 2005 the result is DateTime.MinValue rather than an SMO value; this check
                // reaches the version flag through Database.Parent instead of Parent.Parent.
                if (Database.Parent.IsSql2005OrGreater == false)
                {
                    return DateTime.MinValue;
                }
                return SmoTable.DateLastModified;
            }
        }
        public string FileGroup
        {
            get
            {
                // A table with no file group yields an empty string rather than null.
                if (ScripterTable.FileGroup == null)
                {
                    return string.Empty;
                }
                return ScripterTable.FileGroup.Name;
            }
        }
        public string FileStreamFileGroup
        {
            get
            {
                // Empty when the server is older than 2008 or no FILESTREAM group is set; the
                // version test comes first, so on old servers the group is not read.
                if (Parent.Parent.IsSql2008OrGreater == false || ScripterTable.FileStreamGroup == null)
                {
                    return string.Empty;
                }
                return ScripterTable.FileStreamGroup.Name;
            }
        }
        public string FileStreamPartitionScheme
        {
            get
            {
                if (Parent.Parent.IsSql2008OrGreater == false)
                {
                    return string.Empty;
                }
                return SmoTable.FileStreamPartitionScheme;
            }
        }
        public ForeignKeyCollection ForeignKeys
        {
            get
            {
                 if (foreignKeys == null)
                {
                    foreignKeys = new ForeignKeyCollection(this);
                }
                return foreignKeys;
            }
        }
        ForeignKeyCollection foreignKeys;


        public bool HasAfterTrigger
        {
            get
            {
                return SmoTable.HasAfterTrigger;
            }
        }
        public bool HasClusteredIndex
        {
            get
            {
                return SmoTable.HasClusteredIndex;
            }
        }
        public bool HasCompressedPartitions
        {
            get
            {
                if (Parent.Parent.IsSql2008OrGreater == false)
                {
                    return false;
                }
                return SmoTable.HasCompressedPartitions;
            }
        }
        public bool HasDeleteTrigger
        {
            get
            {
                // Scans the lazily built Triggers collection and stops at the first trigger
                // flagged for DELETE; a table without triggers gives false. The insert, update and
                // instead-of checks below follow the same pattern.
                foreach (Trigger trigger in Triggers)
                {
                    if (trigger.Delete)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public bool HasIndex
        {
            get
            {
                // Reading Indexes builds the index collection if it does not exist yet, so this
                // check can cause that load.
                return Indexes.Count > 0;
            }
        }
        public bool HasInsertTrigger
        {
            get
            {
                foreach (Trigger trigger in Triggers)
                {
                    if (trigger.Insert)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public bool HasInsteadOfTrigger
        {
            get
            {
                foreach (Trigger trigger in Triggers)
                {
                    if (trigger.InsteadOf)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public bool HasUpdateTrigger
        {
            get
            {
                foreach (Trigger trigger in Triggers)
                {
                    if (trigger.Update)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public int ID
        {
            get
            {
                return ScripterTable.Id;
            }
        }

        public double IndexSpaceUsed
        {
            get
            {
                return SmoTable.IndexSpaceUsed;
            }
        }
        public bool IsIndexable
        {
            get
            {
                return SmoTable.IsIndexable;
            }
        }
        public bool IsPartitioned
        {
            get
            {
                // Partitioning and schema ownership are reported as false before 2005, without
                // touching SMO.
                if (Parent.Parent.IsSql2005OrGreater == false)
                {
                    return false;
                }
                return SmoTable.IsPartitioned;
            }
        }
        public bool IsSchemaOwned
        {
            get
            {
                if (Parent.Parent.IsSql2005OrGreater == false)
                {
                    return false;
                }
                return SmoTable.IsSchemaOwned;
            }
        }
        public LockEscalationType LockEscalationType
        {
            get
            {
                if (Parent.Parent.IsSql2008OrGreater == false)
                {
                    // Below 2008 this reports Disable; otherwise SMO's value is cast numerically,
                    // so both enums must keep matching underlying values.
                    return LockEscalationType.Disable;
                }
                return (LockEscalationType)SmoTable.LockEscalation;
            }
        }
        public int MaximumDegreeOfParallelism
        {
            get
            {
                return SmoTable.MaximumDegreeOfParallelism;
            }
        }


        public bool OnlineHeapOperation
        {
            get
            {
                if (Parent.Parent.IsSql2008OrGreater == false)
                {
                    return false;
                }
                return SmoTable.OnlineHeapOperation;
            }
        }



        protected override RuledObjectBase ParentSqlObject
        {
            get
            {
                // The parent given to the base class is the same object whose SmoDatabase supplies
                // the SMO table lookup.
                return Parent;
            }
        }

        public string PartitionScheme
        {
            get
            {
                // No partition scheme gives an empty string, as the file group properties do.
                if (ScripterTable.PartitionScheme == null)
                {
                    return string.Empty;
                }
                return ScripterTable.PartitionScheme.Name;
            }
        }
        public PartitionSchemeParameterCollection PartitionSchemeParameters
        {
            get
            {
                if (partitionSchemeParameters == null)
                {
                    partitionSchemeParameters = new PartitionSchemeParameterCollection(this);
                }
                return partitionSchemeParameters;
            }
        }
        PartitionSchemeParameterCollection partitionSchemeParameters;



        public bool QuotedIdentifierStatus
        {
            get
            {
                return ScripterTable.IsQuotedIdentifierOn;
            }
        }
        public bool Replicated
        {
            get
            {
                return ScripterTable.IsReplicated;
            }
        }
        public long RowCount
        {
            get
            {
                // RowCount and RowCountAsDouble both come from the cached SMO table; nothing in
                // this class refreshes it.
                return SmoTable.RowCount;
            }
        }
        public double RowCountAsDouble
        {
            get
            {
                return SmoTable.RowCountAsDouble;
            }
        }

        internal Microsoft.SqlServer.Management.Smo.Table SmoTable
        {
            get
            {
				if (smoTable == null)
				{
					// Looked up by scripter name and schema name, so tables with the same name in
					// different schemas stay distinct; the result is cached in smoTable after the
					// first lookup.
					smoTable = Parent.SmoDatabase.Tables[ScripterTable.Name, ScripterTable.SchemaName];
				}
                return smoTable;
            }
        }
		Microsoft.SqlServer.Management.Smo.Table smoTable;

        internal override Microsoft.SqlServer.Management.Smo.TableViewBase SmoTableViewBase
        {
            get
            {
                // Supplies the abstract TableViewBase member with the cached SMO table.
                return SmoTable;
            }
        }



        public override SqlObjectTypeScope SqlObjectType
        {
            get
            {
                return SqlObjectTypeScope.Table;
            }
        }

        public string TextFileGroup
        {
            get
            {
                // The text/image file group comes from FileGroupImage; when none is set the result
                // is an empty string.
                if (ScripterTable.FileGroupImage == null)
                {
                    return string.Empty;
                }
                return ScripterTable.FileGroupImage.Name;
            }
        }

        public bool TrackColumnsUpdatedEnabled
        {
            get
            {
                if (Parent.Parent.IsSql2008OrGreater == false)
                {
                    return false;
                }
                return SmoTable.TrackColumnsUpdatedEnabled;
            }
        }
        public ObjectPermissionInfo[] EnumColumnPermissions()
        {
            // Each EnumColumnPermissions and EnumObjectPermissions overload asks SMO for the raw
            // permission list, optionally for one grantee, and converts it through
            // ObjectPermissionInfo.CreateFromSmo. Overloads taking an ObjectPermissionSet pass it
            // on to CreateFromSmo along with the list.
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumColumnPermissions());
        }
        public ObjectPermissionInfo[] EnumColumnPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumColumnPermissions(), permissions);
        }
        public ObjectPermissionInfo[] EnumColumnPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumColumnPermissions(granteeName));
        }
        public ObjectPermissionInfo[] EnumColumnPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumColumnPermissions(granteeName), permissions);
        }
        public ObjectPermissionInfo[] EnumObjectPermissions()
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumObjectPermissions());
        }
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumObjectPermissions(granteeName));
        }
        public ObjectPermissionInfo[] EnumObjectPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumObjectPermissions(), permissions);
        }
        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(SmoTable.EnumObjectPermissions(granteeName), permissions);
        }


        internal override StatisticCollection CreateStatistics()
        {
            // Called by TableViewBase when Statistics is first read.
            return new StatisticCollection(this);
        }
        internal override TriggerCollection CreateTriggers()
        {
            // Because this is typed as Table here, the TriggerCollection constructor taking a
            // Table is chosen, which reads ScripterTable.Triggers.
            return new TriggerCollection(this);
        }
    }
}
