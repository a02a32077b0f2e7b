using System;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting.Properties;
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents single sql parameter. Parameters are used in stored procedures and functions.
    /// </summary>
    public class SqlParameter : SqlSubObject, ISqlColumn, ITopObjectColumn
    {
        /// <summary>
        /// Create an instance of &quot;SqlParameter&quot; class.
        /// </summary>
        public SqlParameter()
        {

        }

        #region member data

        private string qualifiedName = string.Empty;

        /// <summary>
        /// Name with prefixes and suffixes.
        /// </summary>
		public string QualifiedName
		{
			get
			{
				// The qualified name is built once on first read and cached; if Name changes
				// later, the cached value does not follow it.
				if(qualifiedName.Length <= 0)
				{
					qualifiedName = Formater.BuildQualifiedName(Name);
				}
				return qualifiedName;
			}
		}
        
        /// <summary>
        /// The precision specified when the parameter was created. 
        /// Used only for parameters based on decimal and numeric data types.
        /// </summary>
        protected int precision = 0;

        /// <summary>
        /// The scale specified when the parameter was created. 
        /// Used only for parameters based on the decimal and numeric data types.
        /// </summary>
        private int scale = 0;

        /// <summary>
        /// A Boolean value indicating whether the parameter is an OUT parameter.
        /// </summary>
        private bool isOutput = false;

        private int nativeTypeId = 0;
        private int userTypeId = 0;

        /// <summary>
        /// Indicates that this parameter is return parameter.
        /// </summary>
        private bool isReturnParameter = false;

        private SqlDataType userType;
        private string nativeTypeName = string.Empty;
        private string userTypeName = string.Empty;

        /// <summary>
        /// Type statement
        /// </summary>
        protected string typeStatement = string.Empty;

        private int columnId = 0;
        #endregion
        

        #region properties

        /// <summary>
        /// The precision specified when the parameter was created. 
        /// Used only for parameters based on decimal and numeric data types.
        /// </summary>
        [XmlSerializable]
        public virtual int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        /// <summary>
        /// The scale specified when the parameter was created. 
        /// Used only for parameters based on the decimal and numeric data types.
        /// </summary>
        [XmlSerializable]
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// A Boolean value indicating whether the parameter is an OUT parameter.
        /// </summary>
        [XmlSerializable]
        public bool IsOutput
        {
            get { return isOutput; }
            set { isOutput = value; }
        }

        /// <summary>
        /// Base data type.
        /// </summary>
        [XmlSerializable]
        public int NativeTypeId
        {
            get { return nativeTypeId; }
            set { nativeTypeId = value; }
        }

        /// <summary>
        /// Native data type name.
        /// </summary>
        [XmlSerializable]
        public string NativeTypeName
        {
            get { return nativeTypeName; }
            set { nativeTypeName = value; }
        }

        /// <summary>
        /// User data type id.
        /// </summary>
        [XmlSerializable]
        public int UserTypeId
        {
            get { return userTypeId; }
            set { userTypeId = value; }
        }

        /// <summary>
        /// User data type name.
        /// </summary>
        [XmlSerializable]
        public string UserTypeName
        {
            get { return userTypeName; }
            set { userTypeName = value; }
        }

        /// <summary>
        /// User object. Used in standard compare.
        /// </summary>
        internal SqlDataType UserType
        {
            get { return userType; }
            set { userType = value; }
        }

        internal string UserTypeNonQualifiedName
        {
            get 
            { 
                if(UserType != null) 
                    return Formater.SquareQuoted(UserType.Name);
                return UserTypeName; 
            }
        }

        /// <summary>
        /// Indicate that this parameter is return parameter.
        /// </summary>
        [XmlSerializable]
        public virtual bool IsReturnParameter
        {
            get { return isReturnParameter; }
            set { isReturnParameter = value; }
        }

        /// <summary>
        /// Type definition
        /// </summary>
        public virtual string TypeDefinition
        {
            get
            {
                // A differing UserTypeId marks a user-defined type, which is scripted by
                // UserTypeName alone; otherwise the native type is built with precision and scale,
                // e.g. decimal with 10 and 2.
                typeStatement = UserTypeId != NativeTypeId ? UserTypeName : Formater.BuildTypeStatement(NativeTypeName, Precision, Scale);
                return typeStatement;
            }
        }

        /// <summary>
        /// Default value of the parameter.
        /// </summary>
        public virtual string DefaultValue
        {
            get
            {
                // The switch gives a literal of the parameter's native type that can stand in as a
                // value, e.g. N'' for nvarchar and 0x for varbinary.
                switch (NativeTypeName)
                {

                    case "text":
                    case "varchar":
                    case "char":
                    // datetime and smalldatetime take the empty string literal, like the character
                    // types.
                    case "datetime":
                    case "smalldatetime":
                        return "''";

                    case "ntext":
                    case "nvarchar":
                    case "nchar":
                    case "sysname":
                        return "N''";


                    case "bit":
                    case "tinyint":
                    case "smallint":
                    case "int":
                    case "bigint":
                    case "decimal":
                    case "numeric":
                    case "money":
                    case "smallmoney":
                    case "real":
                    case "float":
                        return "0";

                    case "binary":
                    case "varbinary":
                    case "image":
                        return "0x";

                    case "uniqueidentifier":
                        return "newid()";

                    default:
                        // Any type not listed, including user types, is converted from an empty
                        // string to the full type definition, e.g. CONVERT(xml, '').
                        return string.Format(System.Globalization.CultureInfo.InvariantCulture, "CONVERT({0}, '')", TypeDefinition);
                }
            }
        }

        /// <summary>
        /// Returns parameter definition
        /// </summary>
        public virtual string ParameterDefinition
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0} {1}", Name, TypeDefinition);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Script create
        /// </summary>
        /// <param name="script">Output stream</param>
        /// <returns>True</returns>
        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            // Parameters are scripted as part of their routine, so create, alter and drop write
            // nothing here and just report success.
            return true;
        }

        /// <summary>
        /// Script alter
        /// </summary>
        /// <param name="anotherObject">Object to compare with</param>
        /// <param name="script">Output stream</param>
        /// <returns>True</returns>
        public override bool ScriptAlter(object anotherObject, System.IO.StreamWriter script)
        {
            return true;
        }

        /// <summary>
        /// Adds script for drop this object
        /// to the specified stream writer
        /// </summary>
        /// <param name="script">stream writer for script</param> 
        /// <returns>true on success</returns>
        public override bool ScriptDrop(System.IO.StreamWriter script)
        {
            return true;
        }

        public ClassOfNativeType ClassOfThisNativeType
        {
            get
            {
                // The second argument is passed as true for every parameter.
                return SqlDataType.ClassNativeType(NativeTypeName, true);
            }
        }

        #endregion

        #region ISqlColumn Members
        /// <summary>
        /// Zero based column index.
        /// </summary>
        [XmlSerializable]
        public int ColumnId
        {
            get { return columnId; }
            set { columnId = value; }
        }
        
        /// <summary>
        /// For internal use only.
        /// </summary>
        public string Definition
        {
            // Only the square-quoted name is given, with no type.
            get { return Formater.SquareQuoted(Name); }
        }
        #endregion

        #region ISqlObject Members

        /// <summary>
        /// SQL scripter class name.
        /// </summary>
        public const string CLASS_NAME = "Parameter";
		
		/// <summary>
		/// Object class name. Class name which methods use to scripting definition.
		/// </summary>
		public override string ObjectClassName
		{
			get { return CLASS_NAME; }
		}
        #endregion
    }
}
