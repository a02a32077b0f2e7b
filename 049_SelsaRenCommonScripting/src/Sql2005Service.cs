/*
 * Models SQL Server 2005-era database objects (a Service Broker service, a symmetric key, a
 * synonym and a table) and writes their T-SQL CREATE, DROP and ALTER AUTHORIZATION scripts to a
 * StreamWriter, using the shared Formater for quoting, delimiters, summaries and option checks.
 * Each class pairs a resolved object reference (queue, schema, owning principal, partition scheme)
 * with a serialized id and name fallback, so names can still be produced after XML deserialization
 * when the referenced object was never matched. Scripting methods mostly follow the same order:
 * compatibility gate, summary, existence guard, statement, delimiter, flush, then the base class.
 * The table also keeps its XML indexes in two collections plus the indexed set, and the add and
 * remove paths update all three together.
 */
using System;
using System.IO;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Service - new to SQL Server 2005
    /// </summary>
    public class Sql2005Service : Sql2005ServerScopedObject
    {
        /// <summary>
        /// Contract entries keyed by ColumnId; their ColList is what CREATE SERVICE emits in
        /// parentheses.
        /// </summary>
        private ColumnsCollection contracts = new ColumnsCollection();
        /// <summary>
        /// Stored id of the queue; the Queue setter copies the resolved queue's Id here, and
        /// QueueId serializes it.
        /// </summary>
        private int queueId;
        /// <summary>
        /// Resolved queue object; while it is non-null its SchemaName and Name take precedence over
        /// the stored strings.
        /// </summary>
        private Sql2005Queue queue;
        // Taken directly from the DMO object as a string.  If the queue is changed
        // the schema name and name have to reset themselves
        // Added in case the queue name and schema could not be readily determined
        // (i.e. not serialized or not set explicitly) when the routes are created.
        
        [XmlSerializableAttribute()]
        private string queueSchemaName;
        /// <summary>
        /// Fallback queue name, written only while Queue is null and read back the same way.
        /// </summary>
        [XmlSerializableAttribute()]
        private string queueName;

        /// <summary>
        /// Sets the object class, wires the contract handler and then calls InitOrder.
        /// </summary>
        internal Sql2005Service()
        {
            objectClass = SqlObjClass.Service;

            // Routes each contract read from XML through AddToContracts, so every deserialized
            // entry gets the Formater and lands under its ColumnId.
            Contracts.OnAddToCollection2 += new OnAddToCollectionDelegate2(AddToContracts);
            InitOrder();
        }

        [XmlSerializableAttribute()]
        public int QueueId
        {
            get { return queueId; }

            set { queueId = value; }
        }

        public Sql2005Queue Queue
        {
            get { return queue; }

            set
            {
                queue = value;

                // Assigning null keeps the previous queueId rather than clearing it.
                if (queue != null) queueId = queue.Id;
            }
        }

        public string QueueSchemaName
        {
            // With no resolved queue the stored schema name is returned, with null mapped to an
            // empty string so callers never see null.
            get { return Queue == null ? queueSchemaName ?? string.Empty : Queue.SchemaName; }

            // Ignored once a queue is resolved, so a string can't diverge from the queue object's
            // own schema.
            set { if (Queue == null) queueSchemaName = value; }
        }

        public string QueueName
        {
            get { return Queue == null ? queueName ?? string.Empty : Queue.Name; }

            set { if (Queue == null) queueName = value; }
        }

        private string QueueQualifiedName
        {
            get
            {
                // Example: schema empty and name "Q" gives the one-part form; schema "dbo" and
                // name "Q" gives the two-part form built from both.
                if (string.IsNullOrEmpty(QueueSchemaName))
                    return Formater.BuildQualifiedName(QueueName);

                return Formater.BuildQualifiedName(QueueSchemaName, QueueName);
            }
        }

        [XmlSerializableMember()]
        public ColumnsCollection Contracts
        {
            get
            {
                return contracts;
            }
        }

        /// <summary>
        /// Reuses the incoming object when it is already a contract-in-service, otherwise creates
        /// one; the Formater is set before FromXml so reading can use it, and the entry is keyed
        /// only after reading, because ColumnId comes from the XML.
        /// </summary>
        public virtual object AddToContracts(object objectToAdd, System.Xml.XmlReader xmlReader)
        {
            Sql2005ContractInService contractInService = objectToAdd as Sql2005ContractInService;

            if (contractInService == null)
                contractInService = new Sql2005ContractInService();

            contractInService.Formater = Formater;
            contractInService.FromXml(xmlReader);

            Contracts.Add(contractInService.ColumnId, contractInService);

            return contractInService;
        }

        /// <summary>
        /// When no contract object is given, ColumnId is set to the current count, so with two
        /// entries already present the new one gets ColumnId 2; with a contract, ColumnId is left
        /// as the new entry produces it.
        /// </summary>
        public void AddContract(Sql2005Contract contract, string contractName)
        {
            var contractInService = new Sql2005ContractInService
            {
                Contract = contract,
                Formater = Formater,
                ContractName = contractName,
            };

            if (contract == null)
                contractInService.ColumnId = contracts.Count;

            contracts.Add(contractInService.ColumnId, contractInService);
        }

        public override string ObjectClassName => "Service";

        public override SqlObjClass ObjectClass => SqlObjClass.Service;

        public override bool ScriptCreate(StreamWriter script)
        {
            // Below the SQL Server 2005 compatibility level nothing is written and true is
            // returned, so the object counts as scripted successfully.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            
            ScriptCheckBeforeCreate(script);

            // The statement is built as CREATE SERVICE name, then optional AUTHORIZATION, then ON
            // QUEUE, then the optional contract list, each clause on its own indented line.
            script.Write("CREATE SERVICE {0}", QualifiedName);

            // The AUTHORIZATION clause is written only when an owning principal name exists.
            if (!string.IsNullOrEmpty(OwningPrincipalName))
                script.Write("{0}{1}AUTHORIZATION {2}", Formater.Cr, Formater.Tab, QualifiedOwningName);

            script.Write("{0}{1}ON QUEUE {2}", Formater.Cr, Formater.Tab, QueueQualifiedName);

            // The parenthesised contract list is left out entirely when there are no contracts.
            if (Contracts.Count > 0)
                script.Write("{0}{1}({2})", Formater.Cr, Formater.Tab, Contracts.ColList);

            script.Write(Formater.Delimiter);
            script.Flush();

            // The base class runs only after the service statement and delimiter are flushed, and
            // its result becomes this method's result.
            return base.ScriptCreate(script);
        }

        /// <summary>
        /// Filters sys.services on name alone, with no schema condition.
        /// </summary>
        public override string ExistsStatement =>
            string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.services WHERE [name] = N{0})", Formater.SqlQuoted(Name));

        public override bool ScriptDrop(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
                return true;

            // Unlike creation, the base class runs first here; if it reports failure nothing for
            // the service is written.
            if (!base.ScriptDrop(script)) return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);

            script.Write("DROP SERVICE {0}", QualifiedName);
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }
    }

    /// <summary>
    /// Symmetric key whose creation can't be scripted; only its descriptive metadata and a DROP
    /// statement are produced.
    /// </summary>
    public class Sql2005SymmetricKey : Sql2005ServerScopedObject
    {
        private string keyAlgorithm = string.Empty;
        private int keyLength;
        private string algorithmDesc = string.Empty;
        private DateTime modifyDate;
        private Guid keyGuid;

        internal Sql2005SymmetricKey()
        {
            objectClass = SqlObjClass.SymmetricKey;

            InitOrder();
        }

        public int KeyLength
        {
            get { return keyLength; }

            set { keyLength = value; }
        }

        public string KeyAlgorithm
        {
            get { return keyAlgorithm; }

            set { keyAlgorithm = value; }
        }

        public string AlgorithmDesc
        {
            get { return algorithmDesc; }

            set { algorithmDesc = value; }
        }

        public DateTime ModifyDate
        {
            get { return modifyDate; }

            set { modifyDate = value; }
        }

        public Guid KeyGuid
        {
            get { return keyGuid; }
            set { keyGuid = value; }
        }

        public override string ObjectClassName => "Symmetric Key";

        public override SqlObjClass ObjectClass => SqlObjClass.SymmetricKey;

        /// <summary>
        /// Writes only comment lines describing the key and returns true, so callers treat it as
        /// done; lines end in a literal CR LF rather than Formater.Cr, and there is no
        /// compatibility gate.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            script.Write("--Can't script this {0}\r\n", ObjectClassName);
            script.Write("-- {0} {1}\r\n", ObjectClassName, QualifiedName);
            script.Write("-- Authorization {0}\r\n", OwningPrincipalName);
            script.Write("-- Key algorithm: {0}\r\n", KeyAlgorithm);
            script.Write("-- Key length: {0}\r\n", KeyLength);
            script.Write("-- Key GUID: {0}\r\n", Formater.GetFormatedValue(KeyGuid));
            script.Write("-- Creation date: {0}\r\n", CreateDate);
            script.Write("-- Modification date: {0}\r\n", ModifyDate);
            script.Flush();
            return true;
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            // No compatibility gate and no existence guard here: once the base class succeeds the
            // DROP is always written.
            if (!base.ScriptDrop(script)) return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            script.Write("DROP SYMMETRIC KEY {0}", QualifiedName);
            // Hook between the DROP SYMMETRIC KEY text and the delimiter; empty here, so
            // subclasses can append a clause to the same statement.
            ScriptRemoveProviderKey(script);
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }

        /// <summary>
        /// Does nothing in this class.
        /// </summary>
        internal virtual void ScriptRemoveProviderKey(StreamWriter script)
        {
        }
    }

    /// <summary>
    /// Schema-scoped synonym that points at another object by name.
    /// </summary>
    public class Sql2005Synonym : Sql2005SchemaScopedObject
    {
        private string baseObjectName = string.Empty;

        internal Sql2005Synonym()
        {
            objectClass = SqlObjClass.Synonym;
            InitOrder();
        }

        [XmlSerializableAttribute()]
        public string BaseObjectName
        {
            get { return baseObjectName; }

            set { baseObjectName = value; }
        }

        public override string Owner
        {
            // The getter is computed by the helper rather than reading back what the setter stored
            // in the base class.
            get { return Types.SchemaScoppedObjectHelper.GetOwner(this); }

            set { base.Owner = value; }
        }
        public override string ObjectClassName => "Synonym";

        public override SqlObjClass ObjectClass => SqlObjClass.Synonym;

        public override bool ScriptCreate(StreamWriter script)
        {
            // The gate skips only when targeting SQL Server below 2005; other targets always
            // proceed.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                return true;

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            
            ScriptCheckBeforeCreate(script);
            
            // BaseObjectName is written as stored, with no quoting applied by this code.
            script.Write("CREATE SYNONYM {0} FOR {1}", QualifiedName, BaseObjectName);
            script.Write(Formater.Delimiter);
            script.Flush();

            // Ownership is set after the CREATE and its delimiter, because the synonym must exist
            // first.
            AlterAuthorization(script);

            return base.ScriptCreate(script);
        }

        /// <summary>
        /// Matches on both name and schema, since synonyms with the same name can exist in
        /// different schemas.
        /// </summary>
        public override string ExistsStatement =>
            $"EXISTS(SELECT * FROM sys.synonyms WHERE [name] = N{Formater.SqlQuoted(Name)} AND [schema_id]=SCHEMA_ID(N{Formater.SqlQuoted(SchemaName)}))";

        public override bool ScriptDrop(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                return true;
            
            // Drop runs the base class first and stops if it fails, mirroring the service drop
            // order.
            if (!base.ScriptDrop(script)) return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);

            script.Write("DROP SYNONYM {0}", QualifiedName);
            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }
    }

    /// <summary>
    /// SQL Server 2005 table that adds schema, owner, partition, replication options and XML
    /// indexes to the base table.
    /// </summary>
    public class Sql2005Table : SqlTable, ISql2005SchemaScopedObject
    {
        private bool lockOnBulkLoad;
        private bool isReplicated;
        private bool hasReplicationFilter;
        private bool isMergePublished;
        private bool isSyncTranSubscribed;
        private int textInRowLimit;
        private bool largeValueTypesOutOfRow;
        private string partitionColumn = string.Empty;
        private int partitionSchemeId;
        private Sql2005PartitionScheme partitionScheme;

        // Only for the deserialization purpose
        // When trying to deserialize, we will not have matching objects
        // for partition schemes, schemas, or owning principals

        [XmlSerializableAttribute()]
        private string partitionSchemaName;
        /// <summary>
        /// Resolved schema; when set it overrides the serialized schemaName, which the Schema
        /// setter clears.
        /// </summary>
        private ISql2005Schema schema;
        private int schemaId;
        private ISql2005DatabasePrincipal owningPrincipal;

        // Only for the deserialization purpose
        // When trying to deserialize, we will not have matching objects
        // for partition schemes, schemas, or owning principals
        [XmlSerializableAttribute()]
        private string schemaName;
        /// <summary>
        /// -1 marks no owning principal; the OwningPrincipal setter restores -1 when given null.
        /// </summary>
        private int owningPrincipalId = -1;

        // Only for the deserialization purpose
        // When trying to deserialize, we will not have matching objects
        // for partition schemes, schemas, or owning principals
        [XmlSerializableAttribute()]
        private string owningPrincipalName;
        private bool isPublished;
        private bool isSchemaPublished;
        private SubObjectsByIdCollection xmlIndexesById = new SubObjectsByIdCollection();
        private SubObjectsCollection xmlIndexes = new SubObjectsCollection("XmlIndexes");

        /// <summary>
        /// Registers the XML index collection under "Xml Index" alongside the other member
        /// collections and hooks its XML add handler.
        /// </summary>
        public Sql2005Table()
        {
            MemberCollections.Add("Xml Index", XmlIndexes);

            XmlIndexes.OnAddToCollection2 += new OnAddToCollectionDelegate2(XmlIndexesOnAddToCollection);
        }

        public override object AddToPermissions(
            object objectToAdd,
            System.Xml.XmlReader xmlReader)
        {
            // Formater and Parent are set before FromXml so the permission is read in this table's
            // context, then it is registered through AddPermission.
            SqlPermission permission = CreatePermission(objectToAdd);
            permission.Formater = Formater;
            permission.Parent = this;
            permission.FromXml(xmlReader);
            AddPermission(permission);
            return permission;
        }

        // must override because collection class method
        // does not handle Sql2005 specific subobjects - i.e. XmlIndex
        public override void RemoveSubObject(object subObject)
        {
            // Null is ignored; XML indexes are removed from all three places by RemoveXmlIndex,
            // and every other sub-object goes to the base class.
            if (subObject == null) return;
            var xmlIndex = subObject as Sql2005XmlIndex;
            if (xmlIndex != null)
                RemoveXmlIndex(xmlIndex);
            else base.RemoveSubObject(subObject);
        }

        #region Pluggable classes methods

        internal override SqlColumn CreateColumn() => new Sql2005Column();

        internal override SqlIndex CreateIndex() => new Sql2005Index();

        internal override SqlUnique CreateUnique() => new Sql2005Unique();

        internal override SqlPrimaryKey CreatePrimaryKey() => new Sql2005PrimaryKey();

        /// <summary>
        /// Factory used by the XML index handler when the incoming object is not already an XML
        /// index; subclasses can override it.
        /// </summary>
        internal virtual Sql2005XmlIndex CreateXmlIndex() => new Sql2005XmlIndex();

        // Added for Azure, cannot set DataCompression via ALTER TABLE which 
        // this object implements

        internal override string DataCompressionOption() => string.Empty;
        #endregion

        #region Additional SQL modifiers
        
        [XmlSerializableAttribute()]
        public bool LockOnBulkLoad
        {
            get { return lockOnBulkLoad; }
            set { lockOnBulkLoad = value; }
        }

        [XmlSerializableAttribute()]
        public bool IsReplicated
        {
            get { return isReplicated; }
            set { isReplicated = value; }
        }

        [XmlSerializableAttribute()]
        public bool HasReplicationFilter
        {
            get { return hasReplicationFilter; }
            set { hasReplicationFilter = value; }
        }

        [XmlSerializableAttribute()]
        public bool IsMergePublished
        {
            get { return isMergePublished; }
            set { isMergePublished = value; }
        }

        [XmlSerializableAttribute()]
        public bool IsSyncTranSubscribed
        {
            get { return isSyncTranSubscribed; }
            set { isSyncTranSubscribed = value; }
        }

        [XmlSerializableAttribute()]
        public int TextInRowLimit
        {
            get { return textInRowLimit; }
            set { textInRowLimit = value; }
        }

        [XmlSerializableAttribute()]
        public bool LargeValueTypesOutOfRow
        {
            get { return largeValueTypesOutOfRow; }
            set { largeValueTypesOutOfRow = value; }
        }
        #endregion

        #region Partition scheme methods

        [XmlSerializableAttribute()]
        public string PartitionColumn
        {
            get { return partitionColumn; }
            set { partitionColumn = value; }
        }

        [XmlSerializableAttribute()]
        public int PartitionSchemeId
        {
            get { return partitionSchemeId; }
            set { partitionSchemeId = value; }
        }

        public Sql2005PartitionScheme PartitionScheme
        {
            get { return partitionScheme; }

            set
            {
                partitionScheme = value;

                // Assigning null keeps the previous partitionSchemeId.
                if (value != null) partitionSchemeId = partitionScheme.Id;
            }
        }

        public string PartitionSchemaName
        {
            get
            {
                var scheme = PartitionScheme;

                // With a resolved scheme its Name is returned; otherwise the stored string, which
                // unlike the other fallbacks can be null.
                return scheme == null ? partitionSchemaName : scheme.Name;
            }

            set { if (PartitionScheme == null) partitionSchemaName = value; }
        }
        #endregion

        #region Schema methods

        public ISql2005Schema Schema
        {
            get { return schema; }

            set
            {
                schema = value;
                // The id is reset to 0 for null, and a non-null schema clears the stored name, so
                // a later null assignment leaves SchemaName empty.
                schemaId = value != null ? value.Id : 0;

                if (schema != null) schemaName = null;
            }
        }

        [XmlSerializableAttribute()]
        public int SchemaId
        {
            get { return schemaId; }

            set { schemaId = value; }
        }

        public string SchemaName
        {
            get
            {
                if (Schema != null) return Schema.Name;

                // Lazily replaces a null stored name with an empty string and keeps it.
                return schemaName ?? (schemaName = string.Empty);
            }

            set { if (Schema == null) schemaName = value; }
        }
        #endregion

        #region Owner Methods

        public ISql2005DatabasePrincipal OwningPrincipal
        {
            get { return owningPrincipal; }

            set
            {
                owningPrincipal = value;

                // Keeps owningPrincipalId in step with the reference: the principal's Id, or -1
                // for null.
                if (value != null) owningPrincipalId = value.Id;
                else owningPrincipalId = -1;
            }
        }

        [XmlSerializableAttribute()]
        public int OwningPrincipalId
        {
            get { return owningPrincipalId; }

            set { owningPrincipalId = value; }
        }

        public string OwningPrincipalName
        {
            get
            {
                // A resolved principal's name wins; otherwise the stored name, with null mapped to
                // empty.
                if (OwningPrincipal != null) return OwningPrincipal.Name;

                return owningPrincipalName ?? string.Empty;
            }

            set { if (OwningPrincipal == null) owningPrincipalName = value; }
        }
        #endregion

        #region Publication methods

        [XmlSerializableAttribute()]
        public bool IsPublished
        {
            get { return isPublished; }

            set { isPublished = value; }
        }

        [XmlSerializableAttribute()]
        public bool IsSchemaPublished
        {
            get { return isSchemaPublished; }

            set { isSchemaPublished = value; }
        }

        /// <summary>
        /// Built by the shared helper using the formater field directly.
        /// </summary>
        public override string QualifiedName => Types.SchemaScoppedObjectHelper.GetQualifiedName(this, formater);

        /// <summary>
        /// Skipped entirely under IgnoreAuthorization; otherwise writes ALTER AUTHORIZATION ... TO
        /// the quoted owner only when an owner name exists, and returns true in every case.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script)
        {
            if (Formater.Options.IgnoreAuthorization)
                return true;

            if (!string.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            return true;
        }

        /// <summary>
        /// A true enforceForSchemaOwner overrides IgnoreAuthorization; with no owner name it then
        /// writes TO SCHEMA OWNER instead of nothing.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
        {
            if (Formater.Options.IgnoreAuthorization && !enforceForSchemaOwner)
                return true;

            if (!string.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            else if (enforceForSchemaOwner)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            return true;
        }

        /// <summary>
        /// With no owner name, compares OwningPrincipal to the other object's by reference: both
        /// null or the same instance writes nothing, while a differing one resets ownership TO
        /// SCHEMA OWNER. A non-schema-scoped other object also writes nothing.
        /// </summary>
        public virtual bool AlterAuthorization(object anotherObject, StreamWriter script)
        {
            if (Formater.Options.IgnoreAuthorization)
                return true;

            if (!string.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));

                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            else
            {
                var scopedSchemaObject = anotherObject as ISql2005SchemaScopedObject;

                if (scopedSchemaObject == null)
                    return true;

                // different owners - need to reset authorization
                if (OwningPrincipal != scopedSchemaObject.OwningPrincipal)
                {
                    script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                    
                    script.Write("ALTER AUTHORIZATION");
                    script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                    script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                    script.Write(Formater.Delimiter);
                    script.Flush();
                }
            }

            return true;
        }
        #endregion

        #region XmlIndex methods

        /// <summary>
        /// Lookup by Id, filled and emptied together with XmlIndexes.
        /// </summary>
        public SubObjectsByIdCollection XmlIndexesById => xmlIndexesById;

        [XmlSerializableMember()]
        public SubObjectsCollection XmlIndexes => xmlIndexes;

        /// <summary>
        /// Adds the index to both collections under its Id and to the base indexed set;
        /// RemoveXmlIndex undoes exactly these three steps.
        /// </summary>
        public void AddXmlIndex(Sql2005XmlIndex xmlIndex)
        {
            XmlIndexes.Add(xmlIndex.Id, xmlIndex);
            XmlIndexesById.Add(xmlIndex.Id, xmlIndex);
            AddIndexed(xmlIndex);
        }

        public void ScriptCreateXmlIndexes(StreamWriter script)
        {
            // Without the IncludeXmlIndexes option no XML index script is written for create, and
            // the drop method below has the same gate.
            if (!Formater.Options.IncludeXmlIndexes)
                return;

            XmlIndexes.ScriptCreate(script);
        }

        public void ScriptDropXmlIndexes(StreamWriter script)
        {
            if (!Formater.Options.IncludeXmlIndexes)
                return;

            XmlIndexes.ScriptDrop(script);
        }
        #endregion

        #region Statements
        public override string FileGroupStatement
        {
            get
            {
                // Without a partition column the base file group statement is used unchanged.
                if (PartitionColumn.Length <= 0)
                    return base.FileGroupStatement;

                // Azure V11 targets get no storage clause for partitioned tables.
                if (IsScriptForAzureV11)
                    return string.Empty;

                if ((IsScriptForSQLServer && Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
                    ||
                    // FileGroupName is set for remote objects and in this case, use the file 
                    // group property - not the partition scheme and column
                    string.IsNullOrEmpty(FileGroupName))
                    return "[PRIMARY]";


                // Example: FileGroupName "ps1" and PartitionColumn "OrderDate" give the quoted
                // "ps1" followed by the quoted "OrderDate" in parentheses.
                return string.Format(CultureInfo.InvariantCulture,
                        "{0} ({1})", Formater.SquareQuoted(FileGroupName), Formater.SquareQuoted(PartitionColumn));
            }
        }

        [XmlSerializableAttribute()]
        public override string Owner
        {
            get
            {
                // Owner resolves in order: schema name, then the owning principal's name, then the
                // base owner.
                var name = SchemaName;

                if (!string.IsNullOrEmpty(name)) return name;

                return OwningPrincipal != null ? OwningPrincipal.Name : base.Owner;
            }

            set { base.Owner = value; }
        }
        #endregion

        #region Script methods

        public override bool ScriptCreate(StreamWriter script)
        {
            // Base table script first; at 2005 and above XML indexes and authorization follow,
            // while Azure targets below that level get authorization only.
            if (!base.ScriptCreate(script)) return false;
            
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                ScriptCreateXmlIndexes(script);
                AlterAuthorization(script);
            }
            else if (IsScriptForAzure)
                AlterAuthorization(script);

            return true;
        }

        public override bool ScriptCreate(StreamWriter script, out string foreignKeyPart)
        {
            if (!base.ScriptCreate(script, out foreignKeyPart)) return false;

            // XML indexes and authorization run when either comparison holds; otherwise Azure
            // targets get authorization only.
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005
                || Formater.Options.ScriptCompatibility <= ScriptCompatibilityLevel.SqlAzureV12)
            {
                ScriptCreateXmlIndexes(script);
                AlterAuthorization(script);
            }
            else if (IsScriptForAzure)
                AlterAuthorization(script);

            return true;
        }

        /// <summary>
        /// Instead of writing XML indexes and authorization to the main script, this overload
        /// renders them into a memory buffer and appends the text to constraintsPart, so the caller
        /// emits them together with the constraints.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script, out string foreignKeyPart, out string constraintsPart)
        {
            if (!base.ScriptCreate(script, out foreignKeyPart, out constraintsPart)) return false;

            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
            {
                MemoryStream tempStrem = new MemoryStream();
                StreamWriter tempScript = new StreamWriter(tempStrem, Formater.Options.ScriptEncoding);

                ScriptCreateXmlIndexes(tempScript);
                AlterAuthorization(tempScript);

                // The writer must be flushed so its buffered text reaches the stream, and the
                // stream rewound to 0, or the conversion would read nothing.
                tempScript.Flush();
                tempStrem.Flush();
                tempStrem.Seek(0, SeekOrigin.Begin);
                ScriptFormatProvider.MemoryStreamToString(tempStrem, out var tempString);

                // Closing the writer also closes the memory stream; this happens only after the
                // text has been extracted.
                tempScript.Close();

                constraintsPart += tempString;
            }

            return true;
        }

        public override string ExistsStatement
        {
            get
            {
                // SQL Server targets below 2005 keep the base check; others look up sys.objects by
                // OBJECT_ID of the qualified name plus the object type filter.
                if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                    return base.ExistsStatement;

                return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}){1})",
                                Formater.SqlQuoted(QualifiedName), ObjectTypeStatement);
            }
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            // Members are dropped before the table body: object members, then 2005 members such as
            // XML indexes, then 2000 members. Returns true without checking any step.
            ScriptDropSqlObjectMembers(script);

            ScriptDrop2005Members(script);
            ScriptDrop2000Members(script);

            ScriptDropBody(script);

            return true;
        }

        protected void ScriptDrop2005Members(StreamWriter script)
        {
            // XML indexes are dropped only at 2005 compatibility and above.
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005)
            {
                ScriptDropXmlIndexes(script);
            }
        }

        private object XmlIndexesOnAddToCollection(object objectToAdd, System.Xml.XmlReader xmlReader)
        {
            // Reuses the incoming object when it is already an XML index, otherwise uses
            // CreateXmlIndex; Formater and Parent are set before reading, and the index is
            // registered afterwards because its Id comes from the XML.
            var xmlIndex = objectToAdd as Sql2005XmlIndex ?? CreateXmlIndex();
            xmlIndex.Formater = Formater;
            xmlIndex.Parent = this;
            xmlIndex.FromXml(xmlReader);
            AddXmlIndex(xmlIndex);
            return xmlIndex;
        }

        private void RemoveXmlIndex(Sql2005XmlIndex xmlIndex)
        {
            // Mirrors AddXmlIndex, removing the index by Id from both collections and from the
            // indexed set.
            xmlIndexes.Remove(xmlIndex.Id);
            xmlIndexesById.Remove(xmlIndex.Id);
            RemoveIndexed(xmlIndex);
        }
        #endregion
    }
}
