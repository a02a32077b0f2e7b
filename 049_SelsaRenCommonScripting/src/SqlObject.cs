/*
 * Base for scriptable database objects: it holds an object's class, numeric id, owner and name,
 * and derives from them a lookup key, a 64-bit ObjectId and a creation-order value. It also
 * carries child collections of extended properties and permissions. The constructors hook both
 * collections' add events to handlers that build, deserialize and attach children read from XML,
 * then tag the object's server version and compute its order. Scripting goes through an injected
 * format provider whose options gate existence checks, system objects, Azure targets and
 * permissions. The out-string overloads buffer the writer overloads, which subclasses extend.
 */
using System;
using System.Data;
using System.Globalization;
using System.Globalization;
using System.IO;
using System.Collections;
using System.Xml;
using SelsaRen.Common.Scripting.Properties;


namespace SelsaRen.Common.Scripting
{
	public abstract class SqlObject : ISqlObject, IScriptableObject, IXmlSerializable
	{
        /// <summary>
        /// Null until the first Key read or a Name or Owner change; RebuildKey fills it.
        /// </summary>
        protected internal string objectKey;
        private int objectId = 0;
        private string objectName  = string.Empty;
        private string objectOwner = string.Empty;
        /// <summary>
        /// Null until InitObject or the Id setter builds it, so objects made by the parameterless
        /// constructors have a null ObjectId until Id is set.
        /// </summary>
        private SqlObjectId qualifiedId = null;
        /// <summary>
        /// Set in every constructor by DetectObjectVersion from the interfaces the concrete type
        /// implements; CreatePermission uses it to pick the permission type.
        /// </summary>
        private ObjectVersion objectVerion;
        /// <summary>
        /// This field and objectOrderNumber start at -1 and are only stored here, for the script
        /// engine.
        /// </summary>
        private int scriptIndex = -1;
        private int objectOrderNumber = -1;                                      
        private SqlObject.ObjectState objectState = SqlObject.ObjectState.Unchanged;
        private bool isDifferential = false;                                        
        private string syncScript = string.Empty;
        private readonly SubObjectsCollection exProperties = new SubObjectsCollection("ExtendedProperties");

        protected SqlObjClass objectClass = SqlObjClass.Unknown;
        protected IScriptFormatProvider formater;
        private DbDescription dbDescription = null;
        private DateTime createDate = DateTime.FromFileTime(0);
        private readonly SubObjectsCollection permissions = new SubObjectsCollection("Permissions");
        private bool isMetadataLoaded = false;
        /// <summary>
        /// Kept independently of objectClass; nothing here derives it from the class.
        /// </summary>
        private ulong objectClassCodeEx = 0;
        private bool isSystemObject = false;
        private bool matched = false;

        /// <summary>
        /// InitObject runs first so that objectClass is already set when InitOrder computes the
        /// order group; the handlers route XML children read into ExProperties and Permissions
        /// through AddToExProperties and AddToPermissions.
        /// </summary>
        internal SqlObject(int id, SqlObjClass objClass, ref string name, ref string owner,
            IScriptFormatProvider scriptFormatProvider)
        {
            InitObject(id, objClass, ref name, ref owner);
            formater = scriptFormatProvider;

            ExProperties.OnAddToCollection2 += AddToExProperties;
            Permissions.OnAddToCollection2 += AddToPermissions;
            DetectObjectVersion();
            InitOrder();
            
        }
        /// <summary>
        /// Leaves id, name and owner at their defaults, so InitOrder sees the class from the field
        /// initializer; subclasses that set objectClass afterwards call InitOrder again, as
        /// SqlProcedure does.
        /// </summary>
        internal SqlObject(IScriptFormatProvider scriptFormatProvider)
        {
            formater = scriptFormatProvider;

            ExProperties.OnAddToCollection2 += AddToExProperties;
            Permissions.OnAddToCollection2 += AddToPermissions;
            DetectObjectVersion();
            InitOrder();
        }
        internal SqlObject()
        {
            ExProperties.OnAddToCollection2 += AddToExProperties;
            Permissions.OnAddToCollection2 += AddToPermissions;
            DetectObjectVersion();
            InitOrder();
        }

