using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// A SQL Server 2005 fulltext catalog. 
	/// </summary>
    public class Sql2005FulltextCatalog:  SqlFulltextCatalog ,ISql2005ServerScopedObject
    {
		/// <summary>
		/// This constructor is not intended for public usage.
		/// </summary>
		internal Sql2005FulltextCatalog()
        {
			this.objectClass = SqlObjClass.FulltextCatalog;
			InitOrder();
        }

		#region metadata

		private bool isDefault = false;
		/// <summary>
		/// True if the database is the default full-text catalog in the database.
		/// </summary>
		/// <value>True if the database is the default full-text catalog in the database.</value>
		[XmlSerializable]
		public bool IsDefault
		{
			get
			{
				return isDefault;
			}
			set
			{
				isDefault = value;
			}
		}
		private bool isAccentSensitivityOn = false;
		/// <summary>
		/// True if accent sensitivity is on, accent-sensitivity catalogs consider accented letters when full-text queries are run against the catalog.
		/// </summary>
		/// <value>True if accent sensitivity is on</value>
		[XmlSerializable]
		public bool IsAccentSensitivityOn
		{
			get
			{
				return isAccentSensitivityOn;
			}
			set
			{
				isAccentSensitivityOn = value;
			}
		}
		private int dataSpaceId = 0;
		/// <summary>
		/// The ID of the filegroup containing the full-text catalog.
		/// </summary>
		[XmlSerializable]
		public int DataSpaceId
		{
			get
			{
				return dataSpaceId;
			}
			set
			{
				dataSpaceId = value;
			}
		}
		private string fileGroupName = String.Empty;
		/// <summary>
		/// The Name of the filegroup that contains the full-text catalog.
		/// </summary>
		[XmlSerializable]
		public string FileGroupName
		{
			get
			{
				return fileGroupName;
			}
			set
			{
				fileGroupName = value;
			}
		}

		private int fulltextFileId = 0;
		/// <summary>
		/// Optional identifier that allows you to establish an explicit 
		/// relationship between SQL Server and a full-text catalog file. If a value is not specified, the relationship is implicit. SQL Server chooses the appropriate file name during migration by generating a new GUID. The value 0 is not allowed.
		/// </summary>
		[XmlSerializable]
		public int FulltextFileId
		{
			get
			{
				return fulltextFileId;
			}
			set
			{
				fulltextFileId = value;
			}
		}
		private SqlFileGroup fileGroup = null;

		/// <summary>
		/// File group object.
		/// </summary>
		/// <value></value>
		[XmlSerializableMember]
		public SqlFileGroup FileGroup
		{
			get
			{
				return this.fileGroup;
			}
			set
			{
				fileGroup = value;
			}
		}

		

		#endregion

		#region ISqlObject Members

		/// <summary>
		/// Gets the object class
		/// </summary>
		/// <value></value>
		public override SqlObjClass ObjectClass
		{
			get
			{
				return SqlObjClass.FulltextCatalog;
			}
		}
		/// <summary>
		/// Gets the object class name.
		/// </summary>
		/// <value></value>
		public override string ObjectClassName
		{
			get
			{
				return "Fulltext Catalog";
			}
		}

		/// <summary>
		/// Overrides the ScriptCreate
		/// </summary>
		/// <param name="script"></param>
		/// <returns></returns>
		public override bool ScriptCreate(StreamWriter script)
		{
			// Only versions between SqlCE20 and Sql90 use the base script; SQL Server 2005 and
			// later, and the SqlCE range, get the CREATE below.
			if (this.Formater.Options.ScriptCompatibility<ScriptCompatibilityLevel.Sql2005 && this.Formater.Options.ScriptCompatibility>ScriptCompatibilityLevel.None)
				return base.ScriptCreate(script);
			else
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.Create,this));
				ScriptCheckBeforeCreate(script);
				script.Write("CREATE FULLTEXT CATALOG {0}",
					this.QualifiedName);

				// The optional clauses are skipped when empty, so SQL Server applies its own
				// defaults for filegroup, path and owner.
				if (!string.IsNullOrEmpty(this.FileGroupName))
					script.Write("{0}{1}ON FILEGROUP {2}",
						this.Formater.Cr,
						this.Formater.Tab,
						this.Formater.SquareQuoted(this.FileGroupName));

				if (!string.IsNullOrEmpty(this.FulltextCatalogPath))
					script.Write("{0}{1}IN PATH {2}",
						this.Formater.Cr,
						this.Formater.Tab,
						this.Formater.SqlQuoted(this.FulltextCatalogPath));

				// Accent sensitivity is always written, so OFF is stated explicitly instead of
				// being left to the server default.
				script.Write("{0}{1}WITH ACCENT_SENSITIVITY = {2}",
					this.Formater.Cr,
					this.Formater.Tab,
					this.IsAccentSensitivityOn?"ON":"OFF");

				if (this.IsDefault)
					script.Write("{0}{1}AS DEFAULT",
						this.Formater.Cr,
						this.Formater.Tab);

				if (!string.IsNullOrEmpty(this.OwningPrincipalName))
					script.Write("{0}{1}AUTHORIZATION {2}",
						this.Formater.Cr,
						this.Formater.Tab,
						this.Formater.SquareQuoted(this.OwningPrincipalName));
				
				// Extended properties and permissions are written after the delimiter, so they run
				// once the catalog exists.
				script.Write(Formater.Delimiter);
				CreateExProperties(script);
				ScriptCreatePermissions(script);
				script.Flush();
			}

			return true;
		}
		/// <summary>
		/// Gets the exists statement.
		/// </summary>
		/// <value></value>
		public override string ExistsStatement
		{
			get
			{
				if (this.Formater.Options.ScriptCompatibility>=ScriptCompatibilityLevel.Sql2005
					||this.Formater.Options.ScriptCompatibility<=ScriptCompatibilityLevel.None)
					return string.Format(CultureInfo.InvariantCulture,"EXISTS(SELECT * FROM sys.fulltext_catalogs WHERE [name] = N{0})",this.Formater.SqlQuoted(this.Name));
				else
					return base.ExistsStatement;
			}
		}
		/// <summary>
		/// Overrides the ScriptDrop
		/// </summary>
		/// <param name="script"></param>
		/// <returns></returns>
		public override bool ScriptDrop(StreamWriter script)
		{
			if (this.Formater.Options.ScriptCompatibility>=ScriptCompatibilityLevel.Sql2005
				||this.Formater.Options.ScriptCompatibility<=ScriptCompatibilityLevel.None)
			{
				// Extended properties are dropped before the catalog they belong to.
				DropExProperties(script);
				script.Write(Formater.ProcessSummary(ScriptActionType.Drop,this));
				ScriptCheckBeforeDrop(script);
				script.Write("DROP FULLTEXT CATALOG {0}",
					this.QualifiedName);

				script.Write(Formater.Delimiter);
				script.Flush();
			}
			else
				return base.ScriptDrop(script);
			return true;
		}
		#endregion
		private int principalId = -1;


		/// <summary>
		/// The owning principal id.
		/// </summary>
		/// <value></value>
		[XmlSerializable]
		public int PrincipalId
		{
			get
			{
				// An attached principal's id wins over the stored value; -1 means there is no
				// owner id.
				if (OwningPrincipal!=null)
				{
					return OwningPrincipal.Id;
				}
				return principalId;
			}
			set
			{
				principalId = value;
			}
		}

		private ISql2005DatabasePrincipal owningPrincipal = null;
		/// <summary>
		/// The owning principal
		/// </summary>
		/// <value></value>
		public ISql2005DatabasePrincipal OwningPrincipal
		{
			get
			{
				return owningPrincipal;
			}
			set
			{
				owningPrincipal = value;
				// The key is rebuilt because it depends on the owner.
				RebuildKey();
			}
		}

		[XmlSerializable]
		string owningPrincipalName;

		/// <summary>
		/// The owning principal name
		/// </summary>
		/// <value></value>
		public string OwningPrincipalName
		{
			get
			{
				if (OwningPrincipal!=null)
				{
					return OwningPrincipal.Name;
				}
				return this.owningPrincipalName??string.Empty;
			}
			set
			{
				if (OwningPrincipal==null)
				{
					owningPrincipalName=value;
				}
			}
		}

		internal string AuthorizationType
		{
			get
			{
				// For this class ObjectClass is always FulltextCatalog, so the "FULLTEXT
				// CATALOG::" entry is the one used.
				switch(this.ObjectClass)
				{
					case SqlObjClass.XmlSchemaCollection:
						return "XML SCHEMA COLLECTION::";
					case SqlObjClass.Schema:
						return "SCHEMA::";
					case SqlObjClass.Route:
						return "ROUTE::";
					case SqlObjClass.FulltextCatalog:
						return "FULLTEXT CATALOG::";
					case SqlObjClass.Contract:
						return "CONTRACT::";
					case SqlObjClass.Service:
						return "SERVICE::";
					case SqlObjClass.MessageType:
						return "MESSAGE TYPE::";
					case SqlObjClass.Assembly:
						return "ASSEMBLY::";
					case SqlObjClass.RemoteServiceBinding:
						return "REMOTE SERVICE BINDING::";
					default:
						return string.Empty;
						
				}
			}
		}

		/// <summary>
		/// Alters the schema object authorization
		/// </summary>
		/// <param name="script">The script stream</param>
		/// <returns></returns>
		public virtual bool AlterAuthorization(System.IO.StreamWriter script)
		{
			if (Formater.Options.IgnoreAuthorization)
				return true;
			if (!string.IsNullOrEmpty(this.OwningPrincipalName))
			{
				script.Write(Formater.ProcessSummary(ScriptActionType.AlterAuthorization,this));
				script.Write("ALTER AUTHORIZATION");
				// Arguments {3}{2} put the class prefix before the name, e.g. "ON FULLTEXT
				// CATALOG::[Cat1]".
				script.Write("{0}{1}ON {3}{2}",
					this.Formater.Cr,
					this.formater.Tab,
					this.QualifiedName,
					this.AuthorizationType);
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
		/// Metadata column for the owner.
		/// </summary>
		public override string Owner
		{
			get
			{
				// An attached principal's name wins over the base owner value.
				if (this.OwningPrincipal!=null)
					return this.OwningPrincipal.Name;
				return base.Owner;
			}
			set
			{
				base.Owner = value;
			}
		}
		/// <summary>
		/// Gets the quallify name.
		/// </summary>
		/// <value></value>
		public override string QualifiedName
		{
			get
			{
				// The catalog is scoped to the database, so its qualified name is only the
				// bracketed name with no schema.
				return this.Formater.SquareQuoted(this.Name);
			}
		}
    }
}
