/*
 * Wraps SQL Server metadata objects (server settings, assemblies, statistics, stored procedures
 * and their parameters, symmetric keys) behind one object model that draws on two sources. Bulk
 * data comes from SelsaRen.Common.Scripting objects handed in at construction. Extra details come
 * from SQL Server Management Objects (SMO) that each wrapper looks up lazily, by name, in its
 * parent's SMO collections and then caches. Collections are filled eagerly in their constructors,
 * one wrapper per scripter object, and stored in a KeyedCollection keyed on each item's Key.
 * Parents must already expose their Scripter and SmoDatabase or SmoServer objects before any child
 * collection is built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Text;

namespace SelsaRen.Enforce.SqlServer
{
    #region Settings

    /// <summary>
    /// Reads server-level settings from the parent Server's SMO server. Enum-typed values and the
    /// default file paths are translated and cached on first read. The remaining properties go to
    /// SMO on every read.
    /// </summary>
    public class Settings
    {
        /// <summary>
        /// A null value means "not resolved yet". Once a field is set it is never cleared, so later
        /// changes on the server are not seen by the same instance.
        /// </summary>
        private SqlMetaData.ServerAuditLevel? auditLevel = null;
        private string defaultFile = null;
        private string defaultLog = null;
        private SqlMetaData.ServerAuthenticationType? loginMode = null;
        private PerfMonMode? perfMonMode = null;

        /// <summary>
        /// The parent is fixed at construction and every property reaches SMO through it.
        /// </summary>
        internal Settings(Server aServer)
        {
            this.Parent = aServer;
        }

        public SqlMetaData.ServerAuditLevel AuditLevel
        {
            get
            {
                // The first read maps the SMO AuditLevel onto the SqlMetaData enum. Later reads
                // return the cached value without touching SMO.
                if (!this.auditLevel.HasValue)
                {
                    switch (this.Parent.SmoServer.Settings.AuditLevel)
                    {
                        case Microsoft.SqlServer.Management.Smo.AuditLevel.All:
                            this.auditLevel = SqlMetaData.ServerAuditLevel.All;
                            break;
                        case Microsoft.SqlServer.Management.Smo.AuditLevel.Failure:
                            this.auditLevel = SqlMetaData.ServerAuditLevel.Failure;
                            break;
                        case Microsoft.SqlServer.Management.Smo.AuditLevel.None:
                            this.auditLevel = SqlMetaData.ServerAuditLevel.None;
                            break;
                        // The default arm catches Success and any SMO value not listed above, so
                        // an unexpected level is reported as Success rather than raising an error.
                        default:
                            this.auditLevel = SqlMetaData.ServerAuditLevel.Success;
                            break;
                    }
                }
                return this.auditLevel.Value;
            }
        }

        public string BackupDirectory
        {
            // This value is not cached, so every read queries SMO again.
            get { return this.Parent.SmoServer.Settings.BackupDirectory; }
        }

        public string DefaultFile
        {
            get
            {
                // The test is for null, not for empty. If both SMO and the fallback give null, the
                // lookup runs again on the next read. An empty string, by contrast, is cached.
                if (this.defaultFile == null)
                {
                    this.defaultFile = this.Parent.SmoServer.Settings.DefaultFile;
                    // When the server has no default data-file location configured (null or
                    // empty), the master database's path is used instead. For example, an empty
                    // DefaultFile setting yields MasterDBPath.
                    if (string.IsNullOrEmpty(this.defaultFile))
                        this.defaultFile = this.Parent.SmoServer.Information.MasterDBPath;
                }
                return this.defaultFile;
            }
        }

        public string DefaultLog
        {
            get
            {
                if (this.defaultLog == null)
                {
                    this.defaultLog = this.Parent.SmoServer.Settings.DefaultLog;
                    // This is the same fallback as DefaultFile, but for the log: an unset default
                    // log location falls back to the master database's log path.
                    if (string.IsNullOrEmpty(this.defaultLog))
                        this.defaultLog = this.Parent.SmoServer.Information.MasterDBLogPath;
                }
                return this.defaultLog;
            }
        }

        public SqlMetaData.ServerAuthenticationType LoginMode
        {
            get
            {
                // The SMO login mode is translated once and cached, like AuditLevel.
                if (!this.loginMode.HasValue)
                {
                    switch (this.Parent.SmoServer.Settings.LoginMode)
                    {
                        case Microsoft.SqlServer.Management.Smo.ServerLoginMode.Integrated:
                            this.loginMode = SqlMetaData.ServerAuthenticationType.Integrated;
                            break;
                        case Microsoft.SqlServer.Management.Smo.ServerLoginMode.Mixed:
                            this.loginMode = SqlMetaData.ServerAuthenticationType.Mixed;
                            break;
                        case Microsoft.SqlServer.Management.Smo.ServerLoginMode.Normal:
                            this.loginMode = SqlMetaData.ServerAuthenticationType.Normal;
                            break;
                        // Any SMO login mode outside the three listed maps to Unknown instead of
                        // throwing.
                        default:
                            this.loginMode = SqlMetaData.ServerAuthenticationType.Unknown;
                            break;
                    }
                }
                return this.loginMode.Value;
            }
        }

        public string MailProfile
        {
            get { return this.Parent.SmoServer.Settings.MailProfile; }
        }

        public int NumberOfLogFiles
        {
            get { return this.Parent.SmoServer.Settings.NumberOfLogFiles; }
        }

        public Server Parent { get; }

        public PerfMonMode PerfMonMode
        {
            get
            {
                // Unlike the other translated settings, an unrecognised SMO value here throws.
                // Because nothing is cached before the throw, every later read retries and throws
                // again.
                if (!this.perfMonMode.HasValue)
                {
                    switch (this.Parent.SmoServer.Settings.PerfMonMode)
                    {
                        case Microsoft.SqlServer.Management.Smo.PerfMonMode.Continuous:
                            this.perfMonMode = PerfMonMode.Continuous;
                            break;
                        case Microsoft.SqlServer.Management.Smo.PerfMonMode.None:
                            this.perfMonMode = PerfMonMode.None;
                            break;
                        case Microsoft.SqlServer.Management.Smo.PerfMonMode.OnDemand:
                            this.perfMonMode = PerfMonMode.OnDemand;
                            break;
                        default:
                            // The message includes the raw SMO value so the unmapped mode can be
                            // identified.
                            throw new MetadataLoadException(string.Format("The value '{0}' can't be resolved for PerfMonMode.", this.Parent.SmoServer.Settings.PerfMonMode));
                    }
                }
                return this.perfMonMode.Value;
            }
        }

        public int TapeLoadWaitTime
        {
            get { return this.Parent.SmoServer.Settings.TapeLoadWaitTime; }
        }
    }

    #endregion

    #region SqlAssembly and SqlAssemblyCollection

    /// <summary>
    /// Metadata for one CLR assembly in a database. Creation date, id, owner, visibility, file
    /// names and the CREATE script come from the scripter object. Security level, culture, public
    /// key and version need the SMO assembly, so only those properties trigger an SMO lookup.
    /// </summary>
    public sealed class SqlAssembly : DatabaseSubObject, SqlMetaData.IScriptable
    {
        private readonly SelsaRen.Common.Scripting.Sql2005Assembly scripterAssembly;
        private ExtendedPropertyCollection extendedProperties;
        private Microsoft.SqlServer.Management.Smo.SqlAssembly smoSqlAssembly = null;

        internal SqlAssembly(SelsaRen.Common.Scripting.Sql2005Assembly asm, Database db) : base(db, asm)
        {
            this.scripterAssembly = asm;
        }

        public AssemblySecurityLevel AssemblySecurityLevel
        {
            // This is a plain numeric cast with no mapping, so the local AssemblySecurityLevel
            // values must line up with SMO's.
            get { return (AssemblySecurityLevel)this.SmoSqlAssembly.AssemblySecurityLevel; }
        }

        public DateTime CreateDate
        {
            get { return this.scripterAssembly.CreateDate; }
        }

        public string Culture
        {
            get { return this.SmoSqlAssembly.Culture; }
        }

        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // The collection is built on first access from the scripter assembly, with this
                // wrapper as its owner, and is reused afterwards.
                if (this.extendedProperties == null)
                    this.extendedProperties = new ExtendedPropertyCollection(this.scripterAssembly, this);
                return this.extendedProperties;
            }
        }

        public int ID
        {
            get { return this.scripterAssembly.Id; }
        }

        public bool IsSystemObject
        {
            get { return this.scripterAssembly.IsSystemObject; }
        }

        public bool IsVisible
        {
            get { return this.scripterAssembly.IsVisible; }
        }

        public string Owner
        {
            get { return this.scripterAssembly.OwningPrincipalName; }
        }

        public byte[] PublicKey
        {
            get { return this.SmoSqlAssembly.PublicKey; }
        }

        internal Microsoft.SqlServer.Management.Smo.SqlAssembly SmoSqlAssembly
        {
            get
            {
                // The SMO assembly is found by the scripter's name in the database's SMO
                // Assemblies collection. It is cached only once the lookup returns non-null; a
                // null result is looked up again next time.
                if (this.smoSqlAssembly == null)
                    this.smoSqlAssembly = this.Database.SmoDatabase.Assemblies[this.scripterAssembly.Name];
                return this.smoSqlAssembly;
            }
        }

        public string[] SqlAssemblyFiles
        {
            get
            {
                // A new array is built on every read, in the order the scripter enumerates its
                // files. Callers can modify it without affecting this object.
                List<string> res = new List<string>();
                foreach (SelsaRen.Common.Scripting.Sql2005AssemblyFile file in this.scripterAssembly.Files)
                {
                    res.Add(file.Name);
                }
                return res.ToArray();
            }
        }

        public override SqlMetaData.SqlObjectTypeScope SqlObjectType
        {
            get { return SqlMetaData.SqlObjectTypeScope.Assembly; }
        }

        public Version Version
        {
            get { return this.SmoSqlAssembly.Version; }
        }

        /// <summary>
        /// The scripter writes the CREATE DDL into the out parameter, and that text is returned
        /// unchanged.
        /// </summary>
        public string Script()
        {
            string res;
            this.scripterAssembly.ScriptCreate(out res);
            return res;
        }
    }

    /// <summary>
    /// The constructor fills the collection with one wrapper per assembly from the database's
    /// scripter. Two assemblies with the same Key would make the Add call throw.
    /// </summary>
    public sealed class SqlAssemblyCollection : SqlObjectsBase<SqlAssembly>
    {
        /// <summary>
        /// This is only a stored selection. The setter does not check that the value belongs to
        /// this collection, and null is accepted.
        /// </summary>
        private SqlAssembly activeSqlAssembly;

        internal SqlAssemblyCollection(Database aDatabase)
        {
            this.Parent = aDatabase;
            foreach (SelsaRen.Common.Scripting.Sql2005Assembly asm in aDatabase.Scripter.Assemblies)
            {
                Add(new SqlAssembly(asm, aDatabase));
            }
        }

        public SqlAssembly ActiveSqlAssembly
        {
            get { return this.activeSqlAssembly; }
            set { this.activeSqlAssembly = value; }
        }

        public Database Parent { get; }
    }

    #endregion

    #region SqlObjectsBase

	/// <summary>
	/// Keys items by their Key property, which is Name unless overridden. String lookups use
	/// default string equality, so they are case-sensitive: "Sales" and "sales" are different keys.
	/// Integer indexing follows insertion order.
	/// </summary>
	internal class SqlObjectsContainer<T> : System.Collections.ObjectModel.KeyedCollection<string, T> where T : SqlServerSubObject
	{	
		protected override string GetKeyForItem(T item)
		{
			return item.Key;
		}
	}

	/// <summary>
	/// A read-only public view over a keyed container. Items can only be added through the internal
	/// Add, and Clear is protected, so contents are normally fixed once a derived constructor
	/// finishes.
	/// </summary>
	public abstract class SqlObjectsBase<T> : ICollection, IEnumerable<T> where T : SqlServerSubObject
    {
        private SqlObjectsContainer<T> dbObjectsContainer;

        protected internal SqlObjectsBase() { }

        private SqlObjectsContainer<T> dbObjects
        {
            get
            {
                // The container is created on first touch by any member, so a freshly built, empty
                // collection reports Count 0 instead of failing.
                if (this.dbObjectsContainer == null) this.dbObjectsContainer = new SqlObjectsContainer<T>();                
                return this.dbObjectsContainer;
            }
        }

        public T this[int index]
        {
            get { return this.dbObjects[index]; }
        }
        /// <summary>
        /// A missing name throws KeyNotFoundException from the KeyedCollection. Check with
        /// Contains(string) first when the name may be absent.
        /// </summary>
        public T this[string name]
        {
            get { return this.dbObjects[name]; }
        }

		void ICollection.CopyTo(Array array, int index)
		{
			((ICollection)this.dbObjects).CopyTo(array, index);
		}
		public int Count
        {
            get { return this.dbObjects.Count; }
        }
		/// <summary>
		/// The collection provides no locking. SyncRoot is passed through from the inner container
		/// for callers that lock themselves.
		/// </summary>
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot
		{
			get { return ((ICollection)this.dbObjects).SyncRoot; }
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.dbObjects.GetEnumerator();
		}
		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			return this.dbObjects.GetEnumerator();
		}

		public bool Contains(string key)
		{
			return this.dbObjects.Contains(key);
		}

        public bool Contains(T item)
        {
            return this.dbObjects.Contains(item);
        }

        /// <summary>
        /// The caller's array is resized to exactly Count (created if null) and then filled by
        /// index. For example, a 10-slot array with 3 items becomes a 3-slot array holding items 0
        /// to 2.
        /// </summary>
        public void CopyTo(ref T[] array)
        {
            Array.Resize(ref array, this.Count);
            for (int i = 0; i < this.Count; i++)
            {
                array.SetValue(this[i], i);
            }
        }

        /// <summary>
        /// Produces text such as "Collection: 3 item(s)."
        /// </summary>
        public override string ToString()
        {
            return string.Format("Collection: {0} item(s).", this.Count);
        }

        protected void Clear()
        {
            this.dbObjects.Clear();
        }
        /// <summary>
        /// An item whose Key is already present makes KeyedCollection throw ArgumentException, so
        /// keys must be unique within one collection.
        /// </summary>
        internal void Add(T item)
		{
			this.dbObjects.Add(item);
		}
	}

    #endregion

    #region SqlServerSubObject

    /// <summary>
    /// Base for every wrapped object. Name and QualifiedName are set once by the constructor and
    /// never change. Depending on the source object, the qualified name is either copied as
    /// supplied or rebuilt from Name through MakeIdentifier.
    /// </summary>
    public abstract class SqlServerSubObject : SqlMetaData.RuledObjectBase
    {
        /// <summary>
        /// The qualified name is derived from the bare name via MakeIdentifier with the extra flag
        /// set, not taken from any source object.
        /// </summary>
        public SqlServerSubObject(Server server, string n) : base(server)
        {
            this.Name = n;
            StringBuilder sb = new StringBuilder();
            MakeIdentifier(sb, this.Name, true);
            this.QualifiedName = sb.ToString();
        }

        internal SqlServerSubObject(Server server, string n, string qn) : base(server)
        {
            this.Name = n;
            this.QualifiedName = qn;
        }

        /// <summary>
        /// Both names are copied as the scripter object supplies them, without reformatting.
        /// </summary>
        internal SqlServerSubObject(Server server, SelsaRen.Common.Scripting.ISqlObject obj) : base(server)
        {
            this.Name = obj.Name;
            this.QualifiedName = obj.QualifiedName;
        }

        /// <summary>
        /// Takes the Database's own names, and the server from db.Server.
        /// </summary>
        internal SqlServerSubObject(Database db) : base(db.Server)
        {
            this.Name = db.Name;
            this.QualifiedName = db.QualifiedName;
        }

        /// <summary>
        /// Only the name is taken from the sub-object. The qualified name is rebuilt exactly as in
        /// the public constructor.
        /// </summary>
        internal SqlServerSubObject(Server server, SelsaRen.Common.Scripting.SqlSubObject obj) : base(server)
        {
            this.Name= obj.Name;
            StringBuilder sb = new StringBuilder();
            MakeIdentifier(sb, this.Name, true);
            this.QualifiedName = sb.ToString();
        }

        /// <summary>
        /// For SMO objects, the qualified name is whatever the SMO object's ToString() returns.
        /// </summary>
        internal SqlServerSubObject(Server server, Microsoft.SqlServer.Management.Smo.NamedSmoObject obj) : base(server)
        {
            this.Name = obj.Name;
            this.QualifiedName = obj.ToString();
        }

	    /// <summary>
	    /// This is the key used by SqlObjectsContainer. Overriding it changes how string indexing
	    /// and Contains(string) find items in every collection of that type.
	    /// </summary>
	    internal virtual string Key
		{
			get { return this.Name; }
		}

        public string Name { get; }
        public string QualifiedName { get; }

        public override string ToString()
        {
            return this.QualifiedName;
        }

        /// <summary>
        /// The display name is built with the two-argument MakeIdentifier, unlike QualifiedName,
        /// which passes the extra flag.
        /// </summary>
        internal override void GetDisplayName(StringBuilder sb)
        {
            MakeIdentifier(sb, this.Name);
        }
    }

    #endregion

    #region Statistic, StatisticCollection

    /// <summary>
    /// Statistics object owned by either a Table or a View. Scripter data supplies file group, id,
    /// NoRecompute and the script. SMO supplies the remaining flags and dates, and the parent's
    /// type decides which SMO collection is searched.
    /// </summary>
    public sealed class Statistic : DatabaseSubObject, SqlMetaData.IScriptable
    {
        private StatisticColumnCollection columns;
        private Microsoft.SqlServer.Management.Smo.Statistic smoStatistic;

        internal Statistic(SelsaRen.Common.Scripting.SqlStatistics obj, DatabaseSubObject p) : base(p.Database, obj)
        {
            this.ScripterStatistic = obj;
            this.Parent = p;
        }

	    public string FileGroup=>this.ScripterStatistic.FileGroupName;

	    public string FilterDefinition
		{
			get
			{
				// The SMO object is consulted only when the parent is a TableViewBase on a
				// 2008-or-later server, reached through Parent.Parent. In every other case an
				// empty string is returned without any SMO lookup.
				if (!(this.Parent is TableViewBase) || !(this.Parent as TableViewBase).Parent.Parent.IsSql2008OrGreater)
					return string.Empty;

				return this.SmoStatistic.FilterDefinition;
			}
		}

	    public bool HasFilter
		{
			get
			{
				// Same gate as FilterDefinition, with false as the fallback value.
				if (!(this.Parent is TableViewBase) || !(this.Parent as TableViewBase).Parent.Parent.IsSql2008OrGreater)
					return false;

				return this.SmoStatistic.HasFilter;
			}
		}

	    public int ID => this.ScripterStatistic.Id;

	    public bool IsAutoCreated
		{
			get { return this.SmoStatistic.IsAutoCreated; }
		}

	    public bool IsFromIndexCreation
		{
			get { return this.SmoStatistic.IsFromIndexCreation; }
		}

	    public DateTime LastUpdated
		{
			get { return this.SmoStatistic.LastUpdated; }
		}

	    public bool NoAutomaticRecomputation            
		{
			get { return this.ScripterStatistic.NoRecompute; }
		}

	    public SqlMetaData.RuledObjectBase Parent { get; }
        protected override SqlMetaData.RuledObjectBase ParentSqlObject => this.Parent;

        internal SelsaRen.Common.Scripting.SqlStatistics ScripterStatistic { get; }

        internal Microsoft.SqlServer.Management.Smo.Statistic SmoStatistic
        {
            get
            {
                // The lookup is by this statistic's Name in the parent Table's or View's SMO
                // Statistics. For any other parent type the field stays null, and the check
                // repeats on each access.
                if (this.smoStatistic == null)
                {
                    if (this.Parent is Table)
                    {
                        this.smoStatistic = ((Table)this.Parent).SmoTable.Statistics[this.Name];
                    }
                    else if (this.Parent is View)
                    {
                        this.smoStatistic = ((View)this.Parent).SmoView.Statistics[this.Name];
                    }
                }
                return this.smoStatistic;
            }
        }

        public override SqlMetaData.SqlObjectTypeScope SqlObjectType
        {
            get { return SqlMetaData.SqlObjectTypeScope.Statistic; }
        }

        public StatisticColumnCollection StatisticColumns
        {
            get
            {
                if (this.columns == null)
                    this.columns = new StatisticColumnCollection(this);
                return this.columns;
            }
        }

        public string Script()
        {
           string res;
           this.ScripterStatistic.ScriptCreate(out res);
           return res;
        }

    }


    /// <summary>
    /// Filled eagerly from either the table's or the view's scripter statistics. The matching
    /// parent is passed to each Statistic so its SMO lookup goes to the right object.
    /// </summary>
    public sealed class StatisticCollection : SqlObjectsBase<Statistic>
    {
        internal StatisticCollection(Table t)
        {
            this.Parent = t;
            foreach (SelsaRen.Common.Scripting.SqlStatistics asqlStatistic in t.ScripterTable.Statistics)
            {
                Add(new Statistic(asqlStatistic, t));
            }
        }

        internal StatisticCollection(View v)
        {
            this.Parent = v;
            foreach (SelsaRen.Common.Scripting.SqlStatistics asqlStatistic in v.ScripterView.Statistics)
            {
                Add(new Statistic(asqlStatistic, v));
            }
        }

        public SqlMetaData.RuledObjectBase Parent { get; }
    }

	#endregion

    #region StatisticColumn and StatisticColumnCollection

    /// <summary>
    /// One column of a statistic. It takes its name from the scripter reference column and belongs
    /// to the same database as its owning statistic.
    /// </summary>
    public sealed class StatisticColumn : DatabaseSubObject
    {
        private readonly SelsaRen.Common.Scripting.SqlReferenceColumn scriptingColumn;

        internal StatisticColumn(SelsaRen.Common.Scripting.SqlReferenceColumn obj, Statistic s) : base(s.Database, obj.Name)
        {
            this.scriptingColumn = obj;
            this.Parent = s;
        }

	    /// <summary>
	    /// The ID is the reference column's KeyNo, not a column id of the table.
	    /// </summary>
	    public int ID => this.scriptingColumn.KeyNo;

	    public Statistic Parent { get; }
        protected override SqlMetaData.RuledObjectBase ParentSqlObject => this.Parent;

	    public override SqlMetaData.SqlObjectTypeScope SqlObjectType 
        { 
            get { return SqlMetaData.SqlObjectTypeScope.StatisticColumn; } 
        }
    }

    /// <summary>
    /// Built from the owning statistic's scripter columns when Statistic.StatisticColumns is first
    /// read.
    /// </summary>
    public sealed class StatisticColumnCollection : SqlObjectsBase<StatisticColumn>
    {
        internal StatisticColumnCollection(Statistic s)
        {
            this.Parent = s;
            foreach (SelsaRen.Common.Scripting.SqlReferenceColumn dc in s.ScripterStatistic.Columns)
            {
                Add(new StatisticColumn(dc, this.Parent));
            }
        }

        public Statistic Parent { get; }
    }
    #endregion

    #region StopWord

    /// <summary>
    /// An immutable pair of a stop word and its language.
    /// </summary>
    public sealed class StopWord
    {
	    public string Language { get; } = string.Empty;

		public string StopWordValue { get; } = string.Empty;

	    /// <summary>
	    /// The constructor overwrites the empty-string initialisers, so passing null leaves the
	    /// property null.
	    /// </summary>
	    internal StopWord(string swVal, string lang)
		{
			this.StopWordValue = swVal;
			this.Language = lang;
		}
	}

	#endregion

    #region StoredProcedure

    /// <summary>
    /// Stored procedure wrapper. Whether the scripter object is a CLR procedure decides
    /// ImplementationType and whether the assembly, class and method properties are filled. Many
    /// properties fall back to fixed values on servers older than 2005 instead of querying SMO.
    /// </summary>
    public sealed class StoredProcedure : SchemaSqlObject, SqlMetaData.IScriptable
    {
        private readonly SelsaRen.Common.Scripting.Sql2005CLRProcedure clrProcedure;
        private ExtendedPropertyCollection extendedProperties = null;
        private StoredProcedureParameterCollection parameters;
        private Microsoft.SqlServer.Management.Smo.StoredProcedure smoSP = null;

        internal StoredProcedure(SelsaRen.Common.Scripting.Sql2005Procedure sp, Database db) : base(db, sp)
        {
            this.ScripterProcedure = sp;
            // The result is null for a Transact-SQL procedure. That null makes AssemblyName,
            // ClassName and MethodName return empty strings and ImplementationType return
            // TransactSql.
            this.clrProcedure = this.ScripterProcedure as SelsaRen.Common.Scripting.Sql2005CLRProcedure;
        }

        public bool AnsiNullsStatus=>this.ScripterProcedure.IsAnsiNullsOn;

	    public string AssemblyName
        {
            get { return this.clrProcedure == null ? string.Empty : this.clrProcedure.AssemblyName; }
        }

        public string ClassName
        {
            get { return this.clrProcedure == null ? string.Empty : this.clrProcedure.AssemblyClass; }
        }

        public DateTime CreateDate
        {
            get { return this.ScripterProcedure.CreateDate; }
        }

        public DateTime DateLastModified
        {
            get
            {
                // On servers older than 2005 this returns DateTime.MinValue without touching SMO.
                // The version is read through Database.Parent here, but through Parent.Parent in
                // the properties below.
                if (!this.Database.Parent.IsSql2005OrGreater)
                    return DateTime.MinValue;
                return this.SmoStoredProcedure.DateLastModified;
            }
        }

        public ExecutionContext ExecutionContext
        {
            get
            {
                if (!this.Parent.Parent.IsSql2005OrGreater)
                    return ExecutionContext.Caller;
                return (ExecutionContext)this.SmoStoredProcedure.ExecutionContext;
            }
        }

		public string ExecutionContextPrincipal
		{
			get
			{
				if (!this.Parent.Parent.IsSql2005OrGreater)
					return string.Empty;
				return this.SmoStoredProcedure.ExecutionContextPrincipal;
			}
		}

		public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (this.extendedProperties == null)
                    this.extendedProperties = new ExtendedPropertyCollection(this.ScripterProcedure, this);
                return this.extendedProperties;
            }
        }

        /// <summary>
        /// Properties without a version gate, such as ForReplication, Startup and the Text members,
        /// always resolve the SMO procedure.
        /// </summary>
        public bool ForReplication=>this.SmoStoredProcedure.ForReplication;

	    public int ID => this.ScripterProcedure.Id;

	    public SqlMetaData.ImplementationType ImplementationType
        {
            get { return this.clrProcedure == null ? SqlMetaData.ImplementationType.TransactSql : SqlMetaData.ImplementationType.SqlClr; }
        }

        public bool IsEncrypted=>this.ScripterProcedure.IsEncripted;

	    public bool IsSchemaOwned
        {
            get
            {
                if (!this.Parent.Parent.IsSql2005OrGreater)
                    return false;
                return this.SmoStoredProcedure.IsSchemaOwned;
            }
        }

        public bool IsSystemObject=>this.ScripterProcedure.IsSystemObject;

	    public string MethodName
        {
            get { return this.clrProcedure == null ? string.Empty : this.clrProcedure.AssemblyMethod; }
        }

        public StoredProcedureParameterCollection Parameters
        {
            get
            {
                if (this.parameters == null)
                    this.parameters = new StoredProcedureParameterCollection(this);
                return this.parameters;
            }
        }
        protected override SqlMetaData.RuledObjectBase ParentSqlObject => this.Parent;

        public bool QuotedIdentifierStatus=>this.ScripterProcedure.IsQuotedIdentifierOn;

	    public bool Recompile=>this.ScripterProcedure.IsRecompiled;

	    internal SelsaRen.Common.Scripting.Sql2005Procedure ScripterProcedure { get; }

        /// <summary>
        /// The SMO procedure is found by both name and schema, so procedures with the same name in
        /// different schemas stay distinct. It is cached once the lookup returns non-null.
        /// </summary>
        internal Microsoft.SqlServer.Management.Smo.StoredProcedure SmoStoredProcedure
        {
            get
            {
                if (this.smoSP == null)
                    this.smoSP = this.Parent.SmoDatabase.StoredProcedures[this.Name, this.Schema];
                return this.smoSP;
            }
        }

        public override SqlMetaData.SqlObjectTypeScope SqlObjectType
        {
            get { return SqlMetaData.SqlObjectTypeScope.StoredProcedure; }
        }

        public bool Startup=>this.SmoStoredProcedure.Startup;

	    public string TextBody=>this.SmoStoredProcedure.TextBody;

	    public string TextHeader=>this.SmoStoredProcedure.TextHeader;

	    public bool TextMode=>this.SmoStoredProcedure.TextMode;

	    public string Script()
        {
            return GetDdlScript(this.ScripterProcedure);
        }
        /// <summary>
        /// All four overloads wrap SMO's permission list through CreateFromSmo. The overloads
        /// without a permission set pass null; the others pass the set along with the same SMO
        /// list, which is filtered by grantee only when a name is given.
        /// </summary>
        public ObjectPermissionInfo[] EnumObjectPermissions()
        {
            return ObjectPermissionInfo.CreateFromSmo(this.SmoStoredProcedure.EnumObjectPermissions(), null);
        }

        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName)
        {
            return ObjectPermissionInfo.CreateFromSmo(this.SmoStoredProcedure.EnumObjectPermissions(granteeName), null);
        }

        public ObjectPermissionInfo[] EnumObjectPermissions(ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(this.SmoStoredProcedure.EnumObjectPermissions(), permissions);
        }

        public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName, ObjectPermissionSet permissions)
        {
            return ObjectPermissionInfo.CreateFromSmo(this.SmoStoredProcedure.EnumObjectPermissions(granteeName), permissions);
        }
    }

    /// <summary>
    /// Filled eagerly from the database's scripter procedures.
    /// </summary>
    public sealed class StoredProcedureCollection : SqlObjectsBase<StoredProcedure>
    {
        internal StoredProcedureCollection(Database aDatabase)
        {
            this.Parent = aDatabase;
            // A system database produces an empty collection. Otherwise system procedures are
            // skipped one by one, so only user procedures become wrappers.
            if (aDatabase.SmoDatabase.IsSystemObject) return;
            foreach (SelsaRen.Common.Scripting.Sql2005Procedure proc in aDatabase.Scripter.Procedures)
            {
                if (!proc.IsSystemObject)
                {
                    StoredProcedure sProcedure = new StoredProcedure(proc, aDatabase);
                    Add(sProcedure);
                }
            }
        }

        public StoredProcedure ActiveStoredProcedure { get; set; }

        public Database Parent { get; }
    }

    #endregion

    #region StoredProcedureParameterCollection

    /// <summary>
    /// Adds one Parameter per scripter parameter, in scripter order. Each one is given both the
    /// owning procedure and that procedure's database.
    /// </summary>
    public sealed class StoredProcedureParameterCollection : SqlObjectsBase<Parameter>
    {
        internal StoredProcedureParameterCollection(StoredProcedure ownerProc)
        {
            this.Parent = ownerProc;
            foreach (SelsaRen.Common.Scripting.Sql2005Parameter param in this.Parent.ScripterProcedure.Parameters)
            {
                Add(new Parameter(param, ownerProc, ownerProc.Parent));
            }
        }

        public Parameter ActiveParameter { get; set; }

        public StoredProcedure Parent { get; }
    }

    #endregion

    #region SymmetricKey and SymmetricKeyCollection

    /// <summary>
    /// Symmetric key wrapper. Id, modify date, algorithm, GUID, length and owner come from the
    /// scripter key. Create date, open state and provider name require the SMO key.
    /// </summary>
    public sealed class SymmetricKey : DatabaseSubObject
    {
        private readonly SelsaRen.Common.Scripting.Sql2005SymmetricKey scripterKey;
        private Microsoft.SqlServer.Management.Smo.SymmetricKey smoKey = null;

        internal SymmetricKey(SelsaRen.Common.Scripting.Sql2005SymmetricKey key, Database db) : base(db, key)
        {
            this.scripterKey = key;
        }

        public DateTime CreateDate
        {
            get { return this.SmoKey.CreateDate; }
        }

        public DateTime DateLastModified
        {
            get { return this.scripterKey.ModifyDate; }
        }

        public SymmetricKeyEncryptionAlgorithm EncryptionAlgorithm
        {
            get
            {
                // Translates the scripter's algorithm code with case-sensitive string matches. The
                // result is not cached, so the switch runs on every read.
                switch (this.scripterKey.KeyAlgorithm)
                {
                    case "R2":
                        return SymmetricKeyEncryptionAlgorithm.RC2; 
                    case "R4":
                        return SymmetricKeyEncryptionAlgorithm.RC4;
                    case "D":
                    // A padded code with a trailing space is accepted as well as the bare one, and
                    // both give Des.
                    case "D ":
                        return SymmetricKeyEncryptionAlgorithm.Des;
                    case "D3":
                        return SymmetricKeyEncryptionAlgorithm.TripleDes;
                    case "DX":
                        return SymmetricKeyEncryptionAlgorithm.DesX;
                    case "A1":
                        return SymmetricKeyEncryptionAlgorithm.Aes128;
                    case "A2":
                        return SymmetricKeyEncryptionAlgorithm.Aes192;
                    case "A3":
                        return SymmetricKeyEncryptionAlgorithm.Aes256;
                }
                // Any code not matched above throws on every read. The message includes the raw
                // code.
                throw new MetadataLoadException(string.Format("Unknown Key Encryption Algorithm for Symmetric Key: {0}", this.scripterKey.KeyAlgorithm));
            }
        }

	    public int ID => this.scripterKey.Id;

	    public bool IsOpen
        {
            get { return this.SmoKey.IsOpen; }
        }

        public Guid KeyGuid=>this.scripterKey.KeyGuid;

	    public int KeyLength=> this.scripterKey.KeyLength;

	    public string Owner=>this.scripterKey.Owner;

	    public string ProviderName=>this.SmoKey.ProviderName;

	    /// <summary>
	    /// The SMO key is found by the scripter key's name in the database's SMO SymmetricKeys. It
	    /// is cached once non-null, and is used only by CreateDate, IsOpen and ProviderName.
	    /// </summary>
	    private Microsoft.SqlServer.Management.Smo.SymmetricKey SmoKey
        {
            get
            {
                if (this.smoKey == null)
                    this.smoKey = this.Database.SmoDatabase.SymmetricKeys[this.scripterKey.Name];
                return this.smoKey;
            }
        }

        public override SqlMetaData.SqlObjectTypeScope SqlObjectType
        {
            get { return SqlMetaData.SqlObjectTypeScope.SymmetricKey; }
        }
    }

    /// <summary>
    /// Filled eagerly with one wrapper per scripter symmetric key. ActiveKey is a free-standing
    /// selection that is not checked against the contents.
    /// </summary>
    public sealed class SymmetricKeyCollection : SqlObjectsBase<SymmetricKey>
    {
        internal SymmetricKeyCollection(Database aDatabase)
        {
            this.Parent = aDatabase;
            foreach (SelsaRen.Common.Scripting.Sql2005SymmetricKey key in aDatabase.Scripter.SymmetricKeys)
            {
                Add(new SymmetricKey(key, aDatabase));
            }
        }

        public SymmetricKey ActiveKey { get; set; }

        public Database Parent { get; }
    }

    #endregion
}