        /// <summary>
        /// Tests the newest interface first, so a type implementing both ISql2005Object and
        /// ISql2008Object is tagged Sql2008; a type implementing none falls to Sql2000.
        /// </summary>
        void DetectObjectVersion()
        {
            if (this is ISql2012Object) objectVerion = ObjectVersion.Sql2012;
            else if (this is ISql2008Object) objectVerion = ObjectVersion.Sql2008;
            else if (this is ISql2005Object) objectVerion = ObjectVersion.Sql2005;
            else objectVerion = ObjectVersion.Sql2000;
        }

        /// <summary>
        /// The sign of ScriptCompatibility splits targets: any negative value counts as Azure here,
        /// while zero or above counts as SQL Server.
        /// </summary>
        internal bool IsScriptForAzure
        {
            get { return Formater.Options.ScriptCompatibility < 0; }
        }

		internal bool IsScriptForAzureV11
		{
            // Only the exact SqlAzure level matches; CreateExProperties and DropExProperties skip
            // extended properties for it.
            get { return Formater.Options.ScriptCompatibility == ScriptCompatibilityLevel.SqlAzure; }
		}

		internal bool IsScriptForAzureV12Compatible
		{
            // Compares the underlying integer, so every level at or below -120 qualifies: -130
            // does and -110 does not.
            get { return (int)Formater.Options.ScriptCompatibility <= -120; }
		}

		internal bool IsScriptForSQLServer
        {
            get { return (int)Formater.Options.ScriptCompatibility >= 0; }
        }

        void InitObject(int id, SqlObjClass objClass, ref string name, ref string owner)
        {
            objectId = id;
            objectClass = objClass;
            objectName = name;
            objectOwner = owner;
            // ObjectId packs the class and id; it is rebuilt here and in the Id setter, but not
            // when ObjectClassCode changes the class.
            qualifiedId = new SqlObjectId(objectClass, objectId);
        }

	    [XmlSerializableMember]
		public SubObjectsCollection ExProperties
		{
		    get { return exProperties; }
		}

        public void AddExtendedProperty(SqlExProperty exProperty)
        {
            // Null and already-present keys are silently ignored, so the first property with a
            // given CollectionKey is kept.
            if (exProperty != null && (!exProperties.Contains(exProperty.CollectionKey)))
            {
                exProperties.Add(exProperty.CollectionKey, exProperty);
                exProperty.Parent = this;
            }
        }

        /// <summary>
        /// Add handler for ExProperties while XML is read; it reuses the supplied object when it is
        /// an SqlExProperty and creates one otherwise.
        /// </summary>
        public virtual object AddToExProperties(object objectToAdd, XmlReader xmlReader)
        {
            SqlExProperty exProperty = objectToAdd as SqlExProperty ?? new SqlExProperty();
            // Formater and Parent are set before FromXml so reading can use them; the property is
            // returned even when AddExtendedProperty skipped it as a duplicate.
            exProperty.Formater = Formater;
            exProperty.Parent = this;
            exProperty.FromXml(xmlReader);
            this.AddExtendedProperty(exProperty);
            return exProperty;
        }


        /// <summary>
        /// Gets/sets the bit mask ObjectClassCode for the object
        /// </summary>
        [XmlSerializable]
        public long ObjectClassCode
        {
            // Exposes the enum value as a bit mask; SqlObjectId stores its one-based bit position
            // instead.
            get { return (long)ObjectClass; }
            // Changes only the class field: Key, ObjectId and Order keep the values computed from
            // the earlier class until they are rebuilt.
            set { objectClass = (SqlObjClass)value; }
        }

