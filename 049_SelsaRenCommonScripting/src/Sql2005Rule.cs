/*
 * Gives a SQL 2005 rule the schema, owner, publishing and module settings of schema-scoped
 * objects, alongside what it inherits from SqlRule. Each relationship is held twice: as a live
 * reference (Schema, OwningPrincipal) and as a serialized id and name. The name getters prefer the
 * live reference over the stored string. The three AlterAuthorization overloads either assign a
 * named owner or reset ownership to the schema owner, each under different conditions.
 * ExistsStatement and QualifiedName build the T-SQL that guards and names the rule in scripts, and
 * AddToPermissions reads permission entries from XML into the rule.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005Rule : SqlRule, ISql2005ModuleObject
	{		
		private bool isSchemaBound;
		private bool usesDataBaseCollation;
		private bool isRecompiled;
		private bool nullOnNullInput;
		private int executeAsPrincipalId;
		/// <summary>
		/// Serialized on the field itself; the property for it carries no attribute.
		/// </summary>
		[XmlSerializableAttribute] private string executeAsPrincipalName;
		
		private ISql2005Schema schema;
		private int schemaId;

		private ISql2005DatabasePrincipal owningPrincipal;
		/// <summary>
		/// -1 marks that no owning principal is attached.
		/// </summary>
		private int owningPrincipalId = -1;
		
		[XmlSerializableAttribute] private string schemaName;
		[XmlSerializableAttribute] private string owningPrincipalName;

		bool isPublished;
		bool isSchemaPublished;

		internal Sql2005Rule() : base()
		{
		}

		[XmlSerializableAttribute]
		public bool IsSchemaBound
		{
			get
			{
				return isSchemaBound;
			}
			
			set
			{
				isSchemaBound = value;
			}
		}

		[XmlSerializableAttribute]
		public bool UsesDataBaseCollation
		{
			get
			{
				return this.usesDataBaseCollation;
			}
			
			set
			{
				usesDataBaseCollation = value;
			}
		}

		[XmlSerializableAttribute]
		public bool IsRecompiled
		{
			get
			{
				return isRecompiled;
			}
			
			set
			{
				isRecompiled = value;
			}
		}

		[XmlSerializableAttribute]
		public bool NullOnNullInput
		{
			get
			{
				return this.nullOnNullInput;
			}
			
			set
			{
				this.nullOnNullInput = value;
			}
		}

		[XmlSerializableAttribute]
		public int ExecuteAsPrincipalId
		{
			get
			{
				return executeAsPrincipalId;
			}
			
			set
			{
				executeAsPrincipalId = value;
			}
		}

		public string ExecuteAsPrincipalName
		{
			get
			{
				return executeAsPrincipalName;
			}
			
			set
			{
				executeAsPrincipalName = value;
			}
		}
		
		public ISql2005Schema Schema
		{
			get
			{
				return this.schema;
			}
			set
			{
				this.schema = value;
				// Keeps the id in step with the reference; clearing the schema stores 0.
				this.schemaId = (value != null) ? value.Id : 0;
			}
		}

		[XmlSerializableAttribute]
		public int SchemaId
		{
			get
			{
				return this.schemaId;
			}
			
			set
			{
				this.schemaId = value;
			}

		}

		public ISql2005DatabasePrincipal OwningPrincipal
		{
			get
			{
				return owningPrincipal;
			}

			set
			{
				owningPrincipal = value;

				// Clearing the principal sets the id back to -1 rather than leaving the old id.
				if (value != null)
					owningPrincipalId = value.Id;
				else
					owningPrincipalId = -1;
			}
		}

		[XmlSerializableAttribute]
		public int OwningPrincipalId
		{
			get
			{
				return owningPrincipalId;
			}

			set
			{
				owningPrincipalId = value;
			}
		}

		public string SchemaName
		{
			get
			{
				if(Schema != null)
					return Schema.Name;

				// The stored name is used only while no Schema object is attached. A null stored
				// name is replaced by an empty string on first read, so callers never get null.
				return schemaName ?? (schemaName = string.Empty);
			}
			set
			{
				// Ignored while a Schema is attached, because the getter would return that
				// schema's name anyway.
				if(Schema == null)
					schemaName = value;
			}
		}

		public string OwningPrincipalName
		{
			get
			{
				if (OwningPrincipal != null)
					return OwningPrincipal.Name;

				// Returns an empty string without storing it; the authorization methods test for
				// that empty value.
				return owningPrincipalName ?? string.Empty;
			}
			set
			{
				if(OwningPrincipal == null)
					owningPrincipalName = value;
			}
		}

		[XmlSerializableAttribute]
		public bool IsPublished
		{
			get
			{
				return isPublished;
			}
			
			set
			{
				isPublished = value;
			}
		}

		[XmlSerializableAttribute]
		public bool IsSchemaPublished
		{
			get
			{
				return isSchemaPublished;
			}
			
			set
			{
				isSchemaPublished = value;
			}
		}

		#region ISql2005SchemaObject Members

		public override string QualifiedName
		{
			get	{ return SchemaScoppedObjectHelper.GetQualifiedName(this, formater); }
		}

		public virtual bool AlterAuthorization(StreamWriter script)
		{
			// Nothing is written when IgnoreAuthorization is set or no owner name is known;
			// otherwise the rule is assigned to the owner in square brackets.
			if (Formater.Options.IgnoreAuthorization) return true;

			if (!String.IsNullOrEmpty(OwningPrincipalName))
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

		public virtual bool AlterAuthorization(StreamWriter script, bool enforceForSchemaOwner)
		{
			// enforceForSchemaOwner overrides IgnoreAuthorization. When it is set and no owner
			// name exists, ownership is reset with TO SCHEMA OWNER instead.
			if (Formater.Options.IgnoreAuthorization && !enforceForSchemaOwner)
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

		public virtual bool AlterAuthorization(object anotherObject, StreamWriter script)
		{
			if (Formater.Options.IgnoreAuthorization) return true;

			if (!String.IsNullOrEmpty(OwningPrincipalName))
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
                // With no explicit owner, the reset is written only when the other object is
                // schema-scoped and its OwningPrincipal is a different reference. A rule with no
                // principal compared to one owned by a user gets the reset; two rules that both
                // lack a principal get nothing.
                ISql2005SchemaScopedObject obj = (anotherObject as ISql2005SchemaScopedObject);

				if(obj != null && OwningPrincipal != obj.OwningPrincipal)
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

		public override string ExistsStatement
		{
			get
			{
				// At SQL 2005 level, or with no level chosen, the check looks up sys.objects by
				// OBJECT_ID of the qualified name plus the type filter from ObjectTypeStatement.
				// Levels in between fall back to the SqlRule version.
				if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2005 
                    || Formater.Options.ScriptCompatibility <= ScriptCompatibilityLevel.None)
				{
					return String.Format(CultureInfo.InvariantCulture, 
						"EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}){1})",
													Formater.SqlQuoted(QualifiedName), ObjectTypeStatement);
				}

				return base.ExistsStatement;
			}
		}

		#endregion

		public override object AddToPermissions(object objectToAdd, XmlReader xmlReader)
		{
			// Formatter and parent are set before FromXml so the permission has them while it
			// reads its own data. The permission is then added to this rule and returned.
			SqlPermission permission = CreatePermission(objectToAdd);
			permission.Formater = Formater;
			permission.Parent = this;
			permission.FromXml(xmlReader);

			AddPermission(permission);
			
			return permission;
		}

		#region ISql2005Object Members
		[XmlSerializableAttribute]
		public override string Owner
		{
			// Derived by the shared schema-scoped helper; the setter only writes the base value.
			get { return SchemaScoppedObjectHelper.GetOwner(this); }
			set { base.Owner = value; }
		}

		#endregion
	}
}
