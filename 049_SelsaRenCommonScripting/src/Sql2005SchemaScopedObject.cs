/*
 * Base class for SQL 2005 objects that live inside a schema and may have their own owner. It keeps
 * the schema and owning principal both as live references and as serialized ids and names, with
 * name getters that prefer the live reference. Changing the schema rebuilds the collection key,
 * while changing the owner only updates its id. The AlterAuthorization overloads write ALTER
 * AUTHORIZATION either to a named owner or back to the schema owner. The qualified name and owner
 * come through a shared helper.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
	public abstract class Sql2005SchemaScopedObject : SqlObject, ISql2005SchemaScopedObject
	{
		private ISql2005Schema schema;
		private int schemaId;

		private ISql2005DatabasePrincipal owningPrincipal;
		private int owningPrincipalId = -1;

		[XmlSerializableAttribute] private string schemaName;
		[XmlSerializableAttribute] private string owningPrincipalName;
	
		bool isPublished;
		bool isSchemaPublished;

		internal Sql2005SchemaScopedObject() : base()
		{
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
				// A null schema stores id 0; RebuildKey runs after both fields change, so the key
				// reflects the new schema.
				this.schemaId = (value != null) ? value.Id : 0;

				RebuildKey();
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

				// -1 marks no principal; the key is not rebuilt here.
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

				// Used only while no Schema is attached; a null stored name becomes empty on first
				// read.
				return schemaName ?? (schemaName = string.Empty);
			}
			set
			{
				// Writes are dropped while a Schema is attached, so set the name before attaching
				// one, or clear the schema first.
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

				// Returns empty rather than null; the authorization methods test for that empty
				// value.
				return owningPrincipalName ?? string.Empty;
			}
			set
			{
				if (OwningPrincipal == null)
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
			// Nothing is written when authorization is ignored or no owner name is known.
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
			// enforceForSchemaOwner overrides IgnoreAuthorization. When no owner name exists, it
			// writes TO SCHEMA OWNER instead.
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
				// Without an explicit owner, the reset is written only when the other object is
				// schema-scoped and holds a different principal reference. This object with no
				// principal, compared to one owned by a user, produces a reset; two objects that
				// both lack a principal produce none.
				ISql2005SchemaScopedObject obj = anotherObject as ISql2005SchemaScopedObject;
			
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

		#endregion

		#region ISql2005Object Members
		public override string Owner
		{
			get { return SchemaScoppedObjectHelper.GetOwner(this); }
			set { base.Owner = value; }
		}

		public override string ExistsStatement
		{
			get
			{
				// Uses OBJECT_ID on the schema-qualified name with no object type filter, so any
				// object of that name in sys.objects matches.
				return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}))",
							Formater.SqlQuoted(QualifiedName));
			}
		}

		#endregion
	}
}
