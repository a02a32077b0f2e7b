/*
 * Wraps a pair of catalog objects, one from each compared database, so they can be compared,
 * listed, sorted and turned into a synchronization script. The constructor builds the display
 * name, owner and schema from both sides, then binds a per-class difference detector and a
 * per-instance alter-script generator; Compare runs the detector only when both sides exist and
 * stores the difference flags in Diff. CompareTo orders objects for scripting: drop-only objects
 * use negated drop orders and so come ahead of created ones, while MatchTablesMembers pairs
 * sub-objects such as view indexes. Synchronize and BuildSyncScript produce drop, create, rename
 * and alter statements split into before and after parts. While they work they temporarily change
 * shared formatter and project options, and the destination object's name and owner, then put them
 * back. Source and destination resolve to the first or second object according to the project's
 * Master2Target direction.
 */
using System;
using System.IO;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;

using SelsaRen.Common.Scripting;
using SelsaRen.Common.Dependency;

using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Properties;

using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    /// <summary>
    /// Defines a class which represents a catalog object
    /// </summary>
    public class CatalogObject : ComparedObject, IComparable
    {
        /// <summary>
        /// Shared by every instance. Each read of SequenceOrder increments it, so its low 32 bits
        /// act as a running tiebreaker across all objects rather than a value tied to one object.
        /// </summary>
        private static uint anUniqueIncrementingValue = 0;

        /// <summary>
        /// Each side cast to the schema-scoped interface. It is null when that side is missing or
        /// is not schema scoped, and the constructor reads both to build Schema and
        /// OwningPrincipal.
        /// </summary>
        private readonly ISql2005SchemaScopedObject schemaScoped1;
        private readonly ISql2005SchemaScopedObject schemaScoped2;

        /// <summary>
        /// Backing value for Owner and the owner half of the collection key. It holds the single
        /// owner, an 'owner1/owner2' pair when the sides differ, or an empty string for principals,
        /// server-scoped objects, schemas and fulltext stoplists.
        /// </summary>
        private string complexOwner = "";
        /// <summary>
        /// Defines an instance of the object which contains a set of dependent actions
        /// </summary>
        internal ScriptActionsList DependentActions { get; } = new ScriptActionsList();

        /// <summary>
        /// Defines an instance of the class which represents
        /// an object that contains a detail information about the diffs
        /// </summary>
        public DiffItem Diff { get; set; } = new DiffItem();

        /// <summary>
        /// Set by UnbindSchemaBindingObject once a view or function's schema binding has been
        /// stripped. Synchronize then scripts the destination drop with its indexes and statistics
        /// ignored.
        /// </summary>
        internal bool isUnbinded;

        /// <summary>
        /// Defines a collection which contains differences in the
        /// different body types (ANSI, memoized, etc.)
        /// </summary>
        internal SortedList<object, bool> DifferentBodies { get; } = new SortedList<object, bool>();

        /// <summary>
        /// Defines an object name
        /// </summary>
        public override string Name { get; } = "";

        /// <summary>
        /// Defines an object owning principle
        /// </summary>
        public override string OwningPrincipal { get; } = "";

        /// <summary>
        /// Defines an object schema
        /// </summary>
        public override string Schema { get; } = "";

        /// <summary>
        /// Defines a C'tor
        /// </summary>
        /// <param name="sqlobj1">Defines an object from the source database</param>
        /// <param name="sqlobj2">Defines an object from the target database</param>
        /// <param name="aObjectClass">Defines an object class</param>
        /// <param name="currentProject">Defines a current project</param>
        public CatalogObject(SqlObject sqlobj1, SqlObject sqlobj2, SqlObjClass aObjectClass, CoreProject currentProject)
            : base(sqlobj1, sqlobj2, currentProject)
        {
            // Stored first because the class checks further down read this field, and
            // InitDifferenceDetector picks its detector from the object class.
            objectClass = aObjectClass;
            complexOwner = "";
            Name = "";

            // The as cast yields null both for a missing side and for a side that does not
            // implement the interface; the Schema logic below treats the two cases the same way.
            schemaScoped1 = sqlobj1 as ISql2005SchemaScopedObject;
            schemaScoped2 = sqlobj2 as ISql2005SchemaScopedObject;

            //Generate name

            if (sqlobj1 == null)
            {
                // Target-only object: name and owner come from the target side alone. When both
                // sides are null, Name and the owner stay empty.
                if (sqlobj2 != null)
                {
                    Name = sqlobj2.Name;
                    complexOwner = sqlobj2.Owner;
                }
            }
            else
            {
                // When both sides are present with different names, the display name joins them,
                // e.g. 'Orders' and 'Orders2' give 'Orders/Orders2'. A source-only object falls to
                // the else branch and takes the source name.
                if (sqlobj2 != null &&
                    sqlobj1.Name != sqlobj2.Name)
                {
                    //Write concat names
                    Name = string.Format(CultureInfo.InvariantCulture,
                              "{0}/{1}", sqlobj1.Name, sqlobj2.Name);
                }
                else
                {
                    Name = sqlobj1.Name;
                }

                // Owners are joined by the same rule, e.g. 'dbo' and 'sales' give 'dbo/sales'. The
                // string inequality here is ordinal and case-sensitive, so 'DBO' and 'dbo' are
                // joined as well.
                if (sqlobj2 != null &&
                    sqlobj1.Owner != sqlobj2.Owner)
                {
                    //Write concat owner
                    complexOwner = string.Format(CultureInfo.InvariantCulture,
                              "{0}/{1}", sqlobj1.Owner, sqlobj2.Owner);
                }
                else
                {
                    complexOwner = sqlobj1.Owner;
                }
            }

            // OwningPrincipal and Schema both start from the joined owner. The blocks below may
            // blank or replace them for classes where owner and schema mean something else.
            OwningPrincipal = complexOwner;
            Schema = complexOwner;

            // For principals, server-scoped objects and schemas, Schema is blanked, and so is the
            // owner, except that symmetric keys keep the joined owner.
            if (sqlobj1 is ISql2005ServerScopedObject ||
                sqlobj1 is ISql2005DatabasePrincipal ||

                sqlobj2 is ISql2005ServerScopedObject ||
                sqlobj2 is ISql2005DatabasePrincipal ||

                sqlobj1 is Sql2005Schema ||
                sqlobj2 is Sql2005Schema)
            {
                if (objectClass != SqlObjClass.SymmetricKey)
                {
                    complexOwner = "";
                }

                Schema = "";
            }

            // Schema-scoped sides replace Schema and OwningPrincipal with their own schema and
            // owning principal names, joined with '/' when the two sides differ. This block runs
            // after the blanking above, so its values win for any object that matches both.
            if (schemaScoped1 == null)
            {
                if (schemaScoped2 != null)
                {
                    Schema = schemaScoped2.SchemaName;
                    OwningPrincipal = schemaScoped2.OwningPrincipalName;
                }
            }
            else
            {
                if (schemaScoped2 != null &&
                    schemaScoped1.SchemaName != schemaScoped2.SchemaName)
                {
                    //Write concat schema
                    Schema = string.Format(CultureInfo.InvariantCulture,
                              "{0}/{1}", schemaScoped1.SchemaName, schemaScoped2.SchemaName);
                }
                else
                {
                    Schema = schemaScoped1.SchemaName;
                }
                if (schemaScoped2 != null &&
                    schemaScoped1.OwningPrincipalName != schemaScoped2.OwningPrincipalName)
                {
                    //Write concat group
                    OwningPrincipal = string.Format(CultureInfo.InvariantCulture,
                              "{0}/{1}", schemaScoped1.OwningPrincipalName, schemaScoped2.OwningPrincipalName);
                }
                else
                {
                    OwningPrincipal = schemaScoped1.OwningPrincipalName;
                }
            }

            // Fulltext stoplists always end with an empty owner and Schema, whatever the blocks
            // above set. OwningPrincipal is left as it is.
            if (objectClass == SqlObjClass.FulltextStopList)
            {
                complexOwner = "";
                Schema = "";
            }

            // Must follow every Owner and Name adjustment above, because the key is built from
            // their final values; a pair named 'A' and 'B' is keyed under the joined name 'A/B'.
            collectionKey = BuildCollectionKey(Owner, Name);


            // Both initializers bind delegates on this instance. Compare and ScriptAlter invoke
            // them later, so they must be set before either of those is called.
            InitDifferenceDetector();
            InitAlterScriptGenerator();
            // Filled by MatchTablesMembers with one pairing per matched or unmatched sub-object
            // key, and emptied by FreeMatchedMembers.
            MatchedIndexes = new Hashtable();

            // The pair counts as a system object when either present side reports itself as one.
            if (InMaster)
            {
                if (SqlObject1.IsSystemObject)
                {
                    IsSystemObject = true;
                }
            }
            if (InTarget)
            {
                if (SqlObject2.IsSystemObject)
                {
                    IsSystemObject = true;
                }
            }
        }

        /// <summary>
        /// Gets whether object and subobjects are checked for comparison
        /// </summary>
        public override string CheckedAsXml
        {
            get
            {
                // Owner and Name are XML-encoded, so a '/'-joined name stays a plain attribute
                // value. An object owned by dbo named T1, checked for comparison but not for sync,
                // gives <object Owner="dbo" Name="T1" Compare="1" Sync="0"/>.
                return
                    string.Format(CultureInfo.InvariantCulture,
                                "<object Owner=\"{0}\" Name=\"{1}\" Compare=\"{2}\" Sync=\"{3}\"/>",
                                XmlHelper.XmlEncode(Owner),
                                XmlHelper.XmlEncode(Name),
                                CheckedForComparison ? "1" : "0",
                                CheckedForSynchronize ? "1" : "0");
            }
        }

        ///<summary>
        /// Defines whether this object is equal and then isn't checked for sync
        /// </summary>
        public override bool CheckedForSynchronize
        {
            get
            {
                // When name and owner differences are not checked, an Equal object is never
                // reported as selected for sync, whatever the stored flag says. Otherwise both the
                // catalog's AllowSync rule and the stored base flag must agree.
                if (!CurrentProject.Options.CheckDifferencesInNameOwner &&
                    this.DiffCode == DiffCodes.Equal)
                {
                    return false;
                }
                return StructureCatalog.AllowSync(this) && base.CheckedForSynchronize;
            }
            set
            {
                // A value is stored only when AllowSync permits it. For Equal objects with
                // name/owner checking off, false is then forced, which keeps the setter in line
                // with the getter.
                if (StructureCatalog.AllowSync(this))
                {
                    base.CheckedForSynchronize = value;
                }

                if (!CurrentProject.Options.CheckDifferencesInNameOwner &&
                    this.DiffCode == DiffCodes.Equal)
                {
                    base.CheckedForSynchronize = false;
                }
            }
        }

        /// <summary>
        /// use to sort by Create CatalogObjects order flag
        /// </summary>
        public long CreateOrder
        {
            get
            {
                // Uses the source object's own Order when it is set, where 0 means unset, and
                // falls back to the class-based SequenceOrder. For example, a view with no order
                // yields 190000010 * 4294967296 plus the counter, which still fits in a long.
                long aOrder = (InSource) ? ((SqlObject) SourceObject).Order : 0;
                if (aOrder != 0)
                    return aOrder;
                return (long) SequenceOrder;
            }
        }

        /// <summary>
        /// Define object DDL for first document
        /// </summary>
        public string DDL1
        {
            get
            {
                // Scripted at the first database's server compatibility level through
                // GetObjectDDL; the result is an empty string when there is no first object.
                string ddl = "";
                if (obj1 != null)
                {
                    GetObjectDDL(SqlObject1, CurrentProject.Database1.ServerCompatibilityLevel, out ddl);
                }

                return ddl;
            }
        }

        /// <summary>
        /// Define object DDL for second document
        /// </summary>
        public string DDL2
        {
            get
            {
                // Throws DiffApplicationException when the target object is missing. Otherwise the
                // object is scripted at the second database's compatibility level.
                CheckObj2();
                string ddl = "";
                if (obj2 != null)
                {
                    GetObjectDDL(SqlObject2, CurrentProject.Database2.ServerCompatibilityLevel, out ddl);
                }
                return ddl;
            }
        }

        /// <summary>
        /// Define object DDL without reformat name
        /// </summary>
        public string DDLWithOutReformatName1
        {
            get
            {
                // Like DDL1, but it scripts through the object's own ScriptCreate, which skips the
                // object-name rewriting done by the static ScriptCreate helpers.
                string ddl = "";
                if (obj1 != null)
                {
                    GetObjectDDLWithOutReformatName(SqlObject1, CurrentProject.Database1.ServerCompatibilityLevel, out ddl);
                }

                return ddl;
            }
        }

        /// <summary>
        /// Define object DDL for second document
        /// </summary>
        public string DDLWithOutReformatName2
        {
            get
            {
                string ddl = "";
                if (obj2 != null)
                {
                    GetObjectDDLWithOutReformatName(SqlObject2, CurrentProject.Database2.ServerCompatibilityLevel, out ddl);
                }

                return ddl;
            }
        }

        /// <summary>
        /// Define diff action
        /// </summary>
        public int DiffAction
        {
            // Packs sync selection and diff status into one number: 10 is added to the DiffCodes
            // value when the object is checked for sync.
            get { return (CheckedForSynchronize ? 10 : 0) + (int)DiffCode; }
        }

        /// <summary>
        /// Defines an indication that this object is different
        /// because of the ANSI_NULLS and/or quoted identifier settings
        /// </summary>
        protected bool DiffAnsi
        {
            // Reads the ANSI flag from the current Diff, which Compare replaces. Before Compare
            // has run for a pair present on both sides, the flag comes from the initial empty
            // DiffItem; DiffExtendedProperties and DiffPermissions follow the same rule.
            get { return Diff.Get(CatalogObjects.DiffCode.ANSI); }
        }

        /// <summary>
        /// Defines a compare status of an object
        /// </summary>
        public DiffCodes DiffCode
        {
            get
            {
                // The order of checks matters. An object that has not been compared reports
                // NotCompared even when only one side exists; the one-sided cases and the equality
                // result are consulted only after that.
                if (!Compared) return DiffCodes.NotCompared;
                if (InMasterOnly) return DiffCodes.InMasterOnly;
                if (InTargetOnly) return DiffCodes.InTargetOnly;

                return Equal ? DiffCodes.Equal : DiffCodes.NotEqual;
            }
        }

        /// <summary>
        /// Defines a set of difference codes that are possible for
        /// this type of the sql object
        /// </summary>
        public DiffCode[] DifferencesList
        {
            get
            {
                DiffItem di;
                // With no project there is no target version, so the Sql2005 set is used.
                // Otherwise the newest version the project is compatible with decides, and when
                // none of the flags is set the project's comparison level is used.
                if (CurrentProject == null)
                {
                    di = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.Sql2005);
                }
                else if (CurrentProject.IsSql2016Compatible)
                {
                    di = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.Sql2016);
                }
                else if (CurrentProject.IsSql2014Compatible)
                {
                    di = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.Sql2014);
                }
                else if (CurrentProject.IsSql2012Compatible)
                {
                    di = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.Sql2012);
                }
                else if (CurrentProject.IsSql2008Compatible)
                {
                    di = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.Sql2008R2);
                }
                else if (CurrentProject.IsSql2005Compatible)
                {
                    di = DiffItem.SqlObjClassToDiffItem(ObjectClass, ScriptCompatibilityLevel.Sql2005);
                }
                else
                {
                    di = DiffItem.SqlObjClassToDiffItem(ObjectClass, CurrentProject.ComparisonCompatibilityLevel);
                }

                return di.Get();
            }
        }

        ///<summary>Checks whether two objects
        /// Owner, Field could different or not</summary>
        protected override bool DifferInternal
        {
            // Backed by the field that Compare sets. It is false until Compare has run and stays
            // false for one-sided pairs.
            get { return different; }
        }

        /// <summary>
        /// Defines an indication that this object is different
        /// </summary>
        public bool DiffExtendedProperties
        {
            get { return Diff.Get(CatalogObjects.DiffCode.ExtendedProperties); }
        }

        /// <summary>
        /// Define diff icon
        /// </summary>
        public int DiffIcon
        {
            get { return (int) DiffCode; }
        }

        /// <summary>
        /// Defines an indication that this object has a different name
        /// </summary>
        internal bool DiffNames
        {
            get
            {
                // Compares the destination and source names ordinally and honours the project's
                // IgnoreCaseInNames option, so 'Orders' and 'ORDERS' differ unless that option is
                // on. One-sided pairs never report a name difference.
                return InBoth ? string.Compare(objD.Name, objS.Name,
                                               CurrentProject.Options.IgnoreCaseInNames
                                                   ? StringComparison.OrdinalIgnoreCase
                                                   : StringComparison.Ordinal) != 0
                         : false;
            }
        }

        /// <summary>
        /// Defines an indication that this object is different
        /// </summary>
        protected bool DiffPermissions
        {
            get { return Diff.Get(CatalogObjects.DiffCode.Permissions); }
        }

        /// <summary>
        /// use to sort by Drop CatalogObjects order flag
        /// </summary>
        public long DropOrder
        {
            get
            {
                // Negated so that in CompareTo drop-only objects sort before created ones and in
                // reverse of their creation order. For example, orders 5 and 7 become -5 and -7,
                // so the object created at 7 is dropped first. An unset destination order falls
                // back to SequenceOrder.
                long aOrder = (InDestination) ? ((SqlObject) DestinationObject).Order : 0;
                aOrder = (aOrder == 0) ? (long) SequenceOrder : aOrder;
                return aOrder*-1;
            }
        }

        /// <summary>
        /// defines whether or not force sync script file generator to enforce object to be created
        /// </summary>
        public bool EnforceCreate { get; set; } = false;

        /// <summary>
        /// Defines whether the sync script generator enforces the object to be dropped or not
        /// </summary>
        public bool EnforceDrop { get; set; } = false;

        /// <summary>
        /// Defines a fully qualified name of an object
        /// </summary>
        public string FriendlyFullName
        {
            get
            {
                // One-sided pairs show that side's qualified name. A pair whose names and owners
                // match shows a single name; otherwise both names are joined by ' / '. Owner1 and
                // Owner2 are null for classes that are not schema based, so for those classes only
                // the names decide.
                if (InMasterOnly) return QualifiedName1;
                if (InTargetOnly) return QualifiedName2;

                if (Name1 == Name2 &&
                    Owner1 == Owner2)
                    return QualifiedName1;

                return QualifiedName1 + " / " + QualifiedName2;
            }
        }

        /// <summary>
        /// Define full DDL for first document
        /// </summary>
        public string FullDDL1
        {
            get
            {
                string ddl = "";
                // Returns null, not an empty string, when the first object is missing, so callers
                // can tell a missing object from an empty script.
                if (obj1 == null)
                {
                    return null;
                }
                GetFullObjectDDL(SqlObject1, CurrentProject.Database1.ServerCompatibilityLevel, out ddl);
                // Normalizes line endings to the formatter's Cr. First Cr itself and then any
                // remaining carriage return become a newline, and then every newline is turned
                // back into Cr. With Cr as CRLF, 'a\r\nb\rc\n' becomes 'a\nb\nc\n' and then
                // 'a\r\nb\r\nc\r\n'.
                return ddl.Replace(SqlObject1.Formater.Cr, "\n").Replace("\r", "\n").Replace("\n", SqlObject1.Formater.Cr);
            }
        }

        /// <summary>
        /// Define full DDL for secon document
        /// </summary>
        public string FullDDL2
        {
            get
            {
                string ddl = "";
                if (obj2 == null)
                {
                    return null;
                }
                GetFullObjectDDL(SqlObject2, CurrentProject.Database2.ServerCompatibilityLevel, out ddl);
                return ddl.Replace(SqlObject2.Formater.Cr, "\n").Replace("\r", "\n").Replace("\n", SqlObject2.Formater.Cr);
            }
        }

        /// <summary>
        /// Defines whether the object is a system one or not
        /// </summary>
        public bool IsSystemObject { get; } = false;

        /// <summary>
        /// Define master database object ddl for Diff tool integration
        /// </summary>
        public override string MasterDdl
        {
            get
            {
                // Asks the first database's catalog to script the object by class, owner and name.
                // SqlObject1 throws DiffApplicationException when the first object is missing.
                MasterScripter.Script(ObjectClass, SqlObject1.Owner, SqlObject1.Name, out string mDLL);
                return mDLL;
            }
        }

        /// <summary>
        /// Defines an instance of the interface for the script of the master object
        /// </summary>
        public IScripting MasterScripter => CurrentProject.Database1.Catalog;

        /// <summary>
        /// Defines a collection of indexes
        /// that are matched for this object
        /// </summary>
        public Hashtable MatchedIndexes { get; }

        /// <summary>
        /// Defines an indication of whether members were matched
        /// </summary>
        protected bool MatchedMembers { get; set; } = false;

        ///<summary>Gets master name</summary>
        public override string Name1
        {
            // Returns null for a missing side, unlike SqlObject1, which throws. Name2 and the two
            // qualified-name properties follow the same rule.
            get { return obj1 != null ? SqlObject1.Name : null; }
        }

        ///<summary>Gets target name</summary>
        public override string Name2
        {
            get { return obj2 != null ? SqlObject2.Name : null; }
        }

        /// <summary>
        /// Defines a name of the object in the destination database
        /// </summary>
        public override string NameDestination
        {
            // The direction-dependent variants cast the base DestinationObject or SourceObject to
            // SqlObject and return null when that side is missing.
            get { return DestinationObject != null ? ((SqlObject) DestinationObject).Name : null; }
        }

        /// <summary>
        /// Defines a name of the object in the source database
        /// </summary>
        public override string NameSource
        {
            get { return SourceObject != null ? ((SqlObject) SourceObject).Name : null; }
        }

        /// <summary>
        /// Defines whether an object needs to be recreated or not
        /// </summary>
        public bool NeedRecreate
        {
            get
            {
                // Only procedures can report a need for recreation here, and only when source and
                // destination differ in native compilation. A missing side, or a side that is not
                // a Sql2014Procedure, counts as not natively compiled.
                if (ObjectClass == SqlObjClass.Procedure)
                {
                    //first let's check native compileation
                    var sourceProcedure = SqlObjectSource as Sql2014Procedure;
                    var destinationProcedure = SqlObjectDestination as Sql2014Procedure;
                    bool sourceNative = sourceProcedure != null && sourceProcedure.UsesNativeCompilation;
                    bool destinationNative = destinationProcedure != null && destinationProcedure.UsesNativeCompilation;

                    if (sourceNative != destinationNative)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Defines whether an object should be included in the sychronization script header or not
        /// </summary>
        internal bool NeedToIncludeInScriptHeader
        {
            // True for compared objects that are included in the sync script and that either
            // differ or are forced to be created or dropped.
            get { return Compared && IncludeInSyncScript && (!Equal || EnforceCreate || EnforceDrop); }
        }

        private SqlObject objD
        {
            // The destination side is the second object when Master2Target is set and the first
            // object otherwise. objS below is the mirror image and always picks the other side.
            get { return !CurrentProject.Master2Target ? SqlObject1 : SqlObject2; }
        }

        /// <summary>
        /// Defines a class name of an object
        /// </summary>
        public string ObjectClassName
        {
            get
            {
                // Prefers the first object and falls back to the second. Fulltext stoplists get a
                // spaced display name instead of the class's own name.
                SqlObject aObj;
                if (obj1 != null)
                    aObj = SqlObject1;
                else
                    aObj = SqlObject2;

                return aObj.ObjectClass == SqlObjClass.FulltextStopList ? "Fulltext Stoplist" : aObj.ObjectClassName;
            }
        }

        private SqlObject objS
        {
            get { return !CurrentProject.Master2Target ? SqlObject2 : SqlObject1; }
        }

        /// <summary>
        /// use for displaying in name pre-order status
        /// </summary>
        public int OrderedStatus
        {
            // Maps DiffCode to a display rank through GetOrderedStatus; for example, NotEqual
            // ranks 1 and NotCompared ranks 5.
            get { return GetOrderedStatus(DiffCode); }
        }

        /// <summary>
        /// Gets object type presentation order
        /// </summary>
        public int OrderedType
        {
            get
            {
                // Gives each class a display rank, and GetTypeByOrderedType is the inverse
                // mapping, so a new entry must be added to both. Ranks 15, 28, 30 and 31 are not
                // produced here, and unlisted classes get 99.
                switch (ObjectClass)
                {
                    case SqlObjClass.Unknown:
                        return 0;
                    case SqlObjClass.Table:
                        return 1;
                    case SqlObjClass.View:
                        return 2;
                    case SqlObjClass.Procedure:
                        return 3;
                    case SqlObjClass.Function:
                        return 4;
                    case SqlObjClass.DataType:
                        return 5;
                    case SqlObjClass.Rule:
                        return 6;
                    case SqlObjClass.Default:
                        return 7;
                    case SqlObjClass.User:
                        return 8;
                    case SqlObjClass.Role:
                        return 9;
                    case SqlObjClass.Trigger:
                        return 10;
                    case SqlObjClass.MessageType:
                        return 11;
                    case SqlObjClass.AsymmetricKey:
                        return 12;
                    case SqlObjClass.Queue:
                        return 13;
                    case SqlObjClass.Certificate:
                        return 14;
                    case SqlObjClass.Assembly:
                        return 16;
                    case SqlObjClass.SymmetricKey:
                        return 17;
                    case SqlObjClass.RemoteServiceBinding:
                        return 18;
                    case SqlObjClass.FulltextStopList:
                        return 19;
                    case SqlObjClass.Contract:
                        return 20;
                    case SqlObjClass.PartitionFunction:
                        return 21;
                    case SqlObjClass.PartitionScheme:
                        return 22;
                    case SqlObjClass.FulltextCatalog:
                        return 23;
                    case SqlObjClass.Synonym:
                        return 24;
                    case SqlObjClass.Route:
                        return 25;
                    case SqlObjClass.Schema:
                        return 26;
                    case SqlObjClass.Service:
                        return 27;
                    case SqlObjClass.XmlSchemaCollection:
                        return 29;
                    case SqlObjClass.Login:
                        return 32;
                    default:
                        return 99;
                }
            }
        }

        ///<summary>Gets master owner</summary>
        public override string Owner
        {
            // Returns the owner value computed in the constructor. It may be empty or an
            // 'owner1/owner2' pair rather than a real owner name.
            get { return complexOwner; }
        }

        ///<summary>Gets master owner</summary>
        public override string Owner1
        {
            // Null for a missing side and for classes that IsSchemaBasedClass rejects;
            // FriendlyFullName then compares by names alone.
            get { return (obj1 != null && IsSchemaBasedClass()) ? SqlObject1.Owner : null; }
        }

        ///<summary>Gets target owner</summary>
        public override string Owner2
        {
            get { return (obj2 != null && IsSchemaBasedClass()) ? SqlObject2.Owner : null; }
        }

        /// <summary>
        /// Defines an owner of the object in the destination database
        /// </summary>
        public override string OwnerDestination
        {
            // The same rule applies to the direction-dependent sides: classes that are not schema
            // based report no owner.
            get { return (DestinationObject != null && IsSchemaBasedClass()) ? ((SqlObject) DestinationObject).Owner : null; }
        }

        /// <summary>
        /// Defines an owner of the object in the source database
        /// </summary>
        public override string OwnerSource
        {
            get { return (SourceObject != null && IsSchemaBasedClass()) ? ((SqlObject) SourceObject).Owner : null; }
        }

        ///<summary>Gets master fully qualified name</summary>
        public override string QualifiedName1
        {
            get { return obj1 != null ? SqlObject1.QualifiedName : null; }
        }

        ///<summary>Gets target fully qualified name</summary>
        public override string QualifiedName2
        {
            get { return obj2 != null ? SqlObject2.QualifiedName : null; }
        }

        /// <summary>
        /// Defines a fully qualified name of the object in the destination database
        /// </summary>
        public override string QualifiedNameDestination
        {
            get { return DestinationObject != null ? ((SqlObject) DestinationObject).QualifiedName : null; }
        }

        /// <summary>
        /// Defines a qualified name of the object in the source database
        /// </summary>
        public override string QualifiedNameSource
        {
            get { return SourceObject != null ? ((SqlObject) SourceObject).QualifiedName : null; }
        }

        /// <summary>
        /// Gets the order of the object based
        /// on its dependencies within other objects
        /// </summary>
        public override ulong SequenceOrder
        {
            get
            {
                // Class ranks give the creation order, with lower ranks created first. For
                // example, assemblies (1) come before users (2) and schemas (8) before types (34),
                // while views, procedures, fulltext catalogs and triggers come far later. Unlisted
                // classes get 40.
                uint a = 0;
                switch (ObjectClass)
                {
                    case SqlObjClass.Assembly:
                        a = 1;
                        break;
                    case SqlObjClass.User:
                        a = 2;
                        break;
                    case SqlObjClass.Role:
                        a = 3;
                        break;
                    case SqlObjClass.AppRole:
                        a = 3;
                        break;
                    case SqlObjClass.Certificate:
                        a = 4;
                        break;
                    case SqlObjClass.PartitionFunction:
                        a = 5;
                        break;
                    case SqlObjClass.PartitionScheme:
                        a = 6;
                        break;
                    case SqlObjClass.AsymmetricKey:
                        a = 7;
                        break;
                    //SCHEMA
                    case SqlObjClass.Schema:
                        a = 8;
                        break;
                    //XML SCHEMA COLLECTION
                    case SqlObjClass.XmlSchemaCollection:
                        a = 9;
                        break;
                    //SERVICE BROKER
                    case SqlObjClass.MessageType:
                        a = 10;
                        break;
                    case SqlObjClass.Contract:
                        a = 11;
                        break;
                    case SqlObjClass.Queue:
                        a = 13;
                        break;
                    case SqlObjClass.Service:
                        a = 14;
                        break;
                    case SqlObjClass.Route:
                        a = 15;
                        break;
                    case SqlObjClass.Default:
                        a = 33;
                        break;
                    case SqlObjClass.Rule:
                        a = 33;
                        break;
                    //TYPE
                    case SqlObjClass.DataType:
                        a = 34;
                        break;
                    case SqlObjClass.Trigger:
                        a = 210000000;
                        break;
                    case SqlObjClass.Procedure:
                        a = 200000010;
                        break;
                    //FULLTEXT_CATALOG
                    case SqlObjClass.FulltextCatalog:
                        a = 205000000;
                        break;
                    case SqlObjClass.View:
                        a = 190000010;
                        break;
                    //FULLTEXT_INDEX
                    case SqlObjClass.Unknown:
                        a = 300000010;
                        break;
                    default:
                        a = 40;
                        break;
                }
                // Each read bumps the shared counter, so the rank fills the high 32 bits and the
                // counter the low ones. A view read when the counter becomes 3 yields 190000010 *
                // 4294967296 + 3, and repeated reads of the same object give growing values.
                anUniqueIncrementingValue++;
                return a*4294967296UL + anUniqueIncrementingValue;
            }
        }

        ///<summary>Gets object1 as SqlObject</summary>
        public SqlObject SqlObject1
        {
            get
            {
                // Throws DiffApplicationException when the first object is missing. SqlObjectCore1
                // is the variant that returns null instead.
                CheckObj1();
                return obj1 as SqlObject;
            }
        }

        ///<summary>Gets object2 as SqlObject</summary>
        public SqlObject SqlObject2
        {
            get
            {
                CheckObj2();
                return obj2 as SqlObject;
            }
        }

        ///<summary>Gets object1 as SqlObject</summary>
        public SqlObject SqlObjectCore1
        {
            // Returns null for a missing side instead of throwing; Synchronize uses the two Core
            // properties to test each side for table types.
            get { return obj1 as SqlObject; }
        }

        ///<summary>Gets object2 as SqlObject</summary>
        public SqlObject SqlObjectCore2
        {
            get { return obj2 as SqlObject; }
        }

        /// <summary>
        /// Defines an object in the destination database
        /// </summary>
        public SqlObject SqlObjectDestination
        {
            get
            {
                // Checks the side chosen by Master2Target before returning it, so a missing
                // destination throws DiffApplicationException rather than yielding null.
                CheckObjDestination();
                return objD;
            }
        }

        /// <summary>
        /// Defines an object in the source database
        /// </summary>
        public SqlObject SqlObjectSource
        {
            get
            {
                CheckObjSource();
                return objS;
            }
        }

        /// <summary>
        /// Defines a sync script for this object and subobjects(tables - indexes/constraints/triggers
        /// </summary>
        public virtual string SyncScript
        {
            // Renders BuildSyncScript into a string through SyncScriptInternal; derived classes
            // may override either one.
            get { return SyncScriptInternal(); }
        }

        ///<summary>Gets target database object ddl for Diff tool integration</summary>
        public override string TargetDdl
        {
            get
            {
                // Mirror of MasterDdl against the second database's catalog. SqlObject2 throws
                // when the target object is missing.
                TargetScripter.Script(ObjectClass, SqlObject2.Owner, SqlObject2.Name, out string tRDDL);
                return tRDDL;
            }
        }

        /// <summary>
        /// Defines an instance of the interface for the script of the target object
        /// </summary>
        public IScripting TargetScripter => CurrentProject.Database2.Catalog;

        /// <summary>
        /// Defines whether the warning for the split transaction was generated
        /// </summary>
        internal bool WarningForSplitTransactionWasGenerated { get; set; } = false;

        /// <summary>
        /// Compare to other CatalogObject
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            CatalogObject left = this;
            CatalogObject right = obj as CatalogObject;

            // Anything that is not a CatalogObject, null included, sorts before this object.
            if (right == null) return 1;

            // Drop-only objects are placed by their negated DropOrder, all others by CreateOrder.
            // With a source object ordered 5 and a drop-only object ordered 7, -7 < 5 puts the
            // drop first. Objects without an Order go through SequenceOrder, whose counter grows
            // with every read.
            long leftOrder = (left.InDestinationOnly) ? left.DropOrder : left.CreateOrder;
            long rightOrder = (right.InDestinationOnly) ? right.DropOrder : right.CreateOrder;

            if (leftOrder != rightOrder)
            {
                if (leftOrder < rightOrder)
                    return -1;
                else
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Building synchronization script
        /// </summary>
        /// <param name="script"></param>
        public virtual void BuildSyncScript(StreamWriter script)
        {
            // Drops are written first: destination-only objects, and any destination object forced
            // to drop. On destinations at version 90 or above, or on Azure, dropping a schema also
            // records a DroppingSchema warning.
            if (InDestinationOnly || (InDestination && EnforceDrop))
            {
                if (CurrentProject.DestinationDatabase.DbVersion >= 90 ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    if (SqlObjectDestination is Sql2005Schema aSchema)
                    {
                        CurrentProject.Warnings.Add(WarningType.DroppingSchema, aSchema.QualifiedName, aSchema);
                    }
                }

                SqlObjectDestination.ScriptDrop(script);
            }

            // Warning detection runs between the drop and the create.
            WarningDetector.DetectWarnings(this);

            // Creates are written for source-only objects and for forced creates. On Azure
            // destinations, assembly-based modules are skipped and the method returns, so no alter
            // section is written for them either.
            if (InSourceOnly || (InSource && EnforceCreate))
            {
                if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    if (SqlObjectSource is ISql2005AssemblyModule)
                    {
                        //Don't script because Azure don't support it, we have already knoiws about it for SD
                        return;
                    }
                }

                //may be we should disable it always forewer. since sql scripter types created with
                //compatibility level more then 100 is incompatible with lower versions
                var oldcompatibility = SqlObjectSource.Formater.Options.ScriptCompatibility;

                // The source formatter's script compatibility may be lowered below for Windows
                // users. It was captured just above and is written back once the create has been
                // scripted.
                bool trimUserSid = false;

                // Every user adds a warning. Certificate-mapped users bound for Azure get
                // UserWithCertificateIsNotSupportedInAzure and have their CREATE suppressed
                // through trimUserSid; all other users get CreateUserWarning.
                if (SqlObjectSource.ObjectClass == SqlObjClass.User)
                {
                    var asSqlUser = SqlObjectSource as Sql2005User;

                    if (asSqlUser != null &&
                        (asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser ||
                         asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser) &&
                        (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                         CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12))
                    {
                        CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure,
                            SqlObjectSource.QualifiedName, SqlObjectSource);

                        trimUserSid = true;
                    }
                    else
                    {
                        CurrentProject.Warnings.Add(WarningType.CreateUserWarning,
                            SqlObjectSource.QualifiedName, SqlObjectSource);
                    }

                    // For Windows users or groups that have a login, a non-Azure destination gets
                    // an IF NOT EXISTS check, a CREATE LOGIN ... FROM WINDOWS statement and GO
                    // ahead of the user. Single quotes in the login are doubled, so o'neil is
                    // written as o''neil. Azure destinations get a warning instead.
                    SqlUser aUser = SqlObjectSource as SqlUser;

                    //check where the user has a login but is Windows user or group
                    if ((aUser.IsWindowsGroup || aUser.IsWindowsUser) && !string.IsNullOrEmpty(aUser.Login))
                    {
                        if (CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
                           CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12)
                        {
                            script.Write("IF (NOT EXISTS(select * from master.dbo.syslogins where loginname='{0}')){1}",
                                            aUser.Login.Replace("'", "''"), aUser.Formater.Cr);
                            script.Write("CREATE LOGIN [{0}] FROM WINDOWS{1}",
                                            aUser.Login.Replace("'", "''"), aUser.Formater.Cr);
                            script.Write("GO{0}", aUser.Formater.Cr);
                        }
                        else
                        {
                            CurrentProject.Warnings.Add(WarningType.LoginForUserCanBeCreatedOnlyInMasterOnlyInAzure,
                                                        aUser.Login,
                                                        SqlObjectSource.QualifiedName,
                                                        SqlObjectSource);
                        }
                    }

                    //Tweak for Windows group users whitout login in target db 
                    //or Windows User
                    if ((aUser.IsWindowsGroup || aUser.IsWindowsUser) &&
                        string.IsNullOrEmpty(aUser.Login) &&
                        aUser.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012)
                    {
                        // Windows users or groups without a login are scripted at Sql2008R2 level
                        // when the formatter targets Sql2012 or later. The saved level is restored
                        // after the create has been written.
                        aUser.Formater.Options.ScriptCompatibility = ScriptCompatibilityLevel.Sql2008R2;
                    }
                }

                // Application roles on non-Azure destinations add an AppRoleWithDefaultPassword
                // warning, both here and again in the alter branch.
                if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole &&
                   CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
                   CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword,
                                                    SqlObjectSource.QualifiedName, SqlObjectSource);
                }

                // A certificate-mapped user bound for Azure is not created at all; only its
                // warning remains.
                if (!trimUserSid)
                {
                    ScriptCreate(SqlObjectSource, script);
                }

                SqlObjectSource.Formater.Options.ScriptCompatibility = oldcompatibility;
            }

            // Alter path for pairs that differ and are forced neither to drop nor to create. The
            // warnings mirror those of the create path, and then ScriptAlter's before and after
            // parts are written in that order.
            if (Different && !EnforceDrop && !EnforceCreate)
            {
                // Assembly-based modules get CannotSyncClrTo2000 for destinations below version 90
                // that are not Azure, and CannotSyncClrToAzure for Azure destinations. In both
                // cases the alter below is still scripted.
                if (CurrentProject.DestinationDatabase.DbVersion < 90 &&
                    CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
                    CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    if (SqlObjectSource is ISql2005AssemblyModule)
                    {
                        CurrentProject.Warnings.Add(WarningType.CannotSyncClrTo2000, SqlObjectSource.Name, SqlObjectSource);
                    }
                }

                if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    if (SqlObjectSource is ISql2005AssemblyModule)
                    {
                        CurrentProject.Warnings.Add(WarningType.CannotSyncClrToAzure, SqlHelper.BuildQualifiedName(SqlObjectSource.Owner, SqlObjectSource.Name), SqlObjectSource);
                    }
                }

                if (SqlObjectSource.ObjectClass == SqlObjClass.User)
                {
                    // The user warnings are suppressed when Diff holds exactly one code equal to
                    // default(DiffCode).
                    DiffCode[] oldFlags = Diff.Get();
                    if (oldFlags.Length != 1 || oldFlags[0] != default(DiffCode)) // was equal then don't generate warning
                    {
                        var asSqlUser = SqlObjectSource as Sql2005User;

                        if (asSqlUser != null &&
                            (asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser ||
                             asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser) &&
                            (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                             CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12))
                        {
                            CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure,
                                SqlObjectSource.QualifiedName, SqlObjectSource);
                        }
                        else
                        {
                            CurrentProject.Warnings.Add(WarningType.CreateUserWarning,
                                SqlObjectSource.QualifiedName, SqlObjectSource);
                        }
                    }
                }

                if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole &&
                   CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
                   CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword,
                                                    SqlObjectSource.QualifiedName, SqlObjectSource);
                }

                string before;
                string after;

                // ScriptAlter builds the statements through the per-instance GenerateAlterScript
                // delegate. If the delegate reports failure, both strings stay empty and nothing
                // visible is written.
                ScriptAlter(out before, out after);
                script.Write(before);
                script.Write(after);
            }
        }

        /// <summary>
        /// Abstract method for compare objects
        /// </summary>
        /// <returns></returns>
        public override bool Compare()
        {
            // Compared is set even for one-sided pairs, which moves DiffCode from NotCompared to
            // InMasterOnly or InTargetOnly. different is reset first so that a re-compare does not
            // keep an old result.
            Compared = true;
            different = false;

            //Different should be  calculated only in both case
            if (InBoth)
            {
                // The class-specific detector returns a new DiffItem that replaces the previous
                // one. One-sided pairs keep whatever Diff held before.
                Diff = differenceDetector(this);
                different = Diff.HasDifferences;
            }

            // Always returns true; the outcome is read from DiffCode, Diff and the different flag.
            return true;
        }

        /// <summary>
        /// Defines a delegate function to generate fulltext indexes
        /// </summary>
        /// <param name="after"></param>
        /// <param name="enforceCreate"></param>
        /// <param name="obj"></param>
        public static void CreateFulltextIndexes(out string after, bool enforceCreate, CatalogObject obj)
        {
            // after stays empty when the project ignores fulltext indexes or when neither side is
            // a Sql2005View.
            after = "";
            if (obj.CurrentProject.Options.IgnoreFullTextIndexes)
            {
                return;
            }
            MemoryStream afterStream = new MemoryStream();
            StreamWriter afterWriter = new StreamWriter(afterStream);
            bool equalObjects = false;
            // Only views are considered here. Each view variable is null for a missing side or for
            // an object of another class.
            Sql2005View destView = obj.InDestination ? obj.SqlObjectDestination as Sql2005View : null;
            Sql2005View sourceView = obj.InSource ? obj.SqlObjectSource as Sql2005View : null;

            if (destView == null && sourceView == null)
            {
                return;
            }

            // equalObjects decides whether the index is recreated. For differing pairs it holds
            // when the fulltext index itself differs, or when the body differs and the project
            // uses drop and create instead of alter. For pairs that do not differ, it holds for
            // source-only or equal objects.
            if (obj.Different)
            {
                equalObjects = obj.Diff.Get(CatalogObjects.DiffCode.FulltextIndex) || (obj.Diff.Get(CatalogObjects.DiffCode.Body) && obj.CurrentProject.Options.UseDropCreateInsteadOfAlter);
            }
            else if (obj.InSourceOnly || obj.Equal)
            {
                equalObjects = true;
            }

            // The source index is created when the destination view lacks one, when equalObjects
            // holds, or when enforceCreate is set. At an Azure synchronization level, a
            // CannotSyncFulltextIndexToAzure warning replaces the script.
            if (sourceView != null && sourceView.FulltextIndex != null)
            {
                if (((destView != null && destView.FulltextIndex == null) || equalObjects || enforceCreate))
                {
                    if ((int)obj.CurrentProject.SynchronizeCompatibilityLevel == (int)ScriptCompatibilityLevel.SqlAzure)
                    {
                        obj.CurrentProject.Warnings.Add(WarningType.CannotSyncFulltextIndexToAzure,
                                                       sourceView.FulltextIndex.Name, sourceView.QualifiedName, sourceView);
                    }
                    else
                    {
                        sourceView.FulltextIndex.ScriptCreate(afterWriter);
                    }
                }
            }

            // The writer must be flushed and the stream rewound before reading; otherwise text
            // still buffered in the writer would be missing from after.
            afterWriter.Flush();
            afterStream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(afterStream, out after);
            afterWriter.Close();
        }

        /// <summary>
        /// Defines a delegate function to generate fulltext indexes
        /// </summary>
        /// <param name="before"></param>
        /// <param name="enforceDrop"></param>
        /// <param name="obj"></param>
        public static void DropFulltextIndexes(out string before, bool enforceDrop, CatalogObject obj)
        {
            // Mirror of CreateFulltextIndexes for the destination side. The same equalObjects
            // rule, with destination-only in place of source-only, decides whether the destination
            // view's index is dropped into before.
            before = "";
            if (obj.CurrentProject.Options.IgnoreFullTextIndexes)
            {
                return;
            }
            MemoryStream beforeStream = new MemoryStream();
            StreamWriter beforeWriter = new StreamWriter(beforeStream);
            bool equalObjects = false;
            Sql2005View destView =
                obj.InDestination ? obj.SqlObjectDestination as Sql2005View : null;
            Sql2005View sourceView = obj.InSource ? obj.SqlObjectSource as Sql2005View : null;

            if (destView == null && sourceView == null)
            {
                return;
            }

            if (obj.Different)
            {
                equalObjects = obj.Diff.Get(CatalogObjects.DiffCode.FulltextIndex) || (obj.Diff.Get(CatalogObjects.DiffCode.Body) && obj.CurrentProject.Options.UseDropCreateInsteadOfAlter);
            }
            else if (obj.InDestinationOnly || obj.Equal)
            {
                equalObjects = true;
            }

            if (destView != null && destView.FulltextIndex != null)
            {
                // The index is dropped when the source view has none, when equalObjects holds, or
                // when enforceDrop is set. Unlike the create path, there is no Azure check here.
                if (((sourceView != null && sourceView.FulltextIndex == null) || equalObjects || enforceDrop))
                {
                    destView.FulltextIndex.ScriptDrop(beforeWriter);
                }
            }

            beforeWriter.Flush();
            beforeStream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(beforeStream, out before);
            beforeWriter.Close();
        }

        /// <summary>
        /// Get difference code by order order code
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static DiffCodes GetDIFF_CODESByOrderedStatus(int order)
        {
            // Inverse of GetOrderedStatus: ranks 1 to 4 map back to NotEqual, InTargetOnly,
            // InMasterOnly and Equal, and any other value, 5 included, maps to NotCompared.
            switch (order)
            {
                case 1:
                    return DiffCodes.NotEqual;
                case 2:
                    return DiffCodes.InTargetOnly;
                case 3:
                    return DiffCodes.InMasterOnly;
                case 4:
                    return DiffCodes.Equal;
                default:
                    return DiffCodes.NotCompared;
            }
        }

        ///<summary>Return order by diffrent codes</summary>
        public static int GetOrderedStatus(DiffCodes diffCode)
        {
            // Ranks put differing objects first and equal ones last, with NotEqual at 1 and Equal
            // at 4; every other code gets 5.
            switch (diffCode)
            {
                case DiffCodes.NotEqual:
                    return 1;
                case DiffCodes.InTargetOnly:
                    return 2;
                case DiffCodes.InMasterOnly:
                    return 3;
                case DiffCodes.Equal:
                    return 4;
                default:
                    return 5; // NotCompared
            }
        }

        /// <summary>
        /// Get SqlObjClass by order type order code
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static SqlObjClass GetTypeByOrderedType(int order)
        {
            // Inverse of OrderedType. Ranks 15, 28, 30 and 31 map to Unknown, and values outside 0
            // to 32, including the 99 that OrderedType gives unlisted classes, return the enum's
            // zero value.
            switch (order)
            {
                case 0:
                    return SqlObjClass.Unknown;
                case 1:
                    return SqlObjClass.Table;
                case 2:
                    return SqlObjClass.View;
                case 3:
                    return SqlObjClass.Procedure;
                case 4:
                    return SqlObjClass.Function;
                case 5:
                    return SqlObjClass.DataType;
                case 6:
                    return SqlObjClass.Rule;
                case 7:
                    return SqlObjClass.Default;
                case 8:
                    return SqlObjClass.User;
                case 9:
                    return SqlObjClass.Role;
                case 10:
                    return SqlObjClass.Trigger;
                case 11:
                    return SqlObjClass.MessageType;
                case 12:
                    return SqlObjClass.AsymmetricKey;
                case 13:
                    return SqlObjClass.Queue;
                case 14:
                    return SqlObjClass.Certificate;
                case 15:
                    return SqlObjClass.Unknown;
                case 16:
                    return SqlObjClass.Assembly;
                case 17:
                    return SqlObjClass.SymmetricKey;
                case 18:
                    return SqlObjClass.RemoteServiceBinding;
                case 19:
                    return SqlObjClass.FulltextStopList;
                case 20:
                    return SqlObjClass.Contract;
                case 21:
                    return SqlObjClass.PartitionFunction;
                case 22:
                    return SqlObjClass.PartitionScheme;
                case 23:
                    return SqlObjClass.FulltextCatalog;
                case 24:
                    return SqlObjClass.Synonym;
                case 25:
                    return SqlObjClass.Route;
                case 26:
                    return SqlObjClass.Schema;
                case 27:
                    return SqlObjClass.Service;
                case 28:
                    return SqlObjClass.Unknown;
                case 29:
                    return SqlObjClass.XmlSchemaCollection;
                case 30:
                    return SqlObjClass.Unknown;
                case 31:
                    return SqlObjClass.Unknown;
                case 32:
                    return SqlObjClass.Login;
            }
            return 0;
        }

        /// <summary>
        /// Script create statement for target object
        /// </summary>
        /// <param name="script">generated script</param>
        /// <returns></returns>
        public static bool ScriptCreate(SqlObject obj, out string script)
        {
            // Commented objects, which carry bodies, take the name-rewriting path. Other objects
            // are scripted directly, with a single option override, and their result is returned
            // as is.
            script = string.Empty;
            SqlCommentedObject cmmntdObj = obj as SqlCommentedObject;
            if (cmmntdObj != null)
            {
                // Base name-handling parameters: include the object's own owner and name,
                // square-bracket delimited on both parts. BodiesHelper then adapts them for sync.
                ObjectNameHandlingParameters parametrs = new ObjectNameHandlingParameters();
                parametrs.Including = IncludingType.Include;
                parametrs.Delimiter = QuoteType.SquareBracket;
                parametrs.Rule = DelimitingRule.DelimitBoth;
                parametrs.ObjectOwnerSchema = obj.Owner;
                parametrs.ObjectName = obj.Name;

                ObjectNameHandlingParameters parametrsForAllObjects = BodiesHelper.GetObjectNameHandlingParamsForSync(obj, parametrs);
                // When CheckForExistence is on, single quotes in the name are doubled, e.g. O'Hara
                // becomes O''Hara, which matches the quoting used inside SQL string literals.
                parametrsForAllObjects.ObjectName = obj.Formater.Options.CheckForExistence
                    ? parametrsForAllObjects.ObjectName.Replace("'", "''")
                    : parametrsForAllObjects.ObjectName;
                Dictionary<int, string> memoryBodies = new Dictionary<int, string>();
                // For objects with more than one body, each body numbered above 1 is rewritten in
                // place before scripting. Its original text is first saved in memoryBodies under
                // its body number, and a body is saved only once, so its original is not
                // overwritten. A rewrite that throws leaves that body unchanged.
                if (cmmntdObj.Bodies.Count > 1)
                {
                    foreach (int bodyNumber in cmmntdObj.Bodies.AsIDictionary.Keys)
                    {
                        SqlBody body = cmmntdObj.Bodies.AsIDictionary[bodyNumber] as SqlBody;
                        if (body.Number > 1 && !memoryBodies.ContainsKey(bodyNumber))
                        {
                            memoryBodies.Add(bodyNumber, body.Body);
                            try
                            {
                                body.Body = ServerParser.ScriptTools.HandleObjectNames(body.Body, parametrsForAllObjects, obj.Formater.Options.AddWithEncryption);
                            }
                            catch (Exception)
                            {
                                //forg all exceptionsssss
                            }
                        }
                    }
                }
                // Ignoring of comments and whitespace is switched off while the object is scripted
                // and restored afterwards. Comments are cut later only when the restored options
                // ask for that in sync scripts.
                bool oldIgnoreComments = obj.Formater.Options.IgnoreComments;
                bool oldIgnoreSpace = obj.Formater.Options.IgnoreSpace;
                obj.Formater.Options.IgnoreComments = false;
                obj.Formater.Options.IgnoreSpace = false;
                obj.ScriptCreate(out script);
                obj.Formater.Options.IgnoreComments = oldIgnoreComments;
                obj.Formater.Options.IgnoreSpace = oldIgnoreSpace;
                // Puts the saved original bodies back, so later uses of the object see the text as
                // it was before the rewrite.
                if (memoryBodies.Count > 0)
                {
                    foreach (int bodyNumberK in memoryBodies.Keys)
                    {
                        if (cmmntdObj.Bodies.AsIDictionary.Contains(bodyNumberK))
                        {
                            SqlBody body = (cmmntdObj.Bodies.AsIDictionary[bodyNumberK]) as SqlBody;
                            if (body != null) body.Body = memoryBodies[bodyNumberK];
                        }
                    }
                }
                if (obj.Formater.Options.IgnoreComments && obj.Formater.Options.ScriptType == ObjectScriptType.Sync)
                {
                    // The comment syntax level comes from the object's database server version, or
                    // from Sql2005 when the object has no database.
                    script = BodiesHelper.CutComments(script, BodiesHelper.CommentsCompatibilityLevel(obj.Db != null ? obj.Db.ServerVersion : (int)ScriptCompatibilityLevel.Sql2005));
                }
                try
                {
                    // Final name rewrite over the whole script. If it throws, the script is
                    // returned as scripted and the method still reports true.
                    script = ServerParser.ScriptTools.HandleObjectNames(script, parametrsForAllObjects, obj.Formater.Options.AddWithEncryption);
                }
                catch (Exception)
                {
                    //forg all exceptionsssss
                }
                return true;
            }
            // Non-commented objects are scripted directly. IgnoreFileGroups is saved because it is
            // overridden for fulltext catalogs and must be restored after the call.
            bool oldIgnoreFileGroups = obj.Formater.Options.IgnoreFileGroups;
            if (obj.ObjectClass == SqlObjClass.FulltextCatalog)
            {
                // enforce DEFAULT FILEGROUP scripting
                obj.Formater.Options.IgnoreFileGroups = false;
            }
            // The object's own return value is passed through here, whereas the commented path
            // always returns true.
            bool value = obj.ScriptCreate(out script);
            obj.Formater.Options.IgnoreFileGroups = oldIgnoreFileGroups;
            return value;
        }

        /// <summary>
        /// Script create statement for target object
        /// </summary>
        /// <param name="script">generated script</param>
        /// <returns></returns>
        public static bool ScriptCreate(SqlObject obj, StreamWriter script)
        {
            // Stream variant. For commented objects the script is produced as a string first, so
            // object names can be rewritten before anything is written; it is then written and
            // flushed.
            bool isCommentedObject = obj as SqlCommentedObject != null;
            if (isCommentedObject)
            {
                string scriptContent = string.Empty;
                ObjectNameHandlingParameters parametrs = new ObjectNameHandlingParameters();
                parametrs.Including = IncludingType.Include;
                parametrs.Delimiter = QuoteType.SquareBracket;
                parametrs.Rule = DelimitingRule.DelimitBoth;
                parametrs.ObjectOwnerSchema = obj.Owner;
                parametrs.ObjectName = obj.Name;
                obj.ScriptCreate(out scriptContent);
                ObjectNameHandlingParameters parametrsForAllObjects = BodiesHelper.GetObjectNameHandlingParamsForSync(obj, parametrs);
                parametrsForAllObjects.ObjectName = obj.Formater.Options.CheckForExistence
                    ? parametrsForAllObjects.ObjectName.Replace("'", "''")
                    : parametrsForAllObjects.ObjectName;

                SqlTrigger triggerObj = obj as SqlTrigger;
                // Triggers also rewrite their parent's owner and name, using a second parameter
                // set built from triggerObj.Parent; other objects rewrite only their own name. A
                // rewrite that throws keeps the text as scripted.
                if (obj.ObjectClass == SqlObjClass.Trigger && triggerObj != null)
                {
                    try
                    {
                        ObjectNameHandlingParameters parametrsForTriggerParent = new ObjectNameHandlingParameters();
                        parametrsForTriggerParent.Including = IncludingType.Include;
                        parametrsForTriggerParent.Delimiter = QuoteType.SquareBracket;
                        parametrsForTriggerParent.Rule = DelimitingRule.DelimitBoth;
                        parametrsForTriggerParent.ObjectOwnerSchema = triggerObj.Parent.Owner;
                        parametrsForTriggerParent.ObjectName = triggerObj.Parent.Name;
                        scriptContent = ServerParser.ScriptTools.HandleObjectNames(scriptContent, parametrsForAllObjects, parametrsForTriggerParent,
                                                                                      obj.Formater.Options.AddWithEncryption, true);
                    }
                    catch (Exception)
                    {
                        //forg all exceptionsssss
                    }
                }
                else
                {
                    try
                    {
                        scriptContent = ServerParser.ScriptTools.HandleObjectNames(scriptContent, parametrsForAllObjects, obj.Formater.Options.AddWithEncryption);
                    }
                    catch (Exception)
                    {
                        //forg all exceptionsssss
                    }
                }

                script.Write(scriptContent);
                script.Flush();
                return true;
            }
            bool oldIgnoreFileGroups = obj.Formater.Options.IgnoreFileGroups;
            if (obj.ObjectClass == SqlObjClass.FulltextCatalog)
            {
                // enforce DEFAULT FILEGROUP scripting
                obj.Formater.Options.IgnoreFileGroups = false;
            }
            // The writer is flushed before the options are restored, so callers reading the
            // underlying stream see the text.
            bool value = obj.ScriptCreate(script);
            script.Flush();
            obj.Formater.Options.IgnoreFileGroups = oldIgnoreFileGroups;
            return value;
        }

        /// <summary>
        /// Script create statement for target body
        /// </summary>
        /// <param name="obj">body for script</param>
        /// <param name="parent">body parent</param>
        /// <param name="script">generated script</param>
        /// <returns></returns>
        public static bool ScriptCreate(SqlBody obj, ISqlObject parent, StreamWriter script)
        {
            // Body variant: the owner comes from the parent object and the name from the body. If
            // name rewriting throws, the raw body text is written instead.
            string scriptContent = string.Empty;
            ObjectNameHandlingParameters parametrs = new ObjectNameHandlingParameters();
            parametrs.Including = IncludingType.Include;
            parametrs.Delimiter = QuoteType.SquareBracket;
            parametrs.Rule = DelimitingRule.DelimitBoth;
            parametrs.ObjectOwnerSchema = parent.Owner;
            parametrs.ObjectName = obj.Name;
            try
            {
                scriptContent = ServerParser.ScriptTools.HandleObjectNames(obj.Body,
                    BodiesHelper.GetObjectNameHandlingParamsForSync(obj.Parent, parametrs), obj.Formater.Options.AddWithEncryption);
            }
            catch (Exception)
            {
                scriptContent = obj.Body;
            }
            script.Write(scriptContent);
            script.Flush();
            return true;
        }

        /// <summary>
        /// Stream adapter over the string version: the before and after parts are written to their
        /// own writers, before first, and the result is passed through.
        /// </summary>
        public override bool Synchronize(StreamWriter before, StreamWriter after)
        {
            string beforeScript;
            string afterScript;
            bool result = Synchronize(out beforeScript, out afterScript);
            before.Write(beforeScript);
            after.Write(afterScript);
            return result;
        }

        /// <summary>
        /// Building synchronization script by flags
        /// </summary>
        /// <param name="before">Drop and preparation statements</param>
        /// <param name="after">Create and alter statements</param>
        /// <returns></returns>
        public virtual bool Synchronize(out string before, out string after)
        {
            // before1 collects the schema-transfer and rename statements, which are prepended to
            // before at the end. The destination fields hold the destination's identity so it can
            // be restored after the temporary rename.
            string before1 = "";
            string destinationOwner = "";
            string destinationMappedOwner = "";
            string destinationName = "";

            bool reformatedName = false;

            before = "";
            after = "";

            // For table types, the inner table object is given the type's own Order on each side,
            // so both carry the same order.
            if (SqlObjectCore1 != null && SqlObjectCore1 is Sql2008Type)
            {
                Sql2008Type castObj = SqlObjectCore1 as Sql2008Type;
                if (castObj.TableTypeObject != null)
                {
                    castObj.TableTypeObject.Order = SqlObjectCore1.Order;
                }
            }

            if (SqlObjectCore2 != null && SqlObjectCore2 is Sql2008Type)
            {
                Sql2008Type castObj = SqlObjectCore2 as Sql2008Type;
                if (castObj.TableTypeObject != null)
                {
                    castObj.TableTypeObject.Order = SqlObjectCore2.Order;
                }
            }

            // When the warning detector rejects the object, the method reports success with both
            // scripts empty.
            if (!WarningDetector.DetectWarnings(this))
                return true;

            // Check if we need to RENAME or just change OWNER
            if (Different ||
                (InBoth && String.Compare(SqlObjectSource.Name, SqlObjectDestination.Name, StringComparison.Ordinal) != 0))
            {
                // Rename and owner handling applies to pairs that differ, or whose source and
                // destination names differ ordinally. It runs only when nothing forces a drop or
                // create, the object will not be recreated, name/owner checking is enabled and
                // both sides exist.
                if (!EnforceDrop &&
                    !EnforceCreate &&
                    !AlterHelper.IsNotTexturalAndWillBeRecreated(this) &&
                    CurrentProject.Options.CheckDifferencesInNameOwner && InBoth)
                {
                    // A source without a positive Order takes the destination's Order, so the
                    // renamed object sorts where the existing one does.
                    if (SqlObjectSource.Order <= 0)
                    {
                        SqlObjectSource.Order = SqlObjectDestination.Order;
                    }
                    // The destination's owner, mapped owner and name are saved here and restored
                    // near the end of the method.
                    destinationOwner = SqlObjectDestination.Owner;
                    destinationMappedOwner = SqlObjectDestination.MappedOwner;
                    destinationName = SqlObjectDestination.Name;
                    // The schema transfer is generated before the rename because
                    // GenerateRenameScriptForObject addresses the object under the source owner
                    // with the old destination name, which is where it lives after the transfer.
                    string alterscript = this.GenerateAlterSchemaScriptForObject(SqlObjectSource, SqlObjectDestination);

                    if(!string.IsNullOrEmpty(alterscript))
                    {
                        before1 += alterscript;
                    }
                    
                    string script = GenerateRenameScriptForObject(SqlObjectSource,
                                                               SqlObjectDestination);

                    if(!string.IsNullOrEmpty(script))
                    {
                        before1 += script;
                    }

                    // The destination is then made to look like the source, taking its schema,
                    // mapped owner and name, so the drop, create and alter scripting below targets
                    // the renamed object. reformatedName triggers the restore.
                    if (SqlObjectDestination is ISql2005SchemaScopedObject)
                    {
                        (SqlObjectDestination as ISql2005SchemaScopedObject).Schema =
                            (SqlObjectSource as ISql2005SchemaScopedObject).Schema;
                        (SqlObjectSource as ISql2005SchemaScopedObject).MappedOwner = (SqlObjectSource as ISql2005SchemaScopedObject).
                            SchemaName;
                        (SqlObjectDestination as ISql2005SchemaScopedObject).MappedOwner = (SqlObjectSource as ISql2005SchemaScopedObject).
                            SchemaName;
                    }
                    else
                    {
                        // Objects that are not schema scoped get the source owner, in one chained
                        // assignment, both as the destination owner and as the source's mapped
                        // owner.
                        SqlObjectSource.MappedOwner = SqlObjectDestination.Owner = SqlObjectSource.Owner;
                    }
                    SqlObjectDestination.Name = SqlObjectSource.Name;
                    reformatedName = true;
                }
            }

            // When owners are managed in a mode other than include, an object owned by neither dbo
            // nor the destination's current user gets an ExcludeOwnersMayFail warning. The object
            // checked is the destination for destination-only pairs and the source otherwise.
            if (CurrentProject.Options.StructureSynchronizationOwners.ManageOwners
                && CurrentProject.Options.StructureSynchronizationOwners.OwnersIncludingType != IncludingOwners.Include)
            {
                SqlObject aObj = null;
                if (InDestinationOnly)
                {
                    aObj = SqlObjectDestination;
                }
                else if (InSource)
                {
                    aObj = SqlObjectSource;
                }
                if (aObj.Owner != "dbo" &&
                    aObj.Owner != CurrentProject.DestinationDatabase.CurrentUser)
                {
                    CurrentProject.Warnings.Add(WarningType.ExcludeOwnersMayFail, aObj.QualifiedName, aObj);
                }
            }

            // XML unbinding statements are kept separate and end up around everything else:
            // beforeXml is prepended to before and afterXml is appended to after.
            string beforeXml = string.Empty;
            string afterXml = string.Empty;

            // Dependent actions are scripted first. If none of them needs further processing, the
            // method returns here with only the drops collected so far and skips the object's own
            // drop, create and alter.
            if (DependentActions.List.Count > 0)
            {
                bool needAdditionalProcessing = false;
                foreach (ScriptAction action in DependentActions.List.Values)
                {
                    switch (action.ActionType)
                    {
                        case ScriptActionType.Drop:
                            // A column drop goes through its table. The source table is used when
                            // the table exists on the source side, otherwise the destination one,
                            // and CheckForExistence is forced on for the column's drop and then
                            // restored. Tables absent from the destination are skipped.
                            if (action.SubObject is SqlColumn)
                            {
                                needAdditionalProcessing = true;
                                CatalogTable t = action.ScriptObject as CatalogTable;
                                if (t == null || !t.InDestination)
                                {
                                    continue;
                                }
                                SqlTable dropTable = t.InSource ? t.TableSource : t.TableDestination;
                                bool exiteOld = action.SubObject.Formater.Options.CheckForExistence;
                                action.SubObject.Formater.Options.CheckForExistence = true;
                                before += ColumnsAlterHelper.SyncScriptDrop(dropTable, action.SubObject as SqlColumn);
                                action.SubObject.Formater.Options.CheckForExistence = exiteOld;
                            }
                            else
                            {
                                // Other drops use the sub-object when there is one, otherwise the
                                // script object; these drops do not by themselves require further
                                // processing.
                                if (action.SubObject != null)
                                {
                                    string aTmpScript = "";
                                    action.SubObject.ScriptDrop(out aTmpScript);
                                    before += aTmpScript;
                                }
                                else if (action.SqlScriptObject != null)
                                {
                                    string aTmpScript = "";
                                    action.SqlScriptObject.ScriptDrop(out aTmpScript);
                                    before += aTmpScript;
                                }
                            }
                            break;
                        case ScriptActionType.Unbind:
                            // For an XML schema collection present on both sides, every
                            // destination table column bound to it by collection id is detached in
                            // before and bound again in after.
                            if (objectClass == SqlObjClass.XmlSchemaCollection)
                            {
                                needAdditionalProcessing = true;
                                if (InBoth)
                                {
                                    Sql2005XmlSchemaCollection collection = SqlObjectDestination as Sql2005XmlSchemaCollection;
                                    if (action.SqlScriptObject != null && action.ScriptObject != null && collection != null)
                                    {
                                        CatalogTable aCatalogTable = action.ScriptObject as CatalogTable;
                                        if (aCatalogTable != null && aCatalogTable.InBoth)
                                        {
                                            SqlTable aSqlTable = aCatalogTable.TableDestination;
                                            if (aSqlTable != null)
                                            {
                                                List<Sql2005Column> changedColumns = new List<Sql2005Column>();
                                                foreach (SqlColumn column in aSqlTable.Columns)
                                                {
                                                    Sql2005Column xmlColumn = column as Sql2005Column;
                                                    if (xmlColumn != null &&
                                                        xmlColumn.XmlCollectionId == collection.Id)
                                                    {
                                                        changedColumns.Add(xmlColumn);
                                                    }
                                                }
                                                if (changedColumns.Count > 0)
                                                {
                                                    foreach (Sql2005Column changedColumn in changedColumns)
                                                    {
                                                        // The collection name is blanked while the before
                                                        // statements are built and restored before the after
                                                        // statements are built, so the two ALTER COLUMN
                                                        // definitions differ in that binding. An XML index
                                                        // found on the same column id is dropped first.
                                                        string xmlCollectionToDropFromColumn =
                                                            changedColumn.XmlCollectionName;
                                                        changedColumn.XmlCollectionName = string.Empty;
                                                        Sql2005XmlIndex xmlIndex = null;
                                                        foreach (Sql2005XmlIndex xmlIndexT in (aSqlTable as Sql2005Table).XmlIndexes)
                                                        {
                                                            if (xmlIndexT.ColumnId == changedColumn.ColumnId)
                                                            {
                                                                xmlIndex = xmlIndexT;
                                                                break;
                                                            }
                                                        }
                                                        if (xmlIndex != null)
                                                        {
                                                            // Each DROP INDEX and ALTER COLUMN is guarded by the
                                                            // object's ExistsStatement and ends with the column
                                                            // formatter's delimiter.
                                                            beforeXml += string.Format(CultureInfo.InvariantCulture,
                                                                                     "IF ({0})\r\n",
                                                                                     xmlIndex.ExistsStatement);
                                                            beforeXml += string.Format(CultureInfo.InvariantCulture,
                                                                         "\tDROP INDEX {0} ON {1}{2}",
                                                                         ((SqlConstraint)xmlIndex).QualifiedName,
                                                                         aSqlTable.QualifiedName, changedColumn.Formater.Delimiter);
                                                        }
                                                        beforeXml += string.Format(CultureInfo.InvariantCulture,
                                                                         "IF ({0})\r\n", aSqlTable.ExistsStatement);

                                                        beforeXml += string.Format(CultureInfo.InvariantCulture,
                                                                            "\tALTER TABLE {0}\r\n\tALTER COLUMN {1}{2}",
                                                                            aSqlTable.QualifiedName, changedColumn.Definition, changedColumn.Formater.Delimiter);

                                                        //return Xml schema to ican
                                                        changedColumn.XmlCollectionName =
                                                            xmlCollectionToDropFromColumn;
                                                        // The rebinding is written only when the table is
                                                        // neither fully recreated nor forced to drop.
                                                        if (!aCatalogTable.NeedFullRecreate && !aCatalogTable.EnforceDrop)
                                                        {
                                                            afterXml += string.Format(CultureInfo.InvariantCulture,
                                                                         "IF ({0})\r\n", aSqlTable.ExistsStatement);
                                                            afterXml += string.Format(CultureInfo.InvariantCulture,
                                             "ALTER TABLE {0}\r\n\tALTER COLUMN {1}{2}",
                                             aSqlTable.QualifiedName, changedColumn.Definition, changedColumn.Formater.Delimiter);


                                                            if (xmlIndex != null)
                                                            {
                                                                // The index is recreated inside IF NOT (exists)
                                                                // BEGIN ... END. Delimiters, PRINT statements and
                                                                // comments are suppressed so that only the CREATE
                                                                // lands in that block, and the three options are
                                                                // restored afterwards.
                                                                afterXml += string.Format(CultureInfo.InvariantCulture,
                                                                       "IF NOT ({0})\r\nBEGIN\r\n", xmlIndex.ExistsStatement);
                                                                string indexDDL = string.Empty;
                                                                bool useBlankDelimiter =
                                                                    xmlIndex.Formater.Options.UseBlankDelimiter;
                                                                bool suppressPrintStatements = xmlIndex.Formater.Options.SuppressPrintStatements;
                                                                bool suppressComments = xmlIndex.Formater.Options.SuppressComments;
                                                                xmlIndex.Formater.Options.UseBlankDelimiter = true;
                                                                xmlIndex.Formater.Options.SuppressPrintStatements = true;
                                                                xmlIndex.Formater.Options.SuppressComments = true;
                                                                xmlIndex.ScriptCreate(out indexDDL);
                                                                xmlIndex.Formater.Options.UseBlankDelimiter =
                                                                    useBlankDelimiter;
                                                                xmlIndex.Formater.Options.SuppressComments = suppressComments;
                                                                xmlIndex.Formater.Options.SuppressPrintStatements = suppressPrintStatements;
                                                                afterXml += indexDDL;
                                                                afterXml += string.Format(CultureInfo.InvariantCulture,
                                                                                        "END\r\nGO\r\n");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Other classes unbind dependent schema-bound objects through
                                // UnbindSchemaBindingObject, which may set
                                // needAdditionalProcessing.
                                UnbindSchemaBindingObject(action, ref before, ref after, ref needAdditionalProcessing);
                            }
                            break;
                        case ScriptActionType.Create:
                            // A create action counts only when it carries a script object and no
                            // sub-object. That object is created with CheckForExistence forced on,
                            // and the result is appended to after.
                            if (action.SubObject == null && action.SqlScriptObject != null)
                            {
                                needAdditionalProcessing = true;
                                string aTmpScript = "";
                                bool currentOption = action.SqlScriptObject.Formater.Options.CheckForExistence;
                                action.SqlScriptObject.Formater.Options.CheckForExistence = true;
                                ScriptCreate(action.SqlScriptObject, out aTmpScript);
                                action.SqlScriptObject.Formater.Options.CheckForExistence = currentOption;
                                after += aTmpScript;
                            }
                            break;
                    }
                }
                if (!needAdditionalProcessing)
                    return true;
            }

            // The project's script compatibility is saved here and written back just before the
            // final return.
            ScriptCompatibilityLevel oldScriptLevel = CurrentProject.Options.ScriptCompatibility;

            string before2 = string.Empty;
            string after1 = string.Empty;
            // The object itself is dropped when it is destination-only, forced to drop, or needs
            // recreation.
            if (InDestinationOnly || (InDestination && (EnforceDrop || NeedRecreate)))
            {
                // Schema drops on destinations at version 90 or above, or on Azure, are reported
                // as DroppingSchema warnings before the drop is scripted.
                if (CurrentProject.DestinationDatabase.DbVersion >= 90 ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    Sql2005Schema aSchema = SqlObjectDestination as Sql2005Schema;
                    if (aSchema != null)
                    {
                        CurrentProject.Warnings.Add(WarningType.DroppingSchema,
                                                    aSchema.QualifiedName, aSchema);
                    }
                }
                // The encryption state is read inside a try block: any exception leaves
                // isEncripted false, and the drop proceeds as for a plain object.
                bool isEncripted = false;
                try
                {
                    var asCommentedObject = SqlObjectDestination as SqlCommentedObject;
                    if (asCommentedObject != null)
                    {
                        isEncripted = asCommentedObject.IsEncripted;
                    }
                }
                catch
                {
                    //nothing do it
                }

                if (!isEncripted)
                {
                    //Unbinding sonce object use drop that can't drop binded objects
                    bool oldSettingsForIgnoreIndexes = SqlObjectDestination.Formater.Options.IgnoreIndexes;
                    bool oldSettingsForIgnoreStatistics = SqlObjectDestination.Formater.Options.IgnoreStatistics;

                    // After unbinding, the destination is dropped without its indexes and
                    // statistics, and then both options are restored.
                    if (isUnbinded)
                    {
                        SqlObjectDestination.Formater.Options.IgnoreIndexes = true;
                        SqlObjectDestination.Formater.Options.IgnoreStatistics = true;
                    }
                    SqlObjectDestination.ScriptDrop(out before2);

                    SqlObjectDestination.Formater.Options.IgnoreIndexes = oldSettingsForIgnoreIndexes;
                    SqlObjectDestination.Formater.Options.IgnoreStatistics = oldSettingsForIgnoreStatistics;
                }
                else if (!CurrentProject.Options.TreatEncryptedObjectsAsDifferent || UseDecry(SqlObjectDestination))
                {
                    // Encrypted destinations are dropped only when encrypted objects are not
                    // treated as different or when decryption is available.
                    SqlObjectDestination.ScriptDrop(out before2);
                }
                before += before2;
            }

            // Create branch. EnforceCreate switches the project to mapped owners for the create,
            // and UseMappedOwners is set to false afterwards whatever its earlier value was.
            if (InSourceOnly || (InSource && (EnforceCreate || NeedRecreate)))
            {
                SqlCommentedObject sourceCommented = SqlObjectSource as SqlCommentedObject;
                if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    if (SqlObjectSource is ISql2005AssemblyModule)
                    {
                        //Don't script because Azure don't support it, we have already knoiws about it for SD
                        return true;
                    }
                }
                bool trimUserSid = false;
                if (SqlObjectSource.ObjectClass == SqlObjClass.User)
                {
                    var asSqlUser = SqlObjectSource as Sql2005User;

                    if (asSqlUser != null &&
                        (asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser ||
                         asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser) &&
                        (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                         CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12))
                    {
                        CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure,
                                       SqlObjectSource.QualifiedName, SqlObjectSource);
                        trimUserSid = true;
                    }
                    else
                    {
                        CurrentProject.Warnings.Add(WarningType.CreateUserWarning,
                            SqlObjectSource.QualifiedName, SqlObjectSource);
                    }
                }

                if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole &&
                   CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
                    CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword,
                                                    SqlObjectSource.QualifiedName, SqlObjectSource);
                }

                if (EnforceCreate)
                {
                    CurrentProject.Options.UseMappedOwners = true;
                }

                if (!trimUserSid)
                {
                    // Sources that are not commented, have no body, or have an unencrypted body
                    // are always scripted. Encrypted ones are scripted only under a similar
                    // decryption rule that uses the static CoreProject.UseDecry.
                    if (sourceCommented == null || sourceCommented.Body == null || !sourceCommented.Body.IsEncrypted)
                    {
                        ScriptCreate(SqlObjectSource, out after1);
                    }
                    else
                    {
                        if (!CurrentProject.Options.TreatEncryptedObjectsAsDifferent || CoreProject.UseDecry)
                        {
                            ScriptCreate(SqlObjectSource, out after1);
                        }
                    }
                }

                after += after1;
                CurrentProject.Options.UseMappedOwners = false;
            }

            // Check if alter is needed
            if (Different && !EnforceDrop && !EnforceCreate && !NeedRecreate)
            {
                // Mapped owners are used while the alter is scripted and are reset to false on the
                // normal exits below.
                CurrentProject.Options.UseMappedOwners = true;
                if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                    CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    if (SqlObjectSource is ISql2005AssemblyModule)
                    {
                        //Don't script because Azure don't support it, we have already knoiws about it for SD
                        return true;
                    }
                }

                // enc is read from the source when it is a commented object, otherwise from the
                // destination, and gates ScriptAlter the way encryption gates the drop and create.
                bool enc = false;
                SqlCommentedObject sourceCommented =
                    SqlObjectSource as SqlCommentedObject;
                SqlCommentedObject destinationCommented =
                    SqlObjectDestination as SqlCommentedObject;
                if (sourceCommented != null)
                {
                    enc = sourceCommented.IsEncripted;
                }
                else if (destinationCommented != null)
                {
                    enc = destinationCommented.IsEncripted;
                }

                // On destinations at version 90 or later, an encrypted source body without 2005
                // decryption adds both a sync warning and a dependency warning. An encrypted
                // destination adds only the dependency warning, and only when the source is
                // missing or its body is not encrypted.
                if (CurrentProject.DestinationDatabase.DbVersion >= 90)
                {
                    if (sourceCommented != null &&
                        sourceCommented.Body != null &&
                        sourceCommented.Body.IsEncrypted &&
                        !CurrentProject.Database1.Catalog.UseDecry2005)
                    {
                        CurrentProject.Warnings.Add(WarningType.CannotSyncEncrypted2005,
                                        sourceCommented.ObjectClassName, sourceCommented.QualifiedName, sourceCommented);
                        CurrentProject.Warnings.Add(WarningType.CannotInvestigateDepsForEncrypted2005,
                                                    sourceCommented.ObjectClassName, sourceCommented.QualifiedName, sourceCommented);
                    }
                    if (destinationCommented != null &&
                        destinationCommented.Body != null &&
                        destinationCommented.Body.IsEncrypted &&
                        !CurrentProject.Database2.Catalog.UseDecry2005)
                    {
                        if (sourceCommented == null ||
                            (sourceCommented != null && sourceCommented.Body != null && !sourceCommented.Body.IsEncrypted))
                        {
                            CurrentProject.Warnings.Add(WarningType.CannotInvestigateDepsForEncrypted2005,
                                                    destinationCommented.ObjectClassName, destinationCommented.QualifiedName, destinationCommented);
                        }
                    }
                }

                if (SqlObjectSource.ObjectClass == SqlObjClass.User)
                {
                    var asSqlUser = SqlObjectSource as Sql2005User;

                    if (asSqlUser != null &&
                        (asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser ||
                         asSqlUser.UserTypeCode == Sql2005UserType.CertificateMappedUser) &&
                        (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
                         CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12))
                    {
                        CurrentProject.Warnings.Add(WarningType.UserWithCertificateIsNotSupportedInAzure,
                            SqlObjectSource.QualifiedName, SqlObjectSource);
                    }
                    else
                    {
                        CurrentProject.Warnings.Add(WarningType.CreateUserWarning,
                            SqlObjectSource.QualifiedName, SqlObjectSource);
                    }
                }

                if (SqlObjectSource.ObjectClass == SqlObjClass.AppRole &&
                   CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzure &&
                   CurrentProject.DestinationDatabase.DbVersion != (int)ScriptCompatibilityLevel.SqlAzureV12)
                {
                    CurrentProject.Warnings.Add(WarningType.AppRoleWithDefaultPassword,
                                                    SqlObjectSource.QualifiedName, SqlObjectSource);
                }

                DiffCode[] flags = Diff.Get();

                // When the owner is the only difference, server-scoped objects and fulltext
                // catalogs are handled by an authorization change alone. The method then returns
                // at once with that script appended to after, skipping the steps below.
                if (flags.Length == 1 && flags[0] == CatalogObjects.DiffCode.Owner)
                {
                    if (SqlObjectSource is Sql2005ServerScopedObject)
                    {
                        AlterAuthorization(SqlObjectSource, SqlObjectDestination, out string str);
                        after += str;
                        CurrentProject.Options.UseMappedOwners = false;
                        return true;
                    }
                    else if (SqlObjectSource.ObjectClass == SqlObjClass.FulltextCatalog)
                    {
                        AlterAuthorization(SqlObjectSource, SqlObjectDestination, out string str);
                        after += str;
                        CurrentProject.Options.UseMappedOwners = false;
                        return true;
                    }
                }

                if (!enc)
                {
                    // The alter script is generated under the same encryption rule, and its before
                    // and after parts are appended to what the dependent actions produced.
                    ScriptAlter(out before2, out after1);
                }
                else if (!CurrentProject.Options.TreatEncryptedObjectsAsDifferent || CoreProject.UseDecry)
                {
                    ScriptAlter(out before2, out after1);
                }
                before += before2;
                after += after1;
                CurrentProject.Options.UseMappedOwners = false;
            }

            // XML unbinding wraps the result: its before statements run first and its after
            // statements run last.
            before = beforeXml + before;
            after += afterXml;

            // Revert changed options
            if (reformatedName)
            {
                // Undoes the temporary rename by restoring the destination's mapped owner, owner
                // and name. At levels above Sql2000, a table is reattached to the schema named by
                // its original owner, looked up in the destination catalog, and then RebuildKey is
                // called on the restored object.
                if (InBoth)
                {
                    SqlObjectDestination.MappedOwner = destinationMappedOwner;
                    SqlObjectDestination.Owner = destinationOwner;
                    SqlObjectDestination.Name = destinationName;
                    if ((int)CurrentProject.SynchronizeCompatibilityLevel > (int)ScriptCompatibilityLevel.Sql2000)
                    {
                        var sch = CurrentProject.DestinationDatabase.Catalog
                                    .GetObject(SqlObjClass.Schema, destinationOwner,
                                    CurrentProject.Options.IgnoreCaseInNames) as Sql2005Schema;
                        var sqlTable = SqlObjectDestination as Sql2005Table;
                        if (sch != null && sqlTable != null)
                        {
                            sqlTable.Schema = sch;
                        }
                    }
                    SqlObjectDestination.RebuildKey();
                }
                // Schema-transfer and rename statements are placed ahead of everything else, so
                // the statements that follow can address the object by its new name.
                before = before1 + before;
            }

            CurrentProject.Options.ScriptCompatibility = oldScriptLevel;

            return true;
        }

        ///<summary>Delegate of the Difference Detector</summary>
        protected event DelegateOnDetectDifferences differenceDetector;

        /// <summary>
        /// Defines an event which will generate the
        /// alter scripts for objects
        /// </summary>
        protected event DelegateOnGenerateAlterScript GenerateAlterScript;

        ///<summary>Initialization of alter script generator</summary>
        protected void InitAlterScriptGenerator()
        {
            // The alter generator is created per instance from this object, while the difference
            // detector below is chosen by object class alone.
            GenerateAlterScript = AlterHelper.CreateAlterScriptHelper(this);
        }

        ///<summary>Initialization of difference detector</summary>
        protected void InitDifferenceDetector()
        {
            differenceDetector = DifferenceDetector.CreateDifferenceDetector(ObjectClass);
        }

        ///<summary>Returns main sync script as it should be in output</summary>
        protected virtual string SyncScriptInternal()
        {
            // Builds the script into a memory stream, rewinds the stream and reads it back as a
            // string before closing the writer.
            MemoryStream aInnerStream = new MemoryStream();
            string script;
            StreamWriter objScript = new StreamWriter(aInnerStream);
            BuildSyncScript(objScript);
            aInnerStream.Flush();
            aInnerStream.Seek(0, SeekOrigin.Begin);
            ScriptFormatProvider.MemoryStreamToString(aInnerStream, out script);
            objScript.Close();
            return script;
        }

        /// <summary>
        /// Generates the reverted unbinding statements for the object -
        /// restores the schemabinding
        /// </summary>
        /// <param name="action"></param>
        /// <param name="before"></param>
        /// <param name="after"></param>
        /// <param name="needAdditionalProcessing"></param>
        protected void UnbindSchemaBindingObject(ScriptAction action, ref string before, ref string after, ref bool needAdditionalProcessing)
        {
            // A bound sub-object is dropped into before and, when this pair is Equal or Different,
            // recreated into after.
            SqlBoundObject obj = action.SubObject as SqlBoundObject;
            if (obj != null)
            {
                string tmpScript = "";
                obj.ScriptDrop(out tmpScript);
                before += tmpScript;
                if (Equal || Different)
                {
                    obj.ScriptCreate(out tmpScript);
                    after += tmpScript;
                }
            }
            else if (action.ScriptObject != null && action.SqlScriptObject != null)
            {
                // Views and functions are unbound by scripting their ALTER again with WITH
                // SCHEMABINDING removed. This is skipped for objects that are destination-only and
                // included in the sync script, and for objects forced to drop.
                if (action.SqlScriptObject.ObjectClass == SqlObjClass.View ||
                    action.SqlScriptObject.ObjectClass == SqlObjClass.Function)
                {
                    SqlCommentedObject aSO = action.SqlScriptObject as SqlCommentedObject;
                    if (aSO != null)
                    {
                        if (!action.ScriptObject.InDestinationOnly ||
                            !action.ScriptObject.IncludeInSyncScript)
                        {
                            if (!action.ScriptObject.EnforceDrop)
                            {
                                // CheckForExistence is turned off so the ALTER comes out without
                                // an existence guard, and it is restored afterwards. isUnbinded
                                // tells Synchronize to drop the destination without its indexes
                                // and statistics.
                                bool oldOption = aSO.Body.Formater.Options.CheckForExistence;
                                aSO.Body.Formater.Options.CheckForExistence = false;
                                MemoryStream aInnerStream = new MemoryStream();
                                StreamWriter aInnerStreamWriter = new StreamWriter(aInnerStream);
                                aSO.Body.ScriptAlter(aSO.Body, aInnerStreamWriter);
                                aInnerStreamWriter.Flush();
                                aInnerStream.Seek(0, SeekOrigin.Begin);
                                string script = string.Empty;
                                ScriptFormatProvider.MemoryStreamToString(aInnerStream, out script);
                                RemoveSchemaBinding(ref script);
                                isUnbinded = true;
                                aInnerStreamWriter.Close();
                                aSO.Body.Formater.Options.CheckForExistence = oldOption;
                                before += script;
                                // A summary entry records the unbinding under category 1 with
                                // SubOrder 2.
                                Summary summary = new Summary(string.Format(CultureInfo.InvariantCulture,
                                                                            GuiStrings.SummaryUnbindingEx,
                                                                            aSO.Owner, aSO.Name), GuiStrings.SummaryUnbinding,
                                                              aSO, null);
                                summary.SubOrder = 2;
                                CurrentProject.Summaries.Add(summary, 1);

                                // Binding is restored only when the object is equal, or differs in
                                // neither ANSI settings nor body. The restored ALTER is scripted
                                // with error output off and blank delimiters, then wrapped by
                                // EncloseInExecuteSql.
                                if (action.ScriptObject != null &&
                                   (action.ScriptObject.Equal ||
                                   (!action.ScriptObject.Diff.Get(CatalogObjects.DiffCode.ANSI) &&
                                    !action.ScriptObject.Diff.Get(CatalogObjects.DiffCode.Body))))
                                {
                                    oldOption = aSO.Body.Formater.Options.CheckForExistence;
                                    aSO.Body.Formater.Options.CheckForExistence = false;
                                    string tmpScript = string.Empty;
                                    bool oldOption1 = aSO.Body.Formater.Options.IncludeError;
                                    bool oldOption2 = aSO.Body.Formater.Options.UseBlankDelimiter;
                                    aSO.Body.Formater.Options.IncludeError = false;
                                    aSO.Body.Formater.Options.UseBlankDelimiter = true;

                                    aSO.Body.ScriptAlter(aSO.Body, out tmpScript);
                                    tmpScript = aSO.Body.Formater.EncloseInExecuteSql(tmpScript);
                                    aSO.Body.Formater.Options.IncludeError = oldOption1;
                                    aSO.Body.Formater.Options.UseBlankDelimiter = oldOption2;
                                    MemoryStream innerBindStream = new MemoryStream();
                                    aInnerStreamWriter = new StreamWriter(innerBindStream);

                                    // Equal views also get their indexes recreated after
                                    // rebinding, written through a second memory stream and
                                    // appended after the rebinding ALTER.
                                    if (action.ScriptObject.Equal)
                                    {
                                        SqlView view = action.SqlScriptObject as SqlView;

                                        if (view != null && view.Indexes.Count > 0)
                                        {
                                            view.ScriptCreateIndexes(aInnerStreamWriter);
                                        }
                                    }

                                    aInnerStreamWriter.Flush();
                                    innerBindStream.Seek(0, SeekOrigin.Begin);
                                    script = string.Empty;
                                    ScriptFormatProvider.MemoryStreamToString(innerBindStream, out script);
                                    aInnerStreamWriter.Close();


                                    aSO.Body.Formater.Options.CheckForExistence = oldOption;
                                    after += tmpScript + script;

                                    Summary summaryB = new Summary(string.Format(CultureInfo.InvariantCulture,
                                                                                 GuiStrings.SummaryBindingEx,
                                                                                 aSO.Owner, aSO.Name), GuiStrings.SummaryBinding,
                                                                   aSO, null);
                                    summaryB.SubOrder = 2;
                                    CurrentProject.Summaries.Add(summaryB, 1);
                                }
                            }
                        }

                        // Any view or function that is a commented object marks the action as
                        // needing further processing, even when nothing was scripted for it.
                        needAdditionalProcessing = true;
                    }
                }
            }
        }

        internal virtual bool AlterAuthorization(object obj1, object obj2, out string alterScript)
        {
            // String variant. Schema-scoped objects are skipped when the project ignores
            // authorization, while server-scoped objects are always scripted. The text is kept
            // only when the object's own AlterAuthorization reports true, and the method itself
            // always returns true.
            alterScript = "";

            Sql2005SchemaScopedObject sch1 = obj1 as Sql2005SchemaScopedObject;
            if (sch1 != null)
            {
                if (!CurrentProject.Options.IgnoreAuthorization)
                {
                    MemoryStream alterStream = new MemoryStream();
                    StreamWriter alterWriter = new StreamWriter(alterStream, CurrentProject.Options.ScriptEncoding);
                    if (sch1.AlterAuthorization(obj2, alterWriter))
                    {
                        ScriptFormatProvider.MemoryStreamToString(alterStream, out alterScript);
                    }
                    alterWriter.Close();
                }
            }
            else
            {
                Sql2005ServerScopedObject s1 = obj1 as Sql2005ServerScopedObject;

                if (s1 != null)
                {
                    MemoryStream alterStream = new MemoryStream();
                    StreamWriter alterWriter = new StreamWriter(alterStream, CurrentProject.Options.ScriptEncoding);
                    if (s1.AlterAuthorization(alterWriter))
                    {
                        ScriptFormatProvider.MemoryStreamToString(alterStream, out alterScript);
                    }
                    alterWriter.Close();
                }
            }
            return true;
        }

        internal virtual bool AlterAuthorization(object obj1, object obj2, StreamWriter alterScript)
        {
            // Stream variant: tries the schema-scoped interface, then server-scoped objects, then
            // schemas. Any other object returns true without writing anything.
            var sch1 = obj1 as ISql2005SchemaScopedObject;
            if (sch1 != null)
            {
                return sch1.AlterAuthorization(obj2, alterScript);
            }
            var s1 = obj1 as Sql2005ServerScopedObject;
            if (s1 != null)
            {
                return s1.AlterAuthorization(alterScript);
            }
            var sch2 = obj1 as Sql2005Schema;
            return sch2 == null || sch2.AlterAuthorization(alterScript);
        }

        internal void CreateDifferentPermission(StreamWriter script)
        {
            // Runs only when both sides exist. Each source permission with no equal destination
            // permission, as judged by ComparisonHelper.IsPermissionsEqual, is summarised and
            // scripted as a create; the search is a nested loop over both lists.
            if (SqlObject1 != null && SqlObject2 != null)
            {
                foreach (SqlSubObject objPerm in SqlObjectSource.Permissions)
                {
                    bool bFind = false;
                    foreach (SqlSubObject objRSPerm in SqlObjectDestination.Permissions)
                    {
                        //compaire
                        if (ComparisonHelper.IsPermissionsEqual(objPerm, objRSPerm, this))
                        {
                            bFind = true;
                            break;
                        }
                    }
                    //in sourvce and not in target
                    if (!bFind)
                    {
                        SqlPermission perm = objPerm as SqlPermission;

                        if (perm != null)
                        {
                            Summary sum = new Summary(string.Format(CultureInfo.InvariantCulture,
                                                                    GuiStrings.SummaryAddPermissionOnTo,
                                                                    new object[]
                                                                        {
                                                                            SqlObjectSource.ObjectClassName.ToLower(
                                                                                CultureInfo.InvariantCulture),
                                                                            SqlObjectSource.QualifiedName, perm.UserName,
                                                                            perm.PermissionTypeText
                                                                        }),
                                                      ScriptActionType.AddPermissions, SqlObjectSource);
                            CurrentProject.Summaries.Add(sum);
                            sum.UpdateSubOrder();
                            objPerm.ScriptCreate(script);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create subobject of instance
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <param name="collection"></param>
        /// <param name="onCompare"></param>
        internal void CreateInstanceOfSubobject(SqlSubObject obj1, SqlSubObject obj2, Hashtable collection, DelegateOnCompareSubObjects onCompare)
        {
            // The pairing's CollectionKey removes duplicates: when the key is already present, the
            // earlier pairing is kept and the new one is discarded.
            MatchedTablesSubobjects index =
                        new MatchedTablesSubobjects(this, obj1, obj2, onCompare, CurrentProject);
            if (!collection.ContainsKey(index.CollectionKey))
                collection.Add(index.CollectionKey, index);
        }

        internal void DropDifferentPermission(StreamWriter script)
        {
            if (SqlObject1 != null && SqlObject2 != null)
            {
                // Mirror of CreateDifferentPermission: destination permissions with no equal
                // source permission are summarised and dropped. Permissions that are not
                // SqlPermission take part in matching but are never scripted.
                foreach (SqlSubObject objPerm in SqlObjectDestination.Permissions)
                {
                    bool bFind = false;
                    foreach (object objRSPerm in SqlObjectSource.Permissions)
                    {
                        //compaire
                        if (ComparisonHelper.IsPermissionsEqual((SqlSubObject)objRSPerm, objPerm, this))
                        {
                            bFind = true;
                            break;
                        }
                    }
                    //in destination and not in source
                    if (!bFind)
                    {
                        SqlPermission perm = objPerm as SqlPermission;
                        if (perm != null)
                        {
                            Summary sum = new Summary(string.Format(CultureInfo.InvariantCulture,
                                                                    GuiStrings.SummaryDropPermissionOnFor,
                                                                    new object[]
                                                                        {
                                                                            SqlObjectDestination.ObjectClassName.ToLower(
                                                                                CultureInfo.InvariantCulture),
                                                                            SqlObjectDestination.QualifiedName,
                                                                            perm.UserName, perm.PermissionTypeText
                                                                        }),
                                                      ScriptActionType.DropPermissions, SqlObjectDestination);
                            CurrentProject.Summaries.Add(sum);
                            sum.UpdateSubOrder();
                            objPerm.ScriptDrop(script);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Free matched member lists
        /// </summary>
        internal virtual void FreeMatchedMembers()
        {
            // Clears the pairings so MatchMembers can rebuild them; the MatchedMembers flag is not
            // changed here.
            MatchedIndexes.Clear();
        }

        internal void GenerateWarningsForExtendedPropertiesAzure()
        {
            // On Azure destinations, a source that has extended properties, with extended
            // properties not ignored, raises CannotSyncExtPropertiesToAzure.
            if (CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzure ||
               CurrentProject.DestinationDatabase.DbVersion == (int)ScriptCompatibilityLevel.SqlAzureV12)
            {
                if (InSource && SqlObjectSource.ExProperties.Count > 0 && !SqlObjectSource.Formater.Options.IgnoreExtendedProperties)
                {
                    CurrentProject.Warnings.Add(WarningType.CannotSyncExtPropertiesToAzure,
                            SqlObjectSource.QualifiedName, SqlObjectSource);
                }
            }
        }

        /// <summary>
        /// Get member instance type
        /// </summary>
        /// <param name="name"></param>
        /// <param name="obj"></param>
        internal virtual SubObjectsCollection GetMembersCollectionByClassName(string name, SqlObject obj)
        {
            // Only view indexes are known at this level; derived classes may override for other
            // members. Any other class and name returns null, which makes MatchTablesMembers
            // return without pairing.
            if (obj.ObjectClass == SqlObjClass.View && name == "Index")
            {
                SqlView sqlv = obj as SqlView;
                if (sqlv != null)
                {
                    return sqlv.Indexes;
                }
            }

            return null;
        }

        internal static string GetQualifiedName(string owner, string name)
        {
            // The owner is omitted when it is empty or exactly 'dbo', and any part containing a
            // space is passed through SqlHelper.SquareQuoted. For example, ('dbo', 't') gives 't'
            // and ('sales', 't') gives 'sales.t'.
            string aOwner = (IllegalName(owner) ? SqlHelper.SquareQuoted(owner) : owner) + ".";
            return ((!string.IsNullOrEmpty(owner) && !string.Equals(owner, "dbo")) ? aOwner : String.Empty) +
                    (IllegalName(name) ? SqlHelper.SquareQuoted(name) : name);
        }

        /// <summary>
        /// Matching members of catalog objects instance
        /// </summary>
        internal virtual void MatchMembers()
        {
            // Matching runs once per object; the MatchedMembers flag makes later calls return at
            // once.
            if (MatchedMembers) return;

            FreeMatchedMembers();

            MatchTablesMembers(MatchedIndexes, "Index", ComparisonHelper.IsIndexesEqual);
            MatchedMembers = true;

        }

        /// <summary>
        /// Method for matching members of instance
        /// </summary>
        /// <param name="membersCollection"></param>
        /// <param name="collectionClassName"></param>
        internal void MatchTablesMembers(Hashtable membersCollection, string collectionClassName, DelegateOnCompareSubObjects onCompare)
        {
            // Pairs sub-objects from both sides into membersCollection. One-sided objects, and
            // classes without such a collection, produce no pairs.
            if (!InBoth) return;

            SubObjectsCollection coll1 = GetMembersCollectionByClassName(collectionClassName, SqlObject1);
            SubObjectsCollection coll2 = GetMembersCollectionByClassName(collectionClassName, SqlObject2);

            if ((coll1 == null) || (coll2 == null)) return;

            // The Matched flags live on the sub-objects themselves, so they are reset on both
            // sides before a new matching pass.
            foreach (SqlSubObject member in coll1)
                member.Matched = false;
            foreach (SqlSubObject member in coll2)
                member.Matched = false;

            foreach (SqlSubObject member1 in coll1)
            {
                SqlSubObject nearestObject = null;
                foreach (SqlSubObject member2 in coll2)
                {
                    if (member2.Matched)
                        continue;
                    // Extended properties match by identical ExistsStatement, other members
                    // through Matches. Only the first unmatched candidate that matches is
                    // considered, and the inner search stops there.
                    if ((member1 is SqlExProperty && member1.ExistsStatement == member2.ExistsStatement) || member1.Matches(member2))  //match by Name and (GroupName or list)
                    {
                        // Example: source IX_A and destination IX_B match by definition. No
                        // destination member is named IX_A, so IX_B is taken, unless another
                        // source member named IX_B also matches it; in that case IX_A is left
                        // unpaired and that other member pairs with IX_B instead.
                        if (member1.Name != member2.Name) // make sure there are no object with the same name and different list
                        {
                            foreach (SqlSubObject member3 in coll2)
                            {
                                if (member1.Name == member3.Name && member1.Matches(member3))
                                {
                                    nearestObject = member3;
                                    break;
                                }
                            }
                        }

                        if (nearestObject == null)  // if no such object set, first object with same name is nearestObject
                        {
                            nearestObject = member2;
                            foreach (SqlSubObject member3 in coll1)
                            {
                                if (member3.Name == member2.Name && member3.Matches(member2) && member3 != member1)
                                {
                                    nearestObject = null;
                                    break;
                                }
                            }
                        }

                        if (nearestObject == null)
                            break;

                        nearestObject.Matched = true;
                        break;
                    }
                }
                // A pairing is recorded for every source member, with null as the partner when
                // none was chosen.
                CreateInstanceOfSubobject(member1, nearestObject, membersCollection, onCompare);
            }

            // Destination members left unmatched get a pairing with a null source partner.
            foreach (SqlSubObject member2 in coll2)
            {
                if (!member2.Matched)
                    CreateInstanceOfSubobject(null, member2, membersCollection, onCompare);
            }
        }

        /// <summary>
        /// Remove schembinding reference
        /// </summary>
        /// <param name="body"></param>
        internal static void RemoveSchemaBinding(ref string body)
        {
            // Searches case-insensitively for 'with schemabinding' and skips hits that InComment
            // reports as commented. index is advanced by one before each retry, so the same hit is
            // not found again.
            int index = -1;
            do
            {
                index++;
                index = body.IndexOf("with schemabinding", index, StringComparison.OrdinalIgnoreCase);
            } while (index != -1 && InComment(body, index));

            if (index != -1)
            {
                // 18 is the length of 'with schemabinding'. If a comma follows, 'schemabinding'
                // through the comma is removed and 'with ' is kept for the remaining options, so
                // 'WITH SCHEMABINDING, ENCRYPTION' becomes 'WITH  ENCRYPTION'. Otherwise the whole
                // phrase is removed.
                int indexNext = index + 18;
                for (; Char.IsWhiteSpace(body, indexNext); ++indexNext) { }
                if (body[indexNext] == ',')
                {
                    body = body.Remove(index + 5, indexNext - (index + 5) + 1);
                }
                else
                {
                    body = body.Remove(index, 18);
                }
            }
        }

        /// <summary>
        /// Definition of scripting alter method
        /// </summary>
        /// <param name="scriptBefore"></param>
        /// <param name="scriptAfter"></param>
        internal bool ScriptAlter(StreamWriter scriptBefore, StreamWriter scriptAfter)
        {
            // Invokes the per-instance alter generator bound in the constructor.
            return GenerateAlterScript(this, scriptBefore, scriptAfter);
        }

        private void CheckObj1()
        {
            // Guards used by the accessors that throw; the exception message comes from the string
            // resources.
            if (obj1 == null)
                throw new Common.DiffApplicationException(strings.MissingMasterObject);
        }

        private void CheckObj2()
        {
            if (obj2 == null)
                throw new Common.DiffApplicationException(strings.MissingTargetObject);
        }

        private void CheckObjDestination()
        {
            // The destination is the second object when Master2Target is set, matching objD.
            if (CurrentProject.Master2Target)
                CheckObj2();
            else
                CheckObj1();
        }

        private void CheckObjSource()
        {
            // The source is the first object when Master2Target is set, matching objS.
            if (CurrentProject.Master2Target)
                CheckObj1();
            else
                CheckObj2();
        }

        private string GenerateAlterSchemaScriptForObject(ISqlObject obj1, ISqlObject obj2)
        {
            string alterSchemaScript = string.Empty;
            // obj1 is the source and obj2 the destination. Nothing is produced unless both exist,
            // have the same class and their owners differ ordinally.
            if (obj1 != null && obj2 != null && obj1.ObjectClass == obj2.ObjectClass)
            {
                // Above Sql2000, the object is moved with ALTER SCHEMA [sourceOwner] TRANSFER
                // followed by the destination's qualified name; at lower levels
                // sp_changeobjectowner is used instead. Either way, a summary with SubOrder
                // int.MinValue is added under AlterAuthorization.
                if ((int)CurrentProject.SynchronizeCompatibilityLevel > (int)ScriptCompatibilityLevel.Sql2000)
                {
                    if (string.Compare(obj1.Owner, obj2.Owner, StringComparison.Ordinal) != 0)
                    {
                        alterSchemaScript = string.Format(CultureInfo.InvariantCulture, "ALTER SCHEMA [{0}] TRANSFER {1}{2}",
                                                    obj1.Owner,
                                                    obj2.QualifiedName,
                                                    obj2.Formater.Delimiter);

                        Summary summaryA =
                            new Summary(string.Format(CultureInfo.InvariantCulture,
                                                            GuiStrings.SummaryAlterSchemaForTo,
                                                            new object[] { obj2.QualifiedName, obj1.Owner, obj1.ObjectClassName.ToLower(CultureInfo.InvariantCulture) }),
                                                            GuiStrings.SummaryAlterSchema, SqlObjectSource);
                        summaryA.SubOrder = int.MinValue;
                        CurrentProject.Summaries.Add(summaryA, (int)ScriptActionType.AlterAuthorization);
                    }
                }
                else
                {
                    if (String.Compare(obj1.Owner, obj2.Owner, StringComparison.Ordinal) != 0)
                    {
                        alterSchemaScript = string.Format(CultureInfo.InvariantCulture, "EXEC sp_changeobjectowner N'{0}', N'{1}'{2}",
                                                    obj2.QualifiedName,
                                                    obj1.Owner,
                                                    obj2.Formater.Delimiter);
                        Summary summaryA =
                            new Summary(string.Format(CultureInfo.InvariantCulture,
                                                            GuiStrings.SummaryChangeOwnerForTo,
                                                            new object[] { obj2.QualifiedName, obj1.Owner, obj1.ObjectClassName.ToLower() }),
                                                            GuiStrings.SummaryChangeOwner, SqlObjectSource);
                        summaryA.SubOrder = int.MinValue;
                        CurrentProject.Summaries.Add(summaryA, (int)ScriptActionType.AlterAuthorization);
                    }
                }
            }
            return alterSchemaScript;
        }

        private string GenerateRenameScriptForObject(ISqlObject obj1, ISqlObject obj2)
        {
            string renameScript = string.Empty;
            // Builds EXEC sp_rename from the old destination name under the source owner to the
            // new source name. For example, source sales.T2 and destination T1 give sp_rename of
            // the quoted sales and T1 pair to N'T2'. Quotes in the new name are doubled, and the
            // summary's SubOrder is int.MinValue+1, one after the transfer's.
            if (obj1 != null && obj2 != null && obj1.ObjectClass == obj2.ObjectClass)
            {
                if (String.Compare(obj1.Name, obj2.Name, StringComparison.Ordinal) != 0)
                {
                    renameScript = string.Format(CultureInfo.InvariantCulture, "EXEC sp_rename N'{0}.{1}', N'{2}'{3}",
                                                 SqlHelper.SquareQuoted(obj1.Owner),
                                                 SqlHelper.SquareQuoted(obj2.Name),
                                                 obj1.Name.Replace("'", "''"), obj1.Formater.Delimiter);

                    Summary summaryA =
                        new Summary(string.Format(CultureInfo.InvariantCulture,
                                    GuiStrings.SummaryRenameTo,
                                    new object[]
                                            {
                                                GetQualifiedName(obj1.Owner, obj2.Name), obj1.Name,
                                                obj1.ObjectClassName.ToLower(CultureInfo.InvariantCulture)
                                            }), GuiStrings.SummaryRename, (SqlObject) SourceObject);
                    summaryA.SubOrder = int.MinValue+1;
                    CurrentProject.Summaries.Add(summaryA, (int)ScriptActionType.Rename);
                }
            }
            return renameScript;
        }

        private void GetFullObjectDDL(SqlObject obj, ScriptCompatibilityLevel requiredLevel, out string ddl)
        {
            // Forces the sync script type, fulltext indexes inside tables, the requested
            // compatibility level, no existence checks and no WITH ENCRYPTION. Unlike
            // GetObjectDDL, it leaves IgnoreOptions as the project has it, though it still
            // restores it in finally.
            ObjectScriptType oldStype = obj.Formater.Options.ScriptType;
            bool oldOptions1 = obj.Formater.Options.DontScriptFulltextIndexesInsideTable;
            ScriptCompatibilityLevel level = obj.Formater.Options.ScriptCompatibility;
            bool oldOptions2 = CurrentProject.Options.IgnoreOptions;
            bool oldOptions3 = CurrentProject.Options.CheckForExistence;
            bool oldOptions4 = CurrentProject.Options.AddWithEncryption;
            try
            {
                obj.Formater.Options.ScriptType = ObjectScriptType.Sync;
                obj.Formater.Options.DontScriptFulltextIndexesInsideTable = false;
                obj.Formater.Options.ScriptCompatibility = requiredLevel;
                CurrentProject.Options.CheckForExistence = false;
                CurrentProject.Options.AddWithEncryption = false;
                ScriptCreate(obj, out ddl);
            }
            finally
            {
                CurrentProject.Options.AddWithEncryption = oldOptions4;
                CurrentProject.Options.CheckForExistence = oldOptions3;
                CurrentProject.Options.IgnoreOptions = oldOptions2;
                obj.Formater.Options.ScriptType = oldStype;
                obj.Formater.Options.DontScriptFulltextIndexesInsideTable = oldOptions1;
                obj.Formater.Options.ScriptCompatibility = level;
            }
        }

        private void GetObjectDDL(SqlObject obj, ScriptCompatibilityLevel requiredLevel, out string ddl)
        {
            // Scripts a CREATE for display with the sync script type, fulltext indexes kept inside
            // tables, the database's compatibility level, and existence checks, IgnoreOptions and
            // WITH ENCRYPTION cleared. The finally block restores every override even when
            // scripting throws.
            ObjectScriptType oldStype = obj.Formater.Options.ScriptType;
            bool oldOptions1 = obj.Formater.Options.DontScriptFulltextIndexesInsideTable;
            ScriptCompatibilityLevel level = obj.Formater.Options.ScriptCompatibility;
            bool oldOptions3 = CurrentProject.Options.CheckForExistence;
            bool oldOptions2 = CurrentProject.Options.IgnoreOptions;
            bool oldOptions4 = CurrentProject.Options.AddWithEncryption;
            try
            {
                obj.Formater.Options.ScriptType = ObjectScriptType.Sync;
                obj.Formater.Options.DontScriptFulltextIndexesInsideTable = false;
                obj.Formater.Options.ScriptCompatibility = requiredLevel;
                CurrentProject.Options.CheckForExistence = false;
                CurrentProject.Options.IgnoreOptions = false;
                CurrentProject.Options.AddWithEncryption = false;
                ScriptCreate(obj, out ddl);
            }
            finally
            {
                CurrentProject.Options.AddWithEncryption = oldOptions4;
                CurrentProject.Options.CheckForExistence = oldOptions3;
                CurrentProject.Options.IgnoreOptions = oldOptions2;
                obj.Formater.Options.ScriptType = oldStype;
                obj.Formater.Options.DontScriptFulltextIndexesInsideTable = oldOptions1;
                obj.Formater.Options.ScriptCompatibility = level;
            }
        }


        private void GetObjectDDLWithOutReformatName(SqlObject obj, ScriptCompatibilityLevel requiredLevel, out string ddl)
        {
            // Variant that calls the object's own ScriptCreate, so names are not rewritten. It
            // also clears the project-level IgnoreFileGroups for fulltext catalogs and restores it
            // along with the other options.
            ObjectScriptType oldStype = obj.Formater.Options.ScriptType;
            bool oldOptions1 = obj.Formater.Options.DontScriptFulltextIndexesInsideTable;
            ScriptCompatibilityLevel level = obj.Formater.Options.ScriptCompatibility;
            bool oldOptions3 = CurrentProject.Options.CheckForExistence;
            bool oldOptions2 = CurrentProject.Options.IgnoreOptions;
            bool oldOptions4 = CurrentProject.Options.AddWithEncryption;
            bool oldOptions5 = CurrentProject.Options.IgnoreFileGroups;
            try
            {
                obj.Formater.Options.ScriptType = ObjectScriptType.Sync;
                obj.Formater.Options.DontScriptFulltextIndexesInsideTable = false;
                obj.Formater.Options.ScriptCompatibility = requiredLevel;
                CurrentProject.Options.CheckForExistence = false;
                CurrentProject.Options.IgnoreOptions = false;
                CurrentProject.Options.AddWithEncryption = false;
                if (obj.ObjectClass == SqlObjClass.FulltextCatalog)
                {
                    // enforce DEFAULT FILEGROUP scripting
                    CurrentProject.Options.IgnoreFileGroups = false;
                }
                obj.ScriptCreate(out ddl);
            }
            finally
            {
                CurrentProject.Options.AddWithEncryption = oldOptions4;
                CurrentProject.Options.CheckForExistence = oldOptions3;
                CurrentProject.Options.IgnoreOptions = oldOptions2;
                obj.Formater.Options.ScriptType = oldStype;
                obj.Formater.Options.DontScriptFulltextIndexesInsideTable = oldOptions1;
                obj.Formater.Options.ScriptCompatibility = level;
                CurrentProject.Options.IgnoreFileGroups = oldOptions5;
            }
        }


        ///<summary>
        /// Return true if string "name" has not legal characters for name identifers
        ///</summary>
        private static bool IllegalName(string name)
        {
            // Only a space counts as illegal; every other character passes.
            return name.Contains(" ");
        }

        private static bool InComment(string body, int index)
        {
            // Positions outside the string are never in a comment. A '--' found between the start
            // of the line holding index and index itself marks the position as commented.
            if (index < 0 || index >= body.Length)
                return false;
            int nLast = body.LastIndexOf(Environment.NewLine, index, StringComparison.Ordinal);
            if (nLast == -1) nLast = 0;
            if (body.IndexOf("--", nLast, index - nLast, StringComparison.Ordinal) != -1)
                return true;
            int multipleLineON = body.LastIndexOf("/*", index, StringComparison.Ordinal);
            if (multipleLineON != -1)
            {
                if (body.IndexOf("*/", multipleLineON, index - multipleLineON, StringComparison.Ordinal) != -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Get scriptor for "Alter" script operation
        /// </summary>
        /// <param name="scriptBefore">Script before death</param>
        /// <param name="scriptAfter">Script after original script</param>
        /// <returns></returns>
        private bool ScriptAlter(out string scriptBefore, out string scriptAfter)
        {
            // Both writers use the project's script encoding. The strings are read from the
            // streams only when the alter generator succeeds; otherwise both stay empty.
            scriptBefore = "";
            scriptAfter = "";

            MemoryStream beforeStream = new MemoryStream();
            StreamWriter beforeWriter = new StreamWriter(beforeStream, CurrentProject.Options.ScriptEncoding);
            MemoryStream afterStream = new MemoryStream();
            StreamWriter afterWriter = new StreamWriter(afterStream, CurrentProject.Options.ScriptEncoding);
            bool res = ScriptAlter(beforeWriter, afterWriter);
            if (res)
            {
                ScriptFormatProvider.MemoryStreamToString(beforeStream, out scriptBefore);
                ScriptFormatProvider.MemoryStreamToString(afterStream, out scriptAfter);
            }
            beforeWriter.Close();
            afterWriter.Close();
            return res;
        }

        /// <summary>
        /// Check where object should be decrypted
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static bool UseDecry(ISqlObject obj)
        {
            // Returns the project-wide CoreProject.UseDecry2005 flag.
            return CoreProject.UseDecry2005;
        }
    }
}
