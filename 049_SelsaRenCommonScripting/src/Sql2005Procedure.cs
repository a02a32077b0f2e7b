/*
 * Represents a stored procedure for SQL Server 2005-level scripting. It holds module options, plus
 * its schema and owner either as resolved objects or as serialized names and ids. The Schema and
 * OwningPrincipal setters keep their id fields in step. SchemaName and OwningPrincipalName return
 * the attached object's name when there is one, and otherwise fall back to the stored string.
 * ScriptCreate runs the base create script first, then appends an ALTER AUTHORIZATION statement
 * when targeting 2005 or later or Azure. Every statement is assembled from the Formater's Cr, Tab,
 * quoting helpers and Delimiter.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    public class Sql2005Procedure : SqlProcedure, ISql2005ModuleObject, ISql2005SchemaScopedObject
    {
        #region Fields

        private bool isSchemaBound;
        private bool usesDataBaseCollation;
        private bool isRecompiled;
        private bool nullOnNullInput;

        private int executeAsPrincipalId;
        [XmlSerializable]
        private string executeAsPrincipalName;

        /// <summary>
        /// Attached schema object. While it is set, SchemaName reads its name and ignores the
        /// stored schemaName string.
        /// </summary>
        private ISql2005Schema schema;
        private int schemaId;
        private ISql2005DatabasePrincipal owningPrincipal;

        [XmlSerializable]
        private string schemaName;
        [XmlSerializable]
        private string owningPrincipalName;
        /// <summary>
        /// -1 is the value meaning no owning principal; the OwningPrincipal setter restores it when
        /// given null.
        /// </summary>
        private int owningPrincipalId = -1;

        private bool isPublished;
        private bool isSchemaPublished;
        #endregion

        #region Constructors and Destructor

        internal Sql2005Procedure()
		{
		}
		#endregion

        #region Properties

        [XmlSerializable]
        public bool IsSchemaBound
		{
			get
			{
				return (isSchemaBound);
			}
			set
			{
				isSchemaBound = value;
			}
        } //IsSchemaBound
        
        [XmlSerializable]
        public bool UsesDataBaseCollation
		{
			get
			{
				return (usesDataBaseCollation);
			}
			set
			{
				usesDataBaseCollation = value;
			}
        } //UsesDataBaseCollation

        [XmlSerializable]
        public bool IsRecompiled
		{
			get
			{
				return (isRecompiled);
			}
			set
			{
				isRecompiled = value;
			}
        } //IsRecompiled
        
        [XmlSerializable]
        public bool NullOnNullInput
		{
			get
			{
				return (nullOnNullInput);
			}
			set
			{
				nullOnNullInput = value;
			}
        } //NullOnNullInput
        
        [XmlSerializable]
        public int ExecuteAsPrincipalId
		{
			get
			{
				return (executeAsPrincipalId);
			}
			set
			{
				executeAsPrincipalId = value;
			}
        } //ExecuteAsPrincipalId
        
        public string ExecuteAsPrincipalName
		{
			get
			{
				return (executeAsPrincipalName);
			}
			set
			{
				executeAsPrincipalName = value;
			}
        } //ExecuteAsPrincipalName
        
        public ISql2005Schema Schema
		{
			get
			{
				return (schema);
			}
			set
			{
				schema = value;
                // Clearing Schema also resets SchemaId to 0. Setting SchemaId directly does not
                // attach a Schema object.
                schemaId = value != null ? value.Id : 0;
			}
        } //Schema
 
        [XmlSerializable]
        public int SchemaId
		{
			get
			{
				return (schemaId);
			}
			set
			{
				schemaId = value;
			}
        } //SchemaId
        
        public ISql2005DatabasePrincipal OwningPrincipal
		{
			get
			{
				return (owningPrincipal);
			}
			set
			{
				owningPrincipal = value;

				// The id follows the attached principal; assigning null puts back the -1 initial
				// value.
				if (value != null)
				{
					owningPrincipalId = value.Id;
				}
				else
				{
					owningPrincipalId = -1;
				}
				
			}
        } //OwningPrincipal

        [XmlSerializable]
        public int OwningPrincipalId
		{
			get
			{
				return (owningPrincipalId);
			}
			set
			{
				owningPrincipalId = value;
			}
        } //OwningPrincipalId
        
        public string SchemaName
		{
			get
			{
				// An attached Schema takes precedence, so the serialized schemaName only matters
				// while Schema is null.
				if (Schema != null) 
				{
					return (Schema.Name);
				}
				else 
				{
					// A null stored name is replaced by an empty string and kept, so this getter
					// never returns null.
					if (schemaName == null)
						schemaName = string.Empty;
					return (schemaName);
				}
			}
			set
			{
				// Writes are dropped while a Schema is attached, because the getter would not read
				// them.
				if (Schema == null)
				{
					schemaName = value;
				}
			}
        } //SchemaName
        
        public string OwningPrincipalName
		{
			get
			{
				if (OwningPrincipal != null)
				{
					return (OwningPrincipal.Name);
				}
				else
				{
					// Same fallback as SchemaName, except a null field is mapped to empty without
					// being stored back.
					return (owningPrincipalName != null ? owningPrincipalName : string.Empty);
				}
			}
			set
			{
				// Ignored while an OwningPrincipal is attached, matching the SchemaName setter.
				if (OwningPrincipal == null)
				{
					owningPrincipalName = value;
				}
			}
        } //OwningPrincipalName

        [XmlSerializable]
        public bool IsPublished
		{
			get
			{
				return (isPublished);
			}
			set
			{
				isPublished = value;
			}
        } //IsPublished
        
        [XmlSerializable]
        public bool IsSchemaPublished
		{
			get
			{
				return (isSchemaPublished);
			}
			set
			{
				isSchemaPublished = value;
			}
        } //IsSchemaPublished

        public override string QualifiedName
		{
			get
			{
                // Built by the shared schema-scoped helper from this object and the formatter, so
                // ALTER AUTHORIZATION and EXISTS use the same name.
                return SchemaScoppedObjectHelper.GetQualifiedName(this, formater);
			}
        } //QualifiedName

        #endregion
        #region ISql2005PermissibleObject

        public virtual bool AlterAuthorization(StreamWriter script)
        {
            // With IgnoreAuthorization set, nothing is written. Every AlterAuthorization overload
            // returns true whether or not it writes.
            if (Formater.Options.IgnoreAuthorization)
                return true;
            
            // A statement is written only when an owner name is known. For example, owner sales
            // gives ALTER AUTHORIZATION ON the qualified name, TO the square-quoted sales, then
            // the delimiter.
            if (OwningPrincipalName != null && OwningPrincipalName.Length > 0) 
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            return (true);
        }

        /// <summary>
        /// enforceForSchemaOwner overrides IgnoreAuthorization. When no owner name is known, it
        /// also makes the method write TO SCHEMA OWNER instead of writing nothing.
        /// </summary>
        public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
        {// if enforceForSchemaOwner is true,
            //Schema owner authorization must be generated regardless of script options settings
            if (Formater.Options.IgnoreAuthorization && !enforceForSchemaOwner)
                return true;

            if (OwningPrincipalName != null && OwningPrincipalName.Length > 0)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO {2}", Formater.Cr, Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
                script.Write(Formater.Delimiter);
                script.Flush();
            }
            else if(enforceForSchemaOwner)
            {//Object Schema owner is forced to be owner of object 
                script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
                script.Write("ALTER AUTHORIZATION");
                script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
                script.Write(Formater.Delimiter);
                script.Flush();
            }

            return (true);
        }

        /// <summary>
        /// Same as the first overload when an owner name exists. Otherwise a TO SCHEMA OWNER
        /// statement is written only if anotherObject passes the checks below.
        /// </summary>
        public virtual bool AlterAuthorization(object anotherObject, StreamWriter script)
		{
            if (Formater.Options.IgnoreAuthorization)
                return true;

			if (OwningPrincipalName != null && OwningPrincipalName.Length > 0) 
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
				// This local schema hides the field of the same name. It is null when
				// anotherObject is not schema-scoped, and then nothing is written.
				ISql2005SchemaScopedObject schema = anotherObject as ISql2005SchemaScopedObject;
				if (schema != null && Object.Equals(OwningPrincipalName, schema.OwningPrincipal))
				{
                    script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization, this));
					script.Write("ALTER AUTHORIZATION");
					script.Write("{0}{1}ON {2}", Formater.Cr, Formater.Tab, QualifiedName);
                    script.Write("{0}{1}TO SCHEMA OWNER", Formater.Cr, Formater.Tab);
					script.Write(Formater.Delimiter);
                    script.Flush();
                }
			}
			return (true);
		}
		#endregion
        #region ISql2005Object Member

        [SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters")]
        public override string ExistsStatement
        {
            get
            {
                // Pre-2005 SQL Server targets reuse the base check. All other targets look up
                // sys.objects by OBJECT_ID of the quoted qualified name, followed by the
                // ObjectTypeStatement suffix.
                if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                {
                    return base.ExistsStatement;
                }
                else
                {
                    return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}){1})", Formater.SqlQuoted(QualifiedName), ObjectTypeStatement);
                }
            }
        }

        #endregion
        #region ISqlObject Member

		/// <summary>
		/// Formater and Parent are assigned before FromXml reads the permission. The permission is
		/// then registered and returned to the caller.
		/// </summary>
		public override object AddToPermissions(Object objectToAdd, System.Xml.XmlReader xmlReader)
		{
			SqlPermission permission = CreatePermission(objectToAdd);
			permission.Formater = Formater;
			permission.Parent = this;
			permission.FromXml(xmlReader);
			AddPermission(permission);
			return permission;
		}
		#endregion

        internal override SqlParameter CreateParameter()
        {
            // Procedures on this level get 2005-specific parameter objects.
            return new Sql2005Parameter();
        }

        [XmlSerializable]
        public override string Owner
        {
            // The owner is read through the schema-scoped helper, while writes go to the base
            // Owner.
            get { return SchemaScoppedObjectHelper.GetOwner(this); }
            set { base.Owner = value; }
        } //Owner
 
        public override bool ScriptCreate(StreamWriter script)
        {
            // If the base script fails, false is returned and no authorization is written.
            // Otherwise ownership is appended only for 2005+ or Azure targets.
            if (!base.ScriptCreate(script))
                return false;

            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
            {
                AlterAuthorization(script);
            }

            return (true);
        }

    }
}