        /// <summary>
        /// Gets/sets the bit mask ObjectClassCodeEx for the object
        /// </summary>
        [XmlSerializable]
        public ulong ObjectClassCodeEx
        {
            get { return objectClassCodeEx; }
            set { objectClassCodeEx = value; }
        }


        public virtual String ExistsStatement
        {
            get
            {
                // For a table this gives EXISTS(SELECT * FROM dbo.sysobjects WHERE [id] =
                // OBJECT_ID(N<quoted qualified name>) AND [type]='U'); classes without a case add
                // no type filter.
                return string.Format(@"EXISTS(SELECT * FROM dbo.sysobjects WHERE [id] = OBJECT_ID(N{0}){1})", 
                    Formater.SqlQuoted(QualifiedName), ObjectTypeStatement);
            }
        }


        public virtual String ObjectTypeStatement
        {
            get
            {
                switch (ObjectClass)
                {
                    case SqlObjClass.Table:
                        return " AND [type]='U'";
                    case SqlObjClass.View:
                        return " AND [type]='V'";
                    case SqlObjClass.Procedure:
                        return " AND [type]='P'";
                    case SqlObjClass.Function:
                        // Matches the inline, scalar and table-valued function type codes in
                        // sysobjects.
                        return " AND ([type]='IF' OR [type]='FN' OR [type]='TF')";
                    case SqlObjClass.Trigger:
                        return " AND [type]='TR'";
                    case SqlObjClass.Default:
                        return " AND [type]='D'";
                    case SqlObjClass.Rule:
                        return " AND [type]='R'";
                    default:
                        return string.Empty;
                }
            }
        }


        public virtual void ScriptCheckBeforeDrop(System.IO.StreamWriter script)
        {
            // Writes only the condition line ending in CRLF, so the next statement the caller
            // writes is the guarded one; nothing is written for parser scripts or when
            // CheckForExistence is off.
            if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
            {
                script.Write("IF ({0})\r\n", ExistsStatement);
                script.Flush();
            }
        }


        public virtual void ScriptCheckBeforeCreate(System.IO.StreamWriter script)
        {
            if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
            {
                // Negated counterpart used before creation, with the same gating.
                script.Write("IF NOT ({0})\r\n", ExistsStatement);
                script.Flush();
            }
        }

        #region Properties

        [XmlSerializableAttribute]
        public virtual int Id
        {
            get => objectId;
            set
            {
                objectId = value;
                // Keeps ObjectId in step with the new id, using the current class.
                qualifiedId  = new SqlObjectId(ObjectClass, objectId);
            }
        }

        public virtual SqlObjClass ObjectClass
        {
            get { return objectClass;}
        }

        public abstract string ObjectClassName
        {
            get;            
        }

        public SqlObjectId ObjectId
        {
            get { return qualifiedId; }
        }

        /// <summary>
        /// Forces all dependent keys to be re-created
        ///Keys are used for alfabetical object orderning
        /// </summary>
        public virtual void RebuildKey()
        {
            // Uses Owner, which may return MappedOwner, so the key reflects whichever owner was in
            // effect at the last rebuild; for example, class Table, owner dbo and name Orders give
            // "Table.dbo.Orders".
            objectKey = SqlObject.BuildCollectionKey(this.ObjectClass.ToString(), this.Owner, this.Name);
        }
        
        [XmlSerializableAttribute]
        public virtual String Name
        {
            get => objectName;
            set
            {
                objectName = value;
                RebuildKey();
            }
        }

        [XmlSerializableAttribute]
        public virtual String Owner
        {
            get
            {
				// The mapped owner is used only when a formatter is present, UseMappedOwners is on
				// and MappedOwner is non-empty; otherwise the stored owner is returned.
				if (Formater != null && Formater.Options.UseMappedOwners && !string.IsNullOrEmpty(MappedOwner))
				{
					return MappedOwner;
				}

                return objectOwner;
            }
            set
            {
                objectOwner = value;
                RebuildKey();
            }
        }

