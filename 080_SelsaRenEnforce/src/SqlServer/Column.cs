using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Database column
    /// </summary>
    public sealed class Column : DatabaseSubObject
    {
        /// <summary>
        /// These fields are filled lazily by their properties and kept once set, except where the
        /// lookup finds nothing.
        /// </summary>
        private DataType dataType = null;
        private Default dbDefault = null;
        private DefaultConstraint defaultConstraint = null;
        private ExtendedPropertyCollection extendedProperties = null;
        private Rule rule = null;
        private Microsoft.SqlServer.Management.Smo.Column smoColumn = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sc">Scripter column</param>
        internal Column(Sql2005Column sc, RuledObjectBase aParent, Database db)
            : base(db, sc)
        {
            // Parent may be a Table, View or UserDefinedFunction; SmoColumn resolves the SMO
            // column through whichever it is.
            this.Parent = aParent;
            this.ScripterColumn = sc;
        }

        /// <summary>
        /// Get ANSI padding status
        /// </summary>
        public bool AnsiPaddingStatus
        {
            get
            {
                return this.SmoColumn.AnsiPaddingStatus;
            }
        }

        /// <summary>
        /// Gets column's collation
        /// </summary>
        /// <value>Collation</value>
        public string Collation
        {
            get { return this.ScripterColumn.Collation; }
        }

        /// <summary>
        /// Is this column a computed column
        /// </summary>
        public bool Computed
        {
            get { return this.ScripterColumn.IsComputed; }
        }

        /// <summary>
        /// Gets text for computed columns
        /// </summary>
        public string ComputedText
        {
            get { return this.ScripterColumn.ComputedText; }
        }

        /// <summary>
        /// Get column's/variable's data type
        /// </summary>
        /// <value>Data type</value>
        public DataType DataType
        {
            get
            {
                if (null == dataType)
                    dataType = new DataType(this.ScripterColumn, this.Database);

                return dataType;
            }
        }

        /// <summary>
        /// Get default
        /// </summary>
        /// <value>Column's default</value>
        public Default Default
        {
            get
            {
                // Only a bound SqlDefault is searched for; the result stays null and the search
                // repeats on each read when nothing matches.
                if ((null == this.dbDefault) && (this.ScripterColumn.Default is SqlDefault))
                {
                    // Matched by reference against each database default's scripter object, not by
                    // name.
                    foreach (Default aDefault in this.Database.Defaults)
                        if (this.ScripterColumn.Default == aDefault.ScripterDefault)
                        {
                            this.dbDefault = aDefault;
                            break;
                        }
                }

                return this.dbDefault;
            }
        }

        /// <summary>
        /// Get default constraint
        /// </summary>
        /// <value>Default constraint</value>
        public DefaultConstraint DefaultConstraint
        {
            get
            {
                // Null when the column has no default constraint; the wrapper is created once
                // otherwise.
                if ((null == this.defaultConstraint) && (null != this.ScripterColumn.DefaultConstraint))
                    this.defaultConstraint = new DefaultConstraint(this.ScripterColumn.DefaultConstraint, this);

                return this.defaultConstraint;
            }
        }

        /// <summary>
        /// Gets collection of extended properties
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (null == this.extendedProperties)
                    this.extendedProperties = new ExtendedPropertyCollection(this.ScripterColumn, this, "COLUMN");

                return this.extendedProperties;
            }
        }

        /// <summary>
        /// Get column ID
        /// </summary>
        public int ID
        { get { return this.SmoColumn.ID; } }

        /// <summary>
        /// Is this an identity column
        /// </summary>
        /// <value>Is it</value>
        public bool Identity
        {
            get { return this.ScripterColumn.IsIdentity; }
        }

        /// <summary>
        /// Gets the identity value increment.
        /// </summary>
        public long IdentityIncrement
        {
            // The scripter identity increment is cast to long; a value outside the long range is
            // not handled here.
            get { return (long)this.ScripterColumn.IdentIncr; }
        }

        /// <summary>
        /// Gets the identity seed.
        /// </summary>

        public long IdentitySeed
        {
            // Same cast as the increment, applied to the seed.
            get { return (long)this.ScripterColumn.IdentSeed; }
        }

        /// <summary>
        /// Is it a primary key
        /// </summary>
        public bool InPrimaryKey
        { get { return this.ScripterColumn.InPrimaryKey; } }

        /// <summary>
        /// Gets column set status for columns in tables
        /// </summary>
        public bool IsColumnSet
        {
            get
            {
                // Column sets exist only from SQL Server 2008 on; older servers or a non-2008
                // scripter column report false.
                if (this.Database.Parent.IsSql2008OrGreater)
                    if (null != this.ScripterColumn as Sql2008Column)
                        return (this.ScripterColumn as Sql2008Column).IsColumnSet;

                return false;
            }
        }

        /// <summary>
        /// Is this column part of foreign key
        /// </summary>
        public bool IsForeignKey
        {
            get { return this.SmoColumn.IsForeignKey; }
        }

        /// <summary>
        /// Get information whether a column is fulltext indexable
        /// </summary>
        public bool IsFullTextIndexed
        {
            get { return this.SmoColumn.IsFullTextIndexed; }
        }

        /// <summary>
        /// Gets a value indicating whether the specified column is persisted.
        /// </summary>
        public bool IsPersisted
        {
            get { return this.ScripterColumn.IsPersisted; }
        }

        /// <summary>
        /// Gets a value that specifies whether the column is a sparse column
        /// </summary>
        public bool IsSparse
        {
            get
            {
                // Sparse columns follow the same version and type test as column sets.
                if (this.Database.Parent.IsSql2008OrGreater)
                    if (null != this.ScripterColumn as Sql2008Column)
                        return (this.ScripterColumn as Sql2008Column).IsSparse;

                return false;
            }
        }

        /// <summary>
        /// NOT FOR REPLICATION value
        /// </summary>
        public bool NotForReplication
        {
            get { return this.SmoColumn.NotForReplication; }
        }

        /// <summary>
        /// Does this column allows nulls
        /// </summary>
        public bool Nullable
        { get { return this.ScripterColumn.IsNullable; } }

        /// <summary>
        /// Gets column's parent
        /// </summary>
        public RuledObjectBase Parent { get; }

        /// <summary>
        /// Gets parent object
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get { return this.Parent; }
        }

        /// <summary>
        /// Gets a value indicating whether the column is defined as ROWGUIDCOL.
        /// </summary>
        /// <value>RowGuidCol status</value>
        public bool RowGuidCol
        {
            get { return this.ScripterColumn.IsRowGuidCol; }
        }

        /// <summary>
        /// Get column's rule
        /// </summary>
        /// <value>Rule</value>
        public Rule Rule
        {
            get
            {
                // A RuleId of zero or less means no bound rule, so no search is made and null is
                // returned.
                if ((null == rule) && (this.ScripterColumn.RuleId > 0))
                {
                    // Matched by scripter rule ID; if none matches, the search repeats on the next
                    // read.
                    foreach (Rule aRule in this.Database.Rules)
                        if (aRule.ScripterRule.Id == this.ScripterColumn.RuleId)
                        {
                            rule = aRule;
                            break;
                        }
                }

                return rule;
            }
        }

        /// <summary>
        /// Internal scripter column
        /// </summary>
        internal Sql2005Column ScripterColumn { get; }

        /// <summary>
        /// Internal SMO column
        /// </summary>
        internal Microsoft.SqlServer.Management.Smo.Column SmoColumn
        {
            get
            {
                if (null == this.smoColumn)
                {
                    // Looked up by column name in the parent's SMO columns; any other parent type
                    // leaves this null, and SMO-backed properties then throw.
                    if (this.Parent is Table)
                        this.smoColumn = (this.Parent as Table).SmoTable.Columns[this.ScripterColumn.Name];
                    else if (this.Parent is View)
                        this.smoColumn = (this.Parent as View).SmoView.Columns[this.ScripterColumn.Name];
                    else if (this.Parent is UserDefinedFunction)
                        this.smoColumn = (this.Parent as UserDefinedFunction).SmoUserDefinedFunction.Columns[this.ScripterColumn.Name];
                }

                return this.smoColumn;
            }
        }

        /// <summary>
        /// Gets object's type fast
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.Column; }
        }
    }
}
