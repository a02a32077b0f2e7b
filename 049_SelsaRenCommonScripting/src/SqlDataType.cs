/*
 * Models a user-defined alias data type: its native type, precision, scale, nullability and the
 * default and rule bound to it. ScriptCreate emits sp_addtype followed by the bound default and,
 * for SQL Server targets, the bound rule. ScriptDrop removes the bound objects before sp_droptype.
 * The static ClassNativeType groups native type names into broad classes, independent of any
 * instance.
 */
using System;
using System.IO;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    public class SqlDataType : SqlObject
    {
        /// <summary>
        /// Lower-case names that ClassNativeType matches exactly; the switch is case-sensitive.
        /// </summary>
        const string BIT = "bit";
        const string INT = "int";
        const string TINY_INT = "tinyint";
        const string SMALL_INT = "smallint";
        const string BIG_INT = "bigint";
        const string DECIMAL = "decimal";
        const string NUMERIC = "numeric";
        const string MONEY = "money";
        const string SMALL_MONEY = "smallmoney";
        const string FLOAT = "float";
        const string REAL = "real";

        const string VARCHAR = "varchar";
        const string CHAR = "char";
        const string NVARCHAR = "nvarchar";
        const string NCHAR = "nchar";
        const string SYSNAME = "sysname";

        const string DATETIME = "datetime";
        const string SMALL_DATETIME = "smalldatetime";
        const string TIMESTAMP = "timestamp";
        const string DATE = "date";
        const string TIME = "time";
        const string DATETIME2 = "datetime2";
        const string DATETIME_OFFSET = "datetimeoffset";

        const string BINARY = "binary";
        const string VARBINARY = "varbinary";

        const string UNIQUE_IDENTIFIER = "uniqueidentifier";

        const string HIERARCHY_ID = "hierarchyid";

        const string IMAGE = "image";
        const string TEXT = "text";
        const string NTEXT = "ntext";
        const string XML = "xml";

        private int xType;
        private bool allowNulls;
        private int domain;
        private string nativeType;
        private int precision;
        private int scale;
        /// <summary>
        /// Only the numeric ids carry XML attributes; BoundDefault and BoundRule are plain
        /// references, and scripting touches the bound objects only when those references are
        /// non-null.
        /// </summary>
        private int boundDefaultId;
        private int boundRuleId;
        private SqlBoundDefault boundDefault;
        private SqlBoundRule boundRule;

        [XmlSerializableAttribute]
        public int XType
        {
            get
            {
                return this.xType;
            }
            set
            {
                this.xType = value;
            }
        }

        [XmlSerializableAttribute("Allownulls")]
        public bool AllowNulls
        {
            get
            {
                return this.allowNulls;
            }
            set
            {
                this.allowNulls = value;
            }
        }

        [XmlSerializableAttribute]
        public int Domain
        {
            get
            {
                return this.domain;
            }
            set
            {
                this.domain = value;
            }
        }

        [XmlSerializableAttribute]
        public string NativeType
        {
            get
            {
                return this.nativeType;
            }
            set
            {
                this.nativeType = value;
            }
        }

        /// <summary>
        /// Serialized under the XML name PrecLen; passed with Scale to BuildTypeStatement to form
        /// the physical type text.
        /// </summary>
        [XmlSerializableAttribute("PrecLen")]
        public virtual int Precision
        {
            get
            {
                return this.precision;
            }
            set
            {
                this.precision = value;
            }
        }

        [XmlSerializableAttribute]
        public int Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }

        [XmlSerializableAttribute]
        public int BoundDefaultId
        {
            get
            {
                return this.boundDefaultId;
            }
            set
            {
                this.boundDefaultId = value;
            }
        }

        [XmlSerializableAttribute]
        public int BoundRuleId
        {
            get
            {
                return this.boundRuleId;
            }
            set
            {
                this.boundRuleId = value;
            }
        }

        public SqlBoundDefault BoundDefault
        {
            get { return this.boundDefault; }
            set { this.boundDefault = value; }
        }

        public SqlBoundRule BoundRule
        {
            get { return this.boundRule; }
            set { this.boundRule = value; }
        }

        internal SqlDataType()
            : base()
        {
            objectClass = SqlObjClass.DataType;

            InitOrder();
        }

        public override string ObjectClassName
        {
            get
            {
                return "User Defined Data Type";
            }
        }

        /// <summary>
        /// When ScriptCompatibility has a numeric value below 90 and the target is SQL Server, the
        /// owner is left out and only the square-quoted name is returned. Otherwise the formatter
        /// builds owner plus name.
        /// </summary>
        public override string QualifiedName
        {
            get
            {
                // Note, CAST does not support square quote identifiers in UDT for version lower than 9.0
                if ((int)this.Formater.Options.ScriptCompatibility < 90 && IsScriptForSQLServer)
                    return Formater.SquareQuoted(Name);

                return Formater.BuildQualifiedName(Owner, Name);
            }
        }

        /// <summary>
        /// Writes the summary, existence check and sp_addtype, then the bound default, then the
        /// bound rule (SQL Server targets only), then base.ScriptCreate.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
        {
            // We script for SQL Server type ( EXEC sp_addtype )
            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            // Physical type text computed from NativeType, Precision and Scale; this local shadows
            // the field of the same name.
            string nativeType = this.Formater.BuildTypeStatement(NativeType, Precision, Scale, false);
            ScriptCheckBeforeCreate(script);

            // Nullability becomes the literal 'NULL' or 'NOT NULL'. Single quotes in Owner are
            // doubled, so a'b becomes a''b, and a null owner formats as empty, giving @owner=''.
            script.Write(string.Format("EXEC sp_addtype @typename=N{0}, @phystype=N{1}, @nulltype={2}, @owner='{3}'", 
                Formater.SqlQuoted(Name),
                Formater.SqlQuoted(nativeType), 
                AllowNulls ? "'NULL'" : "'NOT NULL'",
                Owner == null ? null : Owner.Replace("'", "''")));
            script.Write(Formater.Delimiter);
            script.Flush();

            if (BoundDefault != null)
                BoundDefault.ScriptCreate(script);

            if (BoundRule != null && IsScriptForSQLServer)
                BoundRule.ScriptCreate(script);

            base.ScriptCreate(script);

            return true;
        }

        /// <summary>
        /// Looks systypes up by name only, so a type of that name under another owner also counts
        /// as existing.
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM dbo.systypes WHERE [name] = N{0})", Formater.SqlQuoted(Name));
            }
        }

        /// <summary>
        /// Runs base.ScriptDrop, then drops the bound default and the bound rule whenever they are
        /// set, then writes sp_droptype with the quoted name.
        /// </summary>
        public override bool ScriptDrop(StreamWriter script)
        {
            base.ScriptDrop(script);

            if (BoundDefault != null)
                BoundDefault.ScriptDrop(script);

            if (BoundRule != null)
                BoundRule.ScriptDrop(script);

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            ScriptCheckBeforeDrop(script);

            script.Write(string.Format(CultureInfo.InvariantCulture, "EXEC sp_droptype N{0}{1}", 
                Formater.SqlQuoted(Name), 
                Formater.Delimiter));
            script.Flush();

            return true;
        }

        /// <summary>
        /// Maps a native type name to a ClassOfNativeType by exact, case-sensitive match. Unknown
        /// names, differently cased names such as INT, and null all fall to default and give
        /// Another.
        /// </summary>
        public static ClassOfNativeType ClassNativeType(string sqlTypeName, bool withBlobs)
        {
            switch (sqlTypeName)
            {
                // Numeric
                case SqlDataType.BIT:
                case SqlDataType.INT:
                case SqlDataType.TINY_INT:
                case SqlDataType.SMALL_INT:
                case SqlDataType.BIG_INT:
                case SqlDataType.DECIMAL:
                case SqlDataType.NUMERIC:
                case SqlDataType.MONEY:
                case SqlDataType.SMALL_MONEY:
                case SqlDataType.FLOAT:
                case SqlDataType.REAL:
                    return ClassOfNativeType.Numeric;
                // String
                case SqlDataType.VARCHAR:
                case SqlDataType.CHAR:
                case SqlDataType.NVARCHAR:
                case SqlDataType.NCHAR:
                case SqlDataType.SYSNAME:
                    return ClassOfNativeType.String;
                // DateTime
                case SqlDataType.DATETIME:
                case SqlDataType.SMALL_DATETIME:
                // timestamp is grouped with the date and time types here.
                case SqlDataType.TIMESTAMP:
                case SqlDataType.DATE:
                case SqlDataType.TIME:
                case SqlDataType.DATETIME2:
                case SqlDataType.DATETIME_OFFSET:
                    return ClassOfNativeType.DateTime;
                // Binary
                case SqlDataType.BINARY:
                case SqlDataType.VARBINARY:
                    return ClassOfNativeType.Binary;
                // Guid
                case SqlDataType.UNIQUE_IDENTIFIER:
                    return ClassOfNativeType.Guid;

                // Hierarchy Id
                case SqlDataType.HIERARCHY_ID:
                    return ClassOfNativeType.HierarchyId;

                // Another ( can be with BLOB )
                case SqlDataType.IMAGE:
                    // withBlobs decides whether large-object types get a real class: ("image",
                    // true) gives Binary, while ("image", false) gives Another.
                    if (withBlobs)
                        return ClassOfNativeType.Binary;
                    else
                        return ClassOfNativeType.Another;
                case SqlDataType.TEXT:
                case SqlDataType.NTEXT:
                case SqlDataType.XML:
                    // Likewise, text, ntext and xml become Text only when withBlobs is true, so
                    // ("xml", false) gives Another.
                    if (withBlobs)
                        return ClassOfNativeType.Text;
                    else
                        return ClassOfNativeType.Another;
                // Another
                default:
                    return ClassOfNativeType.Another;
            }
        }
    }
}