        internal string OwnerName
        {
            // Always the stored owner, bypassing any mapping.
            get { return objectOwner; }
        }

        /// <summary>
        /// Unique key generated when the object is added to the group
        /// Key is built from lists: object class + owner + object name
        /// Key is used to identify unique elements in hashtable
        /// </summary>
        public virtual String Key
        {
            get
            {
                // Built lazily so objects whose Name and Owner were never set still get a key.
                if (this.objectKey == null)
                {
                    RebuildKey();
                }

                return objectKey;
            }
        }

        /// <summary>
        /// Builds a key by concatenating an object class, owner and name
        /// </summary>
        /// <param name="className">Object ClassName</param>
        /// <param name="owner">Object Owner</param>
        /// <param name="name">Object Name</param>
        /// <returns>Collection key based on an object class name, owner and name string</returns>
        public static String BuildCollectionKey(string className, string owner, string name)
        {
            // The invariant culture keeps keys identical across locales; a null part formats as
            // empty, so owner null and name X give "Table..X".
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}", className, owner, name);
        }

        public virtual String QualifiedName
        {
            get
            {
                // Same test as in Owner, except that here Formater must be non-null.
                if (Formater.Options.UseMappedOwners && !string.IsNullOrEmpty(MappedOwner))
                {
                    return Formater.BuildQualifiedName(MappedOwner, Name);
                }

                return Formater.BuildQualifiedName(Owner, Name);
            }
        }

        [XmlSerializableAttribute]
        public virtual DateTime CreateDate
        {
            get => createDate;
            set => createDate = value;
        }
       
        [XmlSerializableAttribute]
        public virtual bool IsSystemObject
        {
            get => isSystemObject;
            set => isSystemObject = value;
        }
        

        internal virtual bool StopScriptSystemObject
        {
            get
            {
                // Only system objects in parser scripts without ScriptSystemObjectsForParser are
                // suppressed; ScriptCreate then writes nothing but still returns true.
                return IsSystemObject && Formater.Options.ScriptType == ObjectScriptType.Parser && !Formater.Options.ScriptSystemObjectsForParser;
            }
        }

        #endregion Properties

        #region Scripting Methods

        public virtual bool ScriptCreate(out String script)
        {            
            script = string.Empty;
            
            // The writer uses the configured encoding and is filled by the virtual writer
            // overload.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.StreamWriter w = new System.IO.StreamWriter(stream, Formater.Options.ScriptEncoding);
            
            bool rc = ScriptCreate(w);
            
            if (rc)
            {
                // Converted before w.Close, which also closes the underlying stream; when rc is
                // false, script stays empty.
                ScriptFormatProvider.MemoryStreamToString(stream, out script);
            }

            w.Close();
            
            return rc;
        }


        public virtual bool ScriptDrop(out String script)
        {   
            script = string.Empty;
            
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            System.IO.StreamWriter w = new System.IO.StreamWriter(stream, Formater.Options.ScriptEncoding);

            bool rc = ScriptDrop(w);
            
            if (rc)
            {
                ScriptFormatProvider.MemoryStreamToString(stream, out script);
            }
            
            w.Close();
            
            return rc;
        }

        public virtual bool ScriptCreate(System.IO.StreamWriter script)
        {   
            if (StopScriptSystemObject)
                return true;
            
            // The base content is only extended properties followed by permissions; subclass
            // overrides add the object's own statements.
            CreateExProperties(script);
            ScriptCreatePermissions(script);

            return true;
        }
        
        
        public virtual bool ScriptDrop(System.IO.StreamWriter script)
        {
            // Goes through the overridable hook so subclasses can change which members are
            // dropped.
            ScriptDropSqlObjectMembers(script);
            return true;
        }
        protected virtual void ScriptDropSqlObjectMembers(System.IO.StreamWriter script)
        {
            // Extended properties are dropped before permissions.
            DropExProperties(script);
            DropPermissions(script);
        }


