using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Represents a SQL Server 2005 Default.
	/// </summary>
	public class Sql2005Default: SqlDefault, ISql2005ModuleObject
	{
		#region Constructor

		/// <summary>
		/// This constructor is not intended for public usage.
		/// </summary>
		internal Sql2005Default()
		{
		}

		#endregion

		#region Metadata properties

		private bool isSchemaBound = false;
		/// <summary>
		/// The value is true if it is schemabound.
		/// </summary>
		[XmlSerializable]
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

		private bool usesDataBaseCollation = false;
		/// <summary>
		/// 1 = Uses database collation.
		/// </summary>
		[XmlSerializable]
		public bool UsesDataBaseCollation
		{
			get
			{
				return usesDataBaseCollation;
			}
			set
			{
				usesDataBaseCollation = value;
			}
		}

		private bool isRecompiled = false;
		/// <summary>
		/// 1 = WITH RECOMPILE
		/// </summary>
		[XmlSerializable]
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

		private bool nullOnNullInput = false;
		/// <summary>
		/// 1 = RETURNS NULL ON NULL INPUT or CALLED ON NULL INPUT.
		/// This column is not applicable for CLR functions, and will always return 0.
		/// </summary>
		[XmlSerializable]
		public bool NullOnNullInput
		{
			get
			{
				return nullOnNullInput;
			}
			set
			{
				nullOnNullInput = value;
			}
		}
		
		private int executeAsPrincipalId = 0;
		/// <summary>
		/// The id of the principal for EXECUTE AS.
		/// </summary>
		/// <value>The id of the principal for EXECUTE AS.</value>
		/// <remarks>
		/// Resolve later using ExecuteAsPrincipalName property, or from parent collection
		/// </remarks>
		[XmlSerializable]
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
		[XmlSerializable]
		private string executeAsPrincipalName;
		/// <summary>
		/// The name of the EXECUTE AS principal
		/// </summary>
		/// <value>The name of the EXECUTE AS principal</value>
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
		#endregion

		private ISql2005Schema schema = null;
		/// <summary>
		/// The object owning schema
		/// </summary>
		/// <value>The object owning Schema object instance</value>
		public ISql2005Schema Schema
		{
			get
			{
				return schema;
			}
			set
			{
				schema = value;
				// Clearing the schema resets the id to 0, so SchemaId and Schema stay in step
				// whenever Schema is assigned.
				schemaId = value != null ? value.Id : 0;
			}
		}
		
		private int schemaId = 0;
		/// <summary>
		/// The database object schema Id
		/// </summary>
		/// <value>The database object schema Id</value>
		/// <remarks>
		/// <para>Resolved from Schema, from underlying collection reference, or from the SchemaName</para>
		/// <para>If all refferences fail, the Schema.Id is used</para>
		/// </remarks>
		[XmlSerializable]
		public int SchemaId
		{
			get
			{
				return schemaId;
			}
			set
			{
				schemaId = value;
			}
		}

		private ISql2005DatabasePrincipal owningPrincipal = null;

		/// <summary>
		/// The owning principal.
		/// </summary>
		/// <value>The owning principal.</value>
		public ISql2005DatabasePrincipal OwningPrincipal
		{
			get
			{
				return owningPrincipal;
			}
			set
			{
				owningPrincipal = value;
				// A null principal sets the id to -1, the "not initialized" marker, rather than 0.
				if (value != null)
					owningPrincipalId = value.Id;
				else
					owningPrincipalId = -1;
			}
		}

		/// <summary>
		/// Starts at -1 (not initialized), while SchemaId starts at 0; code testing for "no owner"
		/// must check -1, not 0.
		/// </summary>
		private int owningPrincipalId = -1;
		/// <summary>
		/// The owning principal id.
		/// </summary>
		/// <value>The id.</value>
		/// <remarks>
		/// <para>May be resolved at a later time using OwningPrincipal, OwningPrincipalName or the containing Collection</para>
		/// <para>-1 = not initialized</para>
		/// </remarks>
		[XmlSerializable]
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

		/// <summary>
		/// Schema name, name of the owning schema
		/// </summary>
		public string SchemaName
		{
			get
			{
				// A set Schema always wins over the stored name; with no Schema a null name is
				// replaced by an empty string once and kept.
				if (this.Schema!=null)
					return this.Schema.Name;
				else return this.schemaName??(this.schemaName = string.Empty);

			}
			set
			{
				// Ignored while a Schema object is attached, since the getter would report
				// Schema.Name anyway.
				if (this.Schema==null)
					this.schemaName = value;
			}
		}
		[XmlSerializable]
		string schemaName;

		public string OwningPrincipalName
		{
			get
			{
				// Same precedence as SchemaName: the attached principal's name wins, and the
				// stored name is only used when none is attached.
				if (OwningPrincipal!=null)
				{
					return OwningPrincipal.Name;
				}
				return this.owningPrincipalName??string.Empty;
			}
			set
			{
				// Writes are dropped while OwningPrincipal is set, so assign the name only before
				// attaching a principal.
				if (OwningPrincipal==null)
				{
					owningPrincipalName=value;
				}
			}
		}
		[XmlSerializable]
		string owningPrincipalName;

		bool isPublished = false;
		/// <summary>
		/// True if the object is published
		/// </summary>
		[XmlSerializable]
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

		bool isSchemaPublished = false;
		/// <summary>
		/// True if the schema is published
		/// </summary>
		[XmlSerializable]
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

		#region ISqlObject Members

		/// <summary>
		/// The fully qualified name of the object: [database].[schema].[objectName]
		/// </summary>
		public override string QualifiedName
		{
			get
			{
				return Types.SchemaScoppedObjectHelper.GetQualifiedName(this, this.formater);
			}
		}

		/// <summary>
		/// Alters the schema object authorization
		/// </summary>
		/// <param name="script">The script stream</param>
		/// <returns></returns>
		public virtual bool AlterAuthorization(System.IO.StreamWriter script)
		{
			// Nothing is written when authorization is ignored; the method still reports success.
			if (Formater.Options.IgnoreAuthorization)
				return true;
			// An empty owner writes nothing, because ALTER AUTHORIZATION needs a target principal.
			if (!string.IsNullOrEmpty(OwningPrincipalName))
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization,this));
				script.Write("ALTER AUTHORIZATION");
				script.Write("{0}{1}ON {2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.QualifiedName);
				script.Write("{0}{1}TO {2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.Formater.SquareQuoted(this.OwningPrincipalName));
				script.Write(Formater.Delimiter);
				script.Flush();
			}
			return true;
		}
		/// <summary>
		/// Alters the schema object authorization
		/// </summary>
		/// <param name="script">The script stream</param>
		/// <param name="enforceForSchemaOwner">True if the authorization should be set to schema owner if the owner is empty</param>
		/// <returns></returns>
		public virtual bool AlterAuthorization(System.IO.StreamWriter script,bool enforceForSchemaOwner)
		{
			// enforceForSchemaOwner overrides IgnoreAuthorization, so a statement may still be
			// written when authorization is otherwise skipped.
			if (Formater.Options.IgnoreAuthorization && !enforceForSchemaOwner)
				return true;
			if (!string.IsNullOrEmpty(OwningPrincipalName))
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization,this));
				script.Write("ALTER AUTHORIZATION");
				script.Write("{0}{1}ON {2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.QualifiedName);
				script.Write("{0}{1}TO {2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.Formater.SquareQuoted(this.OwningPrincipalName));
				script.Write(Formater.Delimiter);
				script.Flush();
			}
			else if (enforceForSchemaOwner)
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization,this));
				script.Write("ALTER AUTHORIZATION");
				script.Write("{0}{1}ON {2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.QualifiedName);
				script.Write("{0}{1}TO SCHEMA OWNER",
					this.Formater.Cr,
					this.formater.Tab);
				script.Write(Formater.Delimiter);
				script.Flush();
			}
			return true;
		}
		
		/// <summary>
		/// Alters the schema object authorization
		/// </summary>
		/// <param name="anotherObject">The object to compare owning schema with.</param>
		/// <param name="script">The script.</param>
		/// <returns></returns>
		public virtual bool AlterAuthorization(object anotherObject, System.IO.StreamWriter script)
		{
			if (Formater.Options.IgnoreAuthorization)
				return true;
			if (!string.IsNullOrEmpty(OwningPrincipalName))
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization,this));
				script.Write("ALTER AUTHORIZATION");
				script.Write("{0}{1}ON {2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.QualifiedName);
				script.Write("{0}{1}TO {2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.Formater.SquareQuoted(this.OwningPrincipalName));
				script.Write(Formater.Delimiter);
				script.Flush();
			}
			else
			{
				// With no owner name, ownership is reset only when the other object is
				// schema-scoped and has a different owning principal; principals are compared by
				// reference.
				ISql2005SchemaScopedObject ssobj = anotherObject as ISql2005SchemaScopedObject;
				if (ssobj!=null && OwningPrincipal != ssobj.OwningPrincipal)
				{
					script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization,this));
					script.Write("ALTER AUTHORIZATION");
					script.Write("{0}{1}ON {2}",
						this.Formater.Cr,
						this.formater.Tab,
						this.QualifiedName);
					script.Write("{0}{1}TO SCHEMA OWNER",
						this.Formater.Cr,
						this.formater.Tab);
					script.Write(Formater.Delimiter);
					script.Flush();
				}
			}
			return true;
		}

		
		/// <summary>
		/// ExistsStatement - uses sys.objects
		/// </summary>
		public override string ExistsStatement
		{
			get
			{
				// sys.objects is used for SQL Server 2005 and later and also for the SqlCE range
				// at or below SqlCE20; the versions in between use the base statement.
				if (((int)Formater.Options.ScriptCompatibility >= (int)ScriptCompatibilityLevel.Sql2005)
					||((int)Formater.Options.ScriptCompatibility<=(int)ScriptCompatibilityLevel.None))
					return string.Format("EXISTS(SELECT * FROM sys.objects WHERE [object_id] = OBJECT_ID(N{0}){1})",this.Formater.SqlQuoted(this.QualifiedName),this.ObjectTypeStatement);
				else
					return base.ExistsStatement;
			}
		}
		/// <summary>
		/// The Sql object generic owner
		/// </summary>
		/// <value></value>
		/// <remarks>Returns the value stored by Setter, or the OwnerName.</remarks>
		[XmlSerializable]
		public override string Owner
		{
			get
			{
				// The getter ignores the value given to the setter and returns what the helper
				// derives for this object.
				return SelsaRen.Common.Scripting.Types.SchemaScoppedObjectHelper.GetOwner(this);
			}
			set
			{
				base.Owner = value;
			}
		}
		#endregion
	}
}
