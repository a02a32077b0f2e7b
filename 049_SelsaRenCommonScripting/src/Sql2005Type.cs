/*
 * Models a SQL Server 2005 user-defined data type, either an alias of a native type or a CLR
 * assembly type, and scripts its CREATE, DROP and existence check. The stored MaxLength and the
 * Precision property convert between each other, halving or doubling for nchar/nvarchar. The
 * CREATE and DROP scripts use that length when writing the FROM clause. Below 2005 compatibility
 * on SQL Server, every script path falls back to the base data type, with Precision temporarily
 * patched during create. Otherwise, CREATE TYPE is followed by bound default, bound rule, extended
 * properties, permissions and authorization, and DROP removes those dependents before DROP TYPE.
 */
using System.IO;
using System;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Microsoft SQL Server 2005 user-defined data type
    /// </summary>
    public class Sql2005Type : SqlDataType, ISql2005Type
    {
        #region Fields

        /// <summary>
        /// The string fields start as empty rather than null, so the CREATE TYPE formatting never
        /// receives null assembly or collation names unless a caller assigns one.
        /// </summary>
        private int m_maxLength;
        private string m_collationName = string.Empty;
        private bool m_isAssemblyType;
        private string m_assemblyClass = string.Empty;
        private int m_assemblyId;
        private string m_assemblyName = string.Empty;

        /// <summary>SQL Server 2005 schema that contains this object</summary>
        private ISql2005Schema schema;

        /// <summary>SQL Server 2005 schema identifier of the schema that contains this object</summary>
        private int schemaId;

        /// <summary>ISql2005DatabasePrincipal that owns this object</summary>
        private ISql2005DatabasePrincipal owningPrincipal;

        /// <summary>SQL Server 2005 identifier of the database principal that owns this object</summary>
        private int owningPrincipalId = -1;

        /// <summary> Name of the database schema object which belongs to</summary>
        [XmlSerializable]
        private string schemaName;

        /// <summary>Name of the database user which is owner of this object</summary>
        [XmlSerializable]
        private string owningPrincipalName;

        private bool isPublished = false;
        private bool isSchemaPublished = false;

        #endregion
        #region Construction

        /// <summary>
        /// Default constructor
        /// </summary>
        internal Sql2005Type()
            : base()
        {

        }
        #endregion

        #region ISql2005Type

        /// <summary>
        /// Gets or sets the maximum length of the data type
        /// </summary>
        [XmlSerializableAttribute()]
        public int MaxLength
        {
            get { return m_maxLength; }
            set { m_maxLength = value; }
        }

        /// <summary>
        /// Gets or sets the name of the data type's collation
        /// </summary>
        [XmlSerializableAttribute()]
        public string CollationName
        {
            get { return m_collationName; }
            set { m_collationName = value; }
        }

        /// <summary>
        /// Gets or sets whether the data type is an assembly data type
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsAssemblyType
        {
            get { return m_isAssemblyType; }
            set { m_isAssemblyType = value; }
        }

        /// <summary>Class name of the user-defined type assembly</summary>
        [XmlSerializableAttribute()]
        public string AssemblyClass
        {
            get { return m_assemblyClass; }
            set { m_assemblyClass = value; }
        }

        /// <summary>Assembly unique identifier</summary>
        [XmlSerializableAttribute()]
        public int AssemblyId
        {
            get { return m_assemblyId; }
            set { m_assemblyId = value; }
        }

        /// <summary>Name of type in the assembly</summary>
        [XmlSerializableAttribute()]
        public string AssemblyName
        {
            get { return m_assemblyName; }
            set { m_assemblyName = value; }
        }

        #region Sql2005DatabaseObject Members

        /// <summary>SQL Server 2005 schema that contains this object</summary>
        public ISql2005Schema Schema
        {
            get { return schema; }
            set
            {
                // Keeps schemaId in step with the schema reference; a null schema gives 0.
                schema = value;
                schemaId = value != null ? value.Id : 0;
            }
        }

        /// <summary>SQL Server 2005 schema identifier of the schema that contains this object</summary>
        [XmlSerializableAttribute()]
        public int SchemaId
        {
            get { return schemaId; }
            set { this.schemaId = value; }
        }

        /// <summary>ISql2005DatabasePrincipal that owns this object</summary>
        public ISql2005DatabasePrincipal OwningPrincipal
        {
            get { return owningPrincipal; }
            set
            {
                // A null principal resets the id to -1, and otherwise the principal's Id is
                // copied.
                owningPrincipal = value;
                if (value != null)
                    owningPrincipalId = value.Id;
                else
                    owningPrincipalId = -1;
            }
        }

        /// <summary>SQL Server 2005 identifier of the database principal that owns this object</summary>
        [XmlSerializableAttribute()]
        public int OwningPrincipalId
        {
            get { return owningPrincipalId; }
            set { owningPrincipalId = value; }
        }

        /// <summary>
        /// Name of the database schema object which belongs to
        /// </summary>
        public string SchemaName
        {
            get
            {
                // Unlike the trigger version, a null stored name is returned as empty without
                // being written back. The setter is ignored while a Schema is attached.
                return (this.Schema == null) ? schemaName ?? string.Empty : this.Schema.Name;
            }
            set
            {
                if (this.Schema == null)
                    this.schemaName = value;
            }
        }

        /// <summary>
        /// Name of the database user which is owner of this object
        /// </summary>
        public string OwningPrincipalName
        {
            get
            {
                // The attached principal's name wins. Otherwise the stored name is used, with null
                // read as empty, and assignments are dropped while a principal is attached.
                return this.OwningPrincipal != null ? this.OwningPrincipal.Name : owningPrincipalName ?? string.Empty;
            }
            set
            {
                if (this.OwningPrincipal == null)
                    this.owningPrincipalName = value;
            }
        }

        [XmlSerializableAttribute()]
        public bool IsPublished
        {
            get { return this.isPublished; }
            set { this.isPublished = value; }
        }

        [XmlSerializableAttribute()]
        public bool IsSchemaPublished
        {
            get { return this.isSchemaPublished; }
            set { this.isSchemaPublished = value; }
        }

        #endregion

        #endregion

        #region SqlSchemaObjectMethods

        /// <summary>
        /// SelsaRen.Common.Scripting.ISqlSchemaObject - SqlSchemaObjectMethods
        /// Name of the schema object. Used in automation code for 
        /// GetScript(script, SelsaRen.Common.Scripting.Types.ScriptActionType.SELECT).
        /// When the input schema object is NULL, this property returns an empty string. 
        /// </summary>
        public override string QualifiedName
        {
            get
            {
                // At 2005 compatibility or above, or for Azure, the name is schema-qualified by
                // the shared helper. Otherwise only Name is passed to the formatter, without a
                // schema.
                return (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
                    ? Types.SchemaScoppedObjectHelper.GetQualifiedName(this, formater)
                    : Formater.BuildQualifiedName(Name);
            }
        }

        /// <summary>
        /// Same shape as the trigger's statement, but the target carries the TYPE :: class prefix.
        /// Nothing is written when IgnoreAuthorization is set or the owner name is empty.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script)
        {
            if (Formater.Options.IgnoreAuthorization)
                return true;

            if (!string.IsNullOrEmpty(this.OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON TYPE :: {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(this.OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            return true;
        }

        public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
        {
            // we don't script authorization for a schema owner if option is not checked
            if (Formater.Options.IgnoreAuthorization && enforceForSchemaOwner == false)
                return true;

            // Enforcing the schema-owner case bypasses IgnoreAuthorization. An empty owner name
            // then yields TO SCHEMA OWNER instead of nothing.
            if (!string.IsNullOrEmpty(this.OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON TYPE :: {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(this.OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            else if (enforceForSchemaOwner)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON TYPE :: {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            return true;
        }

        public virtual bool AlterAuthorization(object anotherObject, StreamWriter script)
        {
            if (Formater.Options.IgnoreAuthorization)
                return true;

            if (!string.IsNullOrEmpty(this.OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON TYPE :: {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(this.OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            else
            {
                ISql2005SchemaScopedObject obj = anotherObject as ISql2005SchemaScopedObject;
                // Unlike the trigger, this compares ids, not references: TO SCHEMA OWNER is
                // written when the other object reports an owning principal id of 0 or more. The
                // initial -1 id therefore never triggers it.
                if ((obj != null) && (obj.OwningPrincipalId >= 0))
                {
                    script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                    script.Write("ALTER AUTHORIZATION");
                    script.Write("{0}{1}ON TYPE :: {2}", Formater.Cr, Formater.Tab, QualifiedName);
                    script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                    script.Write(Formater.Delimiter);
                    script.Flush();
                }
            }

            return true;
        }

        #endregion

        #region ISqlObject

        [XmlSerializableAttribute()]
        public override string Owner
        {
            // this object comes from 2005 so parsing schema will do same thing as getting qualified name
            get { return this.SchemaName; }
            // Assignments reach base.Owner, but reads always come from SchemaName.
            set { base.Owner = value; }
        }

        #endregion

        #region ISqlDataType

        [XmlSerializableAttribute("PrecLen")]
        public override int Precision
        {
            get
            {
                // The class lookup is on NativeType. Numeric, date/time, binary and GUID types
                // keep the precision stored in the base class.
                switch (ClassNativeType(NativeType, true))
                {
                    case ClassOfNativeType.Numeric:
                    case ClassOfNativeType.DateTime:
                    case ClassOfNativeType.Binary:
                    case ClassOfNativeType.Guid:
                        return base.Precision;
                    case ClassOfNativeType.String:
                        // For nchar and nvarchar, MaxLength is halved: MaxLength 40 gives
                        // Precision 20, while varchar with MaxLength 40 gives 40. Integer division
                        // truncates an odd length.
                        return (NativeType == "nchar" || NativeType == "nvarchar") ? MaxLength / 2 : MaxLength;
                    default:
                        // timestamp reads its precision from MaxLength. Every other type in an
                        // unlisted class uses the base value.
                        return (NativeType == "timestamp") ? MaxLength : base.Precision;
                }
            }
            set
            {
                // MaxLength is derived from the new precision only when it is still 0, so an
                // existing MaxLength is never overwritten here. base.Precision is updated in every
                // case.
                if (MaxLength == 0)
                {
                    switch (ClassNativeType(NativeType, true))
                    {
                        case ClassOfNativeType.Numeric:
                        case ClassOfNativeType.DateTime:
                        case ClassOfNativeType.Binary:
                        case ClassOfNativeType.Guid:
                            MaxLength = value;
                            break;
                        case ClassOfNativeType.String:
                            // nchar/nvarchar store twice the precision, for example 20 becomes 40.
                            // The checked multiply throws OverflowException for values above
                            // int.MaxValue / 2 instead of wrapping.
                            MaxLength = (NativeType == "nchar" || NativeType == "nvarchar") ? checked(value * 2) : value;
                            break;
                        default:
                            MaxLength = value;
                            break;
                    }
                }
                base.Precision = value;
            }
        }

        #endregion

        #region ISqlSchemaObject and SqlSchemaObjectMethods Overriden

        /// <summary>
        /// The fixed class name "Type" is reported for every instance.
        /// </summary>
        public override string ObjectClassName
        {
            get { return "Type"; }
        }
        #endregion

        #region ISql2005Type

        public virtual int GetCharTypeLength
        {
            get
            {
                // Also halves ntext, unlike the Precision getter. nvarchar with MaxLength 100
                // gives 50, and a MaxLength of -1 for nvarchar gives 0 because of integer
                // division.
                return (NativeType == "nchar" || NativeType == "nvarchar" || NativeType == "ntext") ? MaxLength / 2 : MaxLength;
            }
        }
        #endregion


        #region IScriptableObject

        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && IsScriptForSQLServer)
            {
                // The current reading is saved so that the substitute precision below is used only
                // while base.ScriptCreate runs.
                int tempPrecision = this.Precision;
                // Only when no precision is set and a length exists, and XType is none of 35, 98,
                // 99 or 34, is the precision filled from MaxLength. XType 239 or 231 then halves
                // it, so MaxLength 40 gives 20.
                if (this.Precision == 0 && this.MaxLength != 0 &&
                    this.XType != 35 &&
                    this.XType != 98 &&
                    this.XType != 99 &&
                    this.XType != 34)
                {
                    this.Precision = this.MaxLength;
                    if (this.XType == 239 || this.XType == 231)
                        this.Precision = this.Precision / 2;
                }
                bool retVal = base.ScriptCreate(script);
                // The saved reading is written back through the same setter. Because MaxLength is
                // non-zero here, only base.Precision changes.
                this.Precision = tempPrecision;
                return retVal;
            }

            //Azure v11 doesn't support assembly type, so when we script with all objects we need to skip Type
            if (IsAssemblyType && IsScriptForAzureV11)
                return true;

            // The summary and the pre-create check go out before CREATE TYPE, so they appear above
            // the statement in the script.
            script.Write(formater.ProcessSummary(ScriptActionType.Create, this));
            this.ScriptCheckBeforeCreate(script);

            script.Write("CREATE TYPE {0}{1}", this.QualifiedName, Formater.Cr);
            if (!IsAssemblyType)
            {
                // decimal/numeric use Precision and Scale. A negative MaxLength is written as
                // (max), for example nvarchar(max). Other types pass the character length, halved
                // for the N types, to the formatter.
                if ((NativeType == "decimal") || (NativeType == "numeric"))
                    script.Write("{0}FROM {1}",
                        Formater.Tab,
                        Formater.BuildTypeStatement(this.NativeType,
                        this.Precision,
                        this.Scale)
                        );
                else if (MaxLength < 0)
                    script.Write("{0}FROM {1}(max)",
                        Formater.Tab,
                        this.NativeType
                        );
                else
                    script.Write("{0}FROM {1}",
                        Formater.Tab,
                        Formater.BuildTypeStatement(this.NativeType,
                        GetCharTypeLength,
                        this.Scale)
                        );
                // the ALLOW NULLS is parsed like NULL and NOT NULL
                script.Write("{0}{1}{2}", Formater.Cr, Formater.Tab, AllowNulls ? "NULL" : "NOT NULL");
            }
            else
                // this is assembly type
                script.Write("{0}EXTERNAL NAME {1}.{2}",
                    Formater.Tab,
                    formater.SquareQuoted(this.AssemblyName),
                    formater.SquareQuoted(this.AssemblyClass));
            // The type statement is closed and flushed before dependent objects are scripted,
            // because those objects refer to a type that must already exist.
            script.Write(Formater.Delimiter);
            script.Flush();

            // Bound default and bound rule are created after the type, and each is skipped when
            // null.
            if (this.BoundDefault != null)
                this.BoundDefault.ScriptCreate(script);

            if (this.BoundRule != null)
                this.BoundRule.ScriptCreate(script);

            // Extended properties and permissions come before authorization. AlterAuthorization
            // still respects IgnoreAuthorization.
            CreateExProperties(script);
            this.ScriptCreatePermissions(script);
            this.AlterAuthorization(script);

            return true;
        }

        public override string ExistsStatement
        {
            get
            {
                if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
                    && IsScriptForSQLServer)
                    return base.ExistsStatement;
                // Both branches build the same sys.types/sys.schemas join. The only difference is
                // the schema name: MappedOwner when mapping is enabled and MappedOwner is
                // non-empty, otherwise SchemaName.
                return (Formater.Options.UseMappedOwners && !string.IsNullOrEmpty(MappedOwner)) ?
                    string.Format(
                    "EXISTS(SELECT * FROM sys.types st " +
                    "JOIN sys.schemas ss ON st.schema_id = ss.schema_id " +
                    "WHERE st.name = N{0} AND ss.name = N{1})",
                    Formater.SqlQuoted(this.Name), Formater.SqlQuoted(MappedOwner)) :
                    string.Format(
                    "EXISTS(SELECT * FROM sys.types st " +
                    "JOIN sys.schemas ss ON st.schema_id = ss.schema_id " +
                    "WHERE st.name = N{0} AND ss.name = N{1})",
                    Formater.SqlQuoted(this.Name), Formater.SqlQuoted(SchemaName));
            }
        }

        /// <summary>
        /// return DROP [Owner.]Name
        /// </summary>		
        public override bool ScriptDrop(StreamWriter script)
        {
            // Older SQL Server compatibility uses the base drop; the rest of this method runs only
            // at 2005 compatibility or above, or for Azure.
            if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && IsScriptForSQLServer)
                return base.ScriptDrop(script);

            // Permissions, extended properties, the bound default and the bound rule are all
            // removed before DROP TYPE, mirroring the create order in reverse.
            this.DropPermissions(script);
            DropExProperties(script);

            if (this.BoundDefault != null)
                this.BoundDefault.ScriptDrop(script);

            if (this.BoundRule != null)
                this.BoundRule.ScriptDrop(script);

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            this.ScriptCheckBeforeDrop(script);

            script.Write("DROP TYPE {0}", this.QualifiedName);

            script.Write(Formater.Delimiter);
            script.Flush();

            return true;
        }

        #endregion
    }
}
