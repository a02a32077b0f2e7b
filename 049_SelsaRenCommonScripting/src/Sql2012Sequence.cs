using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class, that encapsulates Sequence in Microsoft SQL Server database
    /// </summary>
    public class Sql2012Sequence : SqlObject, ISql2012SchemaScopedObject
    {
        private int principalId = -1;
        private ISql2005Schema schema;
        private int schemaId;
        private string schemaName;
        
		private bool isPublished;
		private bool isSchemaPublished;
		private string startValue;
		private string increment;
		private string minimumValue;
		private string maximumValue;
		private string currentValue;
		private bool isCycling;
		private bool isCached;
		private int cacheSize;
		private int nativeTypeId;
		private int userTypeId;
		private int precision;
		private int scale;
		private bool isExhausted;
		private string nativeTypeName;
		private string userTypeSchemaName;
		private string userTypeName;
        private ISql2005DatabasePrincipal owningPrincipal;
		private string owningPrincipalName;

		/// <summary>
		/// Prevent constructing this instance outside the assembly
		/// </summary>
		internal Sql2012Sequence() : base()
		{
			objectClass = SqlObjClass.Sequence;
			InitOrder();
		}

		/// <summary>
		/// Returns the SQL owner of the implementor or empty string, if owner is not available
		/// </summary>
		/// <remarks>Supply empty string for owner name, if this object does not have one</remarks>
		[XmlSerializableAttribute()]
		public override string Owner {
			get {
				return SchemaScoppedObjectHelper.GetOwner(this);
			}
			set {
				base.Owner = value;
			}
		}

		/// <summary>
		/// Overriden to specify custom value partial name of the object class
		/// </summary>
		public override string ObjectClassName {
			get {
				return "Sequence";
			}
		}

		/// <summary>
		/// Overriden to specify custom value of the object class
		/// </summary>
		public override SqlObjClass ObjectClass {
			get { return SqlObjClass.Sequence; }
		}

		/// <summary>
		/// Overriden
		/// </summary>
		public override string QualifiedName {
			get {
				return SchemaScoppedObjectHelper.GetQualifiedName(this, formater);
			}
        }

        /// <summary>
        /// Overriden
        /// </summary>
        override public bool ScriptCreate(StreamWriter script)
        {
            //if the SQL Server version is older than 2012 then do not script this object
            if ((int)formater.Options.ScriptCompatibility < 110 && (int)formater.Options.ScriptCompatibility > -110)
                return true;

            // The summary header goes first so that the existence check and the CREATE statement
            // below it appear under their own heading in the output.
            script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));

            // The existence check has to come before CREATE SEQUENCE because it guards the
            // statement that follows it.
            ScriptCheckBeforeCreate(script);

            StringBuilder builder = new StringBuilder();

            builder.AppendFormat("CREATE SEQUENCE {0}{1}", QualifiedName, Formater.Cr);
            // TypeDefinition gives either the qualified user type name or the native type with its
            // precision and scale, and IncludeUserTypeName decides which.
            builder.AppendFormat("{0}AS {1}", Formater.Tab, TypeDefinition);
            // StartValue and Increment are kept as strings and written out verbatim. A null value
            // leaves its clause out entirely, so the server default applies.
            if (StartValue != null)
                builder.AppendFormat(CultureInfo.InvariantCulture, "{2}{0}START WITH {1}", Formater.Tab, StartValue, Formater.Cr);
            if (Increment != null)
                builder.AppendFormat(CultureInfo.InvariantCulture, "{2}{0}INCREMENT BY {1}", Formater.Tab, Increment, Formater.Cr);

            // Unlike START WITH, a null bound still produces a clause. It becomes NO MINVALUE, and
            // likewise NO MAXVALUE, so the script states the lack of a bound explicitly.
            if (MinimumValue != null)
                builder.AppendFormat(CultureInfo.InvariantCulture, "{2}{0}MINVALUE {1}", Formater.Tab, MinimumValue, Formater.Cr);
            else
                builder.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}NO MINVALUE", Formater.Tab, Formater.Cr);

            if (MaximumValue != null)
                builder.AppendFormat(CultureInfo.InvariantCulture, "{2}{0}MAXVALUE {1}", Formater.Tab, MaximumValue, Formater.Cr);
            else
                builder.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}NO MAXVALUE", Formater.Tab, Formater.Cr);

            // A cycling sequence gets a leading space before CYCLE, and a non-cycling one gets "NO
            // CYCLE". For example, IsCycling false gives a tab, then "NO CYCLE".
            builder.AppendFormat(CultureInfo.InvariantCulture, "{2}{0}{1} CYCLE", Formater.Tab, (IsCycling ? String.Empty : "NO"), Formater.Cr);

            if (isCached)
            {
                // A cache size of zero is taken to mean no explicit size, so a bare CACHE is
                // written. Any other value is written as CACHE n, for example CACHE 50.
                if (cacheSize == 0)
                {
                    builder.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}CACHE", Formater.Tab, Formater.Cr);
                }
                else
                {
                    builder.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}CACHE {2}", Formater.Tab, Formater.Cr, CacheSize);
                }
            }
            else
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, "{1}{0}NO CACHE", Formater.Tab, Formater.Cr);
            }

            // The semicolon ends the whole multi-line statement that the builder has assembled.
            // The delimiter below is separate from it.
            builder.Append(";");

            script.Write(builder.ToString());
            script.Write(Formater.Delimiter);
            script.Flush();

            // The base class runs only after this object's CREATE has been written, so anything it
            // adds comes after the statement.
            return base.ScriptCreate(script);
        }

        private bool IncludeUserTypeName
        {
            get
            {
                // The user type name is used only when user types are not ignored, or when options
                // are ignored altogether, and only if the user type id differs from the native
                // one. Equal ids mean the sequence was declared with the plain native type.
                return (Formater.Options.IgnoreUserDefinedDataTypes == false || Formater.Options.IgnoreOptions) &&
                       userTypeId != nativeTypeId;
            }
        }

        private string TypeDefinition
        {
            get
            {
                if (IncludeUserTypeName)
                {
                    return Formater.BuildQualifiedName(UserTypeSchemaName, UserTypeName);
                }
                else
                {
                    return Formater.BuildTypeStatement(NativeTypeName, Precision, Scale);
                }
            }
        }

        /// <summary>
        /// @brief Override of the <see cref="SqlObject.ExistsStatement"/>
        /// @return The string of the exists statement
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                return String.Format("EXISTS(SELECT * FROM sys.sequences WHERE [object_id] = OBJECT_ID(N{0}))",
                    Formater.SqlQuoted(QualifiedName));
            }
        }

        /// <summary>
        /// Overriden
        /// </summary>
        override public bool ScriptDrop(StreamWriter script)
        {
            // If the SQL server version is older than 2012 then do not script this object
            if ((int)formater.Options.ScriptCompatibility < 110 && (int)formater.Options.ScriptCompatibility > -110)
                return true;

            // The base drop runs first, and a failure there stops the script. System objects still
            // go through the base step but get no DROP statement of their own.
            if (!base.ScriptDrop(script)) return false;

            if (IsSystemObject)
                return true;

            script.Write(this.Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);
            script.Write("DROP SEQUENCE {0};", QualifiedName);
            script.Write(Formater.Delimiter);

            script.Flush();
            return true;
        }

        /// <summary>
        /// Principal id of the sequence
        /// </summary>
        [XmlSerializableAttribute()]
        public int PrincipalId
        {
            // An attached principal takes priority over the stored id. That keeps the value in
            // step if the principal's Id changes after it was assigned.
            get { return OwningPrincipal != null ? OwningPrincipal.Id : principalId; }
            set { principalId = value; }
        }

        /// <summary>
        /// Reference to the schema object
        /// </summary>
        public ISql2005Schema Schema
        {
            get { return schema; }
            set
            {
                schema = value;
                // Clearing the schema resets the id to 0. Assigning a schema copies its Id, which
                // replaces any SchemaId set earlier.
                schemaId = value != null ? value.Id : 0;
            }
        }

        /// <summary>
        /// Schema of the table id
        /// </summary>
        [XmlSerializableAttribute()]
        public int SchemaId
        {
            get { return schemaId; }
            set { schemaId = value; }
        }

        /// <summary>
        /// Schema of the table name
        /// </summary>
        public string SchemaName
        {
            // A stored name is used only while no Schema object is attached. The first read caches
            // an empty string in place of null, so this getter never returns null.
            get { return Schema == null ? schemaName ?? (schemaName = String.Empty) : Schema.Name; }
            set
            {
                // The setter is ignored while a Schema is attached, so that schema's name always
                // wins.
                if (Schema == null)
                    schemaName = value;
            }
        }

        /// <summary>
        /// Owning principal used to establish the ownership of a database object.
        /// For a schema-scoped database object, if the sequence owner is not defined,
        /// the schema owner is used instead.
        /// </summary>
        public ISql2005DatabasePrincipal OwningPrincipal
        {
            get { return owningPrincipal; }
            set
            {
                // Assigning a principal overwrites principalId, and clearing it resets the id to
                // -1. OwningPrincipalId therefore follows the last assignment here.
                owningPrincipal = value;
                if (value != null)
                {
                    principalId = value.Id;
                }
                else
                {
                    principalId = -1;
                }
            }
        }

        /// <summary>
        /// The ID of the owning principal (user, group or role) property value
        /// </summary>
        [XmlSerializableAttribute()]
        public int OwningPrincipalId
        {
            get { return principalId; }
            set { principalId = value; }
        }

        /// <summary>
        /// The name of the owning principal (user, group or role) property value
        /// </summary>
        public string OwningPrincipalName
        {
            // An attached principal's name wins. Otherwise the stored name is returned, or an
            // empty string if there is none, so callers can test it with IsNullOrEmpty.
            get { return OwningPrincipal != null ? OwningPrincipal.Name : owningPrincipalName ?? string.Empty; }
            set
            {
                // The setter is ignored while a principal object is attached.
                if (OwningPrincipal == null) owningPrincipalName = value;
            }
        }

        //////////////////////////////////////
        /// sys.sequence table properties
        //////////////////////////////////////

        /// <summary>
        /// Is sequence published
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsPublished
        {
            get { return isPublished; }
            set { isPublished = value; }
        }

        /// <summary>
        /// Is schema published
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsSchemaPublished
        {
            get { return isSchemaPublished; }
            set { isSchemaPublished = value; }
        }

        /// <summary>
        /// Starting value
        /// </summary>
        [XmlSerializableAttribute()]
        public string StartValue
        {
            get { return startValue; }
            set { startValue = value; }
        }

        /// <summary>
        /// Value of the increment
        /// </summary>
        [XmlSerializableAttribute()]
        public string Increment
        {
            get { return increment; }
            set { increment = value; }
        }

        /// <summary>
        /// Minimum value
        /// </summary>
        [XmlSerializableAttribute()]
        public string MinimumValue
        {
            get { return minimumValue; }
            set { minimumValue = value; }
        }

        /// <summary>
        /// Maximum value
        /// </summary>
        [XmlSerializableAttribute()]
        public string MaximumValue
        {
            get { return maximumValue; }
            set { maximumValue = value; }
        }

        /// <summary>
        /// Current value
        /// </summary>
        [XmlSerializableAttribute()]
        public string CurrentValue
        {
            get { return currentValue; }
            set { currentValue = value; }
        }

        /// <summary>
        /// Is cycling
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsCycling
        {
            get { return isCycling; }
            set { isCycling = value; }
        }

        /// <summary>
        /// Is cached
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsCached
        {
            get { return isCached; }
            set { isCached = value; }
        }

        /// <summary>
        /// Size of the cache
        /// </summary>
        [XmlSerializableAttribute()]
        public int CacheSize
        {
            get { return cacheSize; }
            set { cacheSize = value; }
        }

        /// <summary>
        /// Native type id
        /// </summary>
        [XmlSerializableAttribute()]
        public int NativeTypeId
        {
            get { return nativeTypeId; }
            set { nativeTypeId = value; }
        }

        /// <summary>
        /// User type id
        /// </summary>
        [XmlSerializableAttribute()]
        public int UserTypeId
        {
            get { return userTypeId; }
            set { userTypeId = value; }
        }

        /// <summary>
        /// Precision
        /// </summary>
        [XmlSerializableAttribute()]
        public int Precision
        {
            get { return precision; }
            set { precision = value; }
        }

        /// <summary>
        /// Scale
        /// </summary>
        [XmlSerializableAttribute()]
        public int Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Is exhausted
        /// </summary>
        [XmlSerializableAttribute()]
        public bool IsExhausted
        {
            get { return isExhausted; }
            set { isExhausted = value; }
        }

        //////////////////////////////////////
        /// Other properties
        //////////////////////////////////////

        /// <summary>
        /// Name of the native type
        /// </summary>
        [XmlSerializableAttribute()]
        public string NativeTypeName
        {
            get { return nativeTypeName; }
            set { nativeTypeName = value; }
        }

        /// <summary>
        /// Name of the user type
        /// </summary>
        [XmlSerializableAttribute()]
        public string UserTypeName
        {
            get { return userTypeName; }
            set { userTypeName = value; }
        }

        /// <summary>
        /// Name of the schema of the user type
        /// </summary>
        [XmlSerializableAttribute()]
        public string UserTypeSchemaName
        {
            get { return userTypeSchemaName; }
            set { userTypeSchemaName = value; }
        }

        /// <overloads>
        /// Script change ownership action on the object.
        /// Action will occur unless Ignore Authorization option is set
        /// </overloads>
        /// <summary>
        /// Script change ownership action on the object on the object
        /// </summary>
        /// <param name="script">Output writer</param>
        public virtual bool AlterAuthorization(StreamWriter script)
        {
            // Nothing is written when the object has no explicit owner name, so ownership then
            // stays whatever the server assigns by default.
            if (Formater.Options.IgnoreAuthorization) return true;

            if (!String.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(this.Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);

                script.Flush();
            }
            return true;
        }

        /// <summary>
        /// Script change ownership action on the object on the object
        /// </summary>
        /// <param name="script">Output writer</param>
        /// <param name="enforceForSchemaOwner"></param>
        public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
        {
            // enforceForSchemaOwner overrides the IgnoreAuthorization option. When it is true,
            // some ALTER AUTHORIZATION statement is always written.
            if (Formater.Options.IgnoreAuthorization && enforceForSchemaOwner == false)
                return true;

            if (!String.IsNullOrEmpty(OwningPrincipalName))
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
        /// Script change ownership action on the object on the object
        /// </summary>
        /// <param name="anotherObject">Owning schema to compare with</param>
        /// <param name="script">Output writer</param>
        public virtual bool AlterAuthorization(object anotherObject, StreamWriter script)
        {
            // With an owner name the object is given to that owner. Without one, it goes back to
            // the schema owner only when the object passed in is schema-scoped and has a different
            // principal instance.
            if (Formater.Options.IgnoreAuthorization) return true;

            if (!String.IsNullOrEmpty(OwningPrincipalName))
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab,
                    Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);

                script.Flush();
            }
            else
            {
                var curSchema = anotherObject as ISql2005SchemaScopedObject;
                // This compares object references, not principal ids, so two separate principal
                // objects with the same id still count as different.
                if (curSchema != null && OwningPrincipal != curSchema.OwningPrincipal)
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
    }
}