        public virtual bool Matches(object obj)
        {
            SqlObject otherObj = obj as SqlObject;

            if (otherObj == null)
                return false;

            // Compares only Name and Owner (Owner after any mapping), not the class; returns false
            // for null or non-SqlObject input.
            if (this.Name == otherObj.Name && this.Owner == otherObj.Owner)
                return true;

            return false;
        }

        /// <summary>
        /// Used to handle extended properties
        /// </summary>
        public virtual void DropExProperties(System.IO.StreamWriter script)
        {
            // Writes nothing for objects without properties or when the target is exactly
            // SqlAzure.
            if (this.ExProperties.Count > 0 && !IsScriptForAzureV11)
            {
                this.ExProperties.ScriptDrop(script);
            }
        }


        public virtual void CreateExProperties(System.IO.StreamWriter script)
        {
            if (this.ExProperties.Count > 0 && !IsScriptForAzureV11)
            {
                this.ExProperties.ScriptCreate(script);
            }
        }
        
        

        public virtual IScriptFormatProvider Formater
        {
            get { return formater; }
            set { formater = value; }
        }

        ///<summary>
        /// Returns an element name for the XML serialization
        ///</summary>
        public virtual string XmlElementName
        {
            get
            {
                // Spaces are removed to form the element name, so "Partition Function" becomes
                // "PartitionFunction".
                return this.ObjectClassName.Replace(" ", string.Empty);
            }
        }
        
        ///<summary>
        /// Serializes the object data to the given XML writer
        ///</summary>
        ///<param name="xmlWriter">XmlWriter where the object data are serialized to</param>
        public virtual void ToXml(XmlWriter xmlWriter)
        {
            ToXml(xmlWriter, this.XmlElementName);
        }

        ///<summary>
        /// Serializes the object data to the given XML writer with default element name
        ///</summary>
        ///<param name="xmlWriter">XmlWriter where the object XML data are serialized to</param>
        ///<param name="xmlElementName">XML element name that wraps the object serialization data</param>
        public virtual void ToXml(XmlWriter xmlWriter, string xmlElementName)
        {
            XmlSerializationHelper.ObjectToXml(xmlWriter, this, xmlElementName);
        }
        
        /// <summary>
        /// De-serializes the data from the given XML reader to the object
        /// </summary>
        /// <param name="xmlReader">XmlReader where the object XML data are stored</param>
        public virtual void FromXml(XmlReader xmlReader)
        {
            XmlSerializationHelper.ObjectFromXml(this, xmlReader);
        }

        #endregion Scripting Methods

        public bool Matched
        {
            get => matched;
            set => matched = value;
        }
        

        #region Order
        
        private ulong SequenceOrder
        {
            get
            {
                // Lower groups sort first: DDL triggers 1, users 2, roles and app roles 3, up to
                // routes 15; rules and defaults share 33, data types 34, and any unlisted class
                // 40. Views, procedures, queues, triggers and synonyms sit far above these.
                uint group;
                switch (ObjectClass)
                {
                    case SqlObjClass.DDLTrigger:
                        group = 1;
                        break;
                    case SqlObjClass.User:
                        group = 2;
                        break;
                    case SqlObjClass.Role:
                        group = 3;
                        break;
                    case SqlObjClass.AppRole:
                        group = 3;
                        break;
                    case SqlObjClass.Credential:
                        group = 4;
                        break;
                    case SqlObjClass.PartitionFunction:
                        group = 5;
                        break;
                    case SqlObjClass.PartitionScheme:
                        group = 6;
                        break;
                    case SqlObjClass.Assembly:
                        group = 7;
                        break;
                    case SqlObjClass.Schema:
                        group = 8;
                        break;
                    case SqlObjClass.XmlSchemaCollection:
                        group = 9;
                        break;
                    case SqlObjClass.FulltextStopList:
                        group = 10;
                        break;
                    case SqlObjClass.FulltextCatalog:
                        group = 11;
                        break;
                    case SqlObjClass.MessageType:
                        group = 12;
                        break;
                    case SqlObjClass.Contract:
                        group = 13;
                        break;
                    case SqlObjClass.Service:
                        group = 14;
                        break;
                    case SqlObjClass.Route:
                        group = 15;
                        break;
                    case SqlObjClass.Rule:
                        group = 33;
                        break;
                    case SqlObjClass.Default:
                        group = 33;
                        break;
                    case SqlObjClass.DataType:
                        group = 34;
                        break;
                    case SqlObjClass.Trigger:
                        group = 210000000;
                        break;
                    case SqlObjClass.Procedure:
                        group = 200000010;
                        break;
                    case SqlObjClass.Queue:
                        group = 205000000;
                        break;
                    case SqlObjClass.View:
                        group = 190000010;
                        break;
                    case SqlObjClass.Synonym:
                        group = 300000010;
                        break;
                    default:
                        group = 40;
                        break;
                }

                // Shared static counter, incremented on every read, so objects in one group are
                // ordered by when their order was computed.
                anUniqueIncrementingValue++;
                // The group fills the high 32 bits and the counter the low ones: a procedure
                // computed as the 5th read gives 200000010 * 4294967296 + 5. The largest group,
                // 300000010, still fits below long.MaxValue for the cast in InitOrder.
                return group * 4294967296UL + anUniqueIncrementingValue;
            }
        }

        protected void InitOrder()
        {
            // Skipped while ObjectClass is 0; each call that passes consumes a counter value, and
            // the Order setter can later overwrite the result, for example from XML.
            if (ObjectClass != 0)
            {
                order = (long)this.SequenceOrder;
            }
        }

        /// <summary>
        /// Shared by all SqlObject instances for the life of the process.
        /// </summary>
        private static ulong anUniqueIncrementingValue = 0;
        private long order;

        [XmlSerializableAttribute]
        public long Order
        {
            get => order;
            set => order = value;
        }

        #endregion Order

        private string mappedOwner = null;

        /// <summary>
        /// Owner and QualifiedName return this in place of the owner when Options.UseMappedOwners
        /// is on and this value is non-empty.
        /// </summary>
        public string MappedOwner
        {
            get => mappedOwner;
            set => mappedOwner = value;
        }
        
        
        #region ScriptEngineMembers

        public int ScriptIndex
        {
            get => scriptIndex;
            set => scriptIndex = value;
        }
        
        public int ObjectOrderNumber
        {
            get => objectOrderNumber;
            set => objectOrderNumber = value;
        }

        [XmlSerializableAttribute]
        public SqlObject.ObjectState ObjectsState
        {
            get => objectState;
            set => objectState = value;
        }

		[XmlSerializableAttribute]
		public bool IsDifferential
        {
            get => isDifferential;
            set => isDifferential = value;
        }
        
        [XmlSerializableAttribute]
        public string SyncScript
        {
            get => syncScript;
            set => syncScript = value;
        }


        public DbDescription Db
        {
            get => dbDescription;
            set => dbDescription = value;
        }

        #endregion ScriptEngineMembers

        #region Permissions


        [XmlSerializableMember]
		public SubObjectsCollection Permissions
		{
		    get { return permissions; }
		}

        internal ObjectVersion ObjectVerion
        {
            get { return objectVerion; }
        }

        internal bool IsMetadataLoaded
        {
            get { return isMetadataLoaded; }
            set { isMetadataLoaded = value; }
        }

        /// <summary>
        /// Picks the permission type that matches objectVerion, reusing the supplied object when it
        /// already has that type; Sql2000 falls to base SqlPermission.
        /// </summary>
        internal SqlPermission CreatePermission(object permission)
        {
            switch (objectVerion)
            {
                case ObjectVersion.Sql2005:
                    return permission as Sql2005Permission ?? new Sql2005Permission();
                case ObjectVersion.Sql2008:
                    return permission as Sql2008Permission ?? new Sql2008Permission();
                case ObjectVersion.Sql2012:
                    return permission as Sql2012Permission ?? new Sql2012Permission();
                default:
                    return permission as SqlPermission ?? new SqlPermission();
            }
        }

        /// <summary>
        /// Add handler for Permissions while XML is read; Formater and Parent are set before
        /// FromXml so reading can use them.
        /// </summary>
        public virtual object AddToPermissions(object objectToAdd, XmlReader xmlReader)
        {
            SqlPermission perm;
            try
            {
                perm = CreatePermission(objectToAdd);
                perm.Formater = Formater;
                perm.Parent = this;
                perm.FromXml(xmlReader);
                Permissions.Add(perm.CollectionKey, perm);
            }
            catch (SnapshotException)
            {
                // Any of the caught exception types raised while creating, reading or adding makes
                // the handler return null instead of throwing; other exception types propagate.
                perm = null;
            }
            catch (ArgumentException)
            {
                perm = null;
            }
            catch (NotSupportedException)
            {
                perm = null;
            }
            catch (OutOfMemoryException)
            {
                perm = null;
            }
            catch (InvalidOperationException)
            {
                perm = null;
            }
            return perm;
        }

        internal void AddPermission(SqlPermission permission)
        {
            // Duplicates by CollectionKey are skipped, and Parent is set only on permissions that
            // are actually added.
            if (!permissions.Contains(permission.CollectionKey))
            {
                permission.Parent = this;
                permissions.Add(permission.CollectionKey, permission);
            }
        }

        public void ScriptCreatePermissions(System.IO.StreamWriter script)
        {
            // Skips only when IgnorePermissions is on and IgnoreOptions is off; with both on,
            // permissions are still scripted.
            if (Formater.Options.IgnorePermissions && !Formater.Options.IgnoreOptions)
                return;

            if (Permissions.Count > 0)
            {
                // The resource format receives the lowercased class name and the qualified name;
                // the text is written as a print/comment line and also recorded in the formatter's
                // summary.
                string summary = string.Format(CultureInfo.InvariantCulture,
                    Resources.SUMMARY_ADD_PERMISSIONS, this.ObjectClassName.ToLowerInvariant(), this.QualifiedName);
                script.Write(Formater.GetPrintAndComment(summary));
                Formater.AddSummary(summary, ScriptActionType.AddPermissions, this);
                Permissions.ScriptCreate(script);
                script.Flush();
            }
        }

        public void DropPermissions(System.IO.StreamWriter script)
        {
            if (Formater.Options.IgnorePermissions && !Formater.Options.IgnoreOptions)
                return;

            // DontDropPermissions suppresses the drops even when the gate above lets permissions
            // through.
            if (Permissions.Count > 0 && !Formater.Options.DontDropPermissions)
            {
                string summary = string.Format(CultureInfo.InvariantCulture,
                    Resources.SUMMARY_DROP_ALL_PERMISSIONS, this.ObjectClassName.ToLowerInvariant(), this.QualifiedName);
                script.Write(Formater.GetPrintAndComment(summary));
                Formater.AddSummary(summary, ScriptActionType.DropPermissions, this);

                // Each permission scripts its own drop, whereas creation is scripted by the
                // collection as a whole.
                foreach (SqlPermission prmission in Permissions)
                {
                    prmission.ScriptDrop(script);
                }
                script.Flush();
            }
        }

        #endregion Permissions

        #region ObjectState enum

        /// <summary>
        /// Change state of the object, held in ObjectsState; it starts as Unchanged and is
        /// serialized.
        /// </summary>
        public enum ObjectState
		{
			Unchanged,
			Added,
			Updated,
			Deleted
        }

        #endregion ObjectState enum
    }
}
