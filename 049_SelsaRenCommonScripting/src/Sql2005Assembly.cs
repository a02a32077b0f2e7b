/*
 * Models a CLR assembly as a server-scoped object and scripts CREATE ASSEMBLY and DROP ASSEMBLY
 * for Sql2005-compatible or Azure12-compatible targets; other targets get no output. Files loaded
 * from XML go through the Files collection's add callback, which builds, parents and deserializes
 * each file and then keys it by Id. CREATE writes the header and an optional AUTHORIZATION line,
 * then FROM followed by the first file's create text and the permission set; each further file is
 * scripted as an alter. Modules belonging to the assembly are registered by key in
 * AssemblyModules.
 */
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005Assembly : Sql2005ServerScopedObject
	{
        /// <summary>
        /// Values of PermissionSet. Any value outside 1..3 maps to an empty PermissionSetString,
        /// and no WITH PERMISSION_SET clause is written.
        /// </summary>
        public const int PERMISSION_SET_SAFE_ACCESS = 1;
        public const int PERMISSION_SET_EXTERNAL_ACCESS = 2;
        public const int PERMISSION_SET_UNSAFE_ACCESS = 3;

		private int permissionSet;
		private bool isVisible = false;
		private string clrName = string.Empty;
		private string manifestFileName = string.Empty;

		/// <summary>
		/// Keyed by each module's Key, and RemoveModule removes by that same key.
		/// </summary>
		private readonly ObjectsCollection assemblyModules = new ObjectsCollection("AssemblyModules");
		private SubObjectsCollection files = new SubObjectsCollection("Files");
	
		internal Sql2005Assembly()
		{
			this.objectClass = SqlObjClass.Assembly;

			// This subscription routes the XML loading of Files through FilesOnAddToCollection.
			this.files.OnAddToCollection2 += new OnAddToCollectionDelegate2(this.FilesOnAddToCollection);

            this.InitOrder();
		}
		
		[XmlSerializable]
		public int PermissionSet
		{
			get { return this.permissionSet; }
			set { this.permissionSet = value; }
		}

		//readonly property
		public string PermissionSetString
		{
			get
			{
				switch(this.permissionSet)
				{
					case PERMISSION_SET_SAFE_ACCESS:
						return "SAFE";
					case PERMISSION_SET_EXTERNAL_ACCESS:
						return "EXTERNAL_ACCESS";
					case PERMISSION_SET_UNSAFE_ACCESS:
						return "UNSAFE";
					default:
						return string.Empty;
				}
			}
		}
		
		[XmlSerializable]
		public bool IsVisible
		{
			get { return this.isVisible; }
			set { this.isVisible = value; }
		}

		[XmlSerializable]
		public string ClrName
		{
			get { return this.clrName; }
			set { this.clrName = value; }
		}

		[XmlSerializable]
		public string ManifestFileName
		{
			get { return this.manifestFileName; }
			set { this.manifestFileName = value; }
		}

		public ObjectsCollection AssemblyModules
		{
			get { return this.assemblyModules; }
		}
	
		internal void AddModule(ISql2005AssemblyModule module)
		{
			this.assemblyModules.Add(module.Key, module);
		}

		internal void RemoveModule(ISql2005AssemblyModule module)
		{
			this.assemblyModules.Remove(module.Key);
		}

		[XmlSerializableMember]
		public SubObjectsCollection Files
		{
			get { return this.files; }
			set { this.files = value; }
		}

		internal virtual Sql2005AssemblyFile CreateAssemblyFile()
		{
			return new Sql2005AssemblyFile();
		}

		/// <summary>
		/// An object that is not a Sql2005AssemblyFile, null included, is replaced by a new file
		/// from the overridable CreateAssemblyFile. Formater and Parent are set before FromXml
		/// runs, and the file is then stored under its Id.
		/// </summary>
		private object FilesOnAddToCollection(object objectToAdd, XmlReader xmlReader)
		{
			Sql2005AssemblyFile file = objectToAdd as Sql2005AssemblyFile;
			if(file == null)
				file = this.CreateAssemblyFile();
			file.Formater = this.Formater;
			file.Parent = this;
			file.FromXml(xmlReader);
			this.AddFile(file);
			return file;
		}

		public void AddFile(Sql2005AssemblyFile file)
		{
			this.files.Add(file.Id, file);
		}

		internal void ClearFiles()
		{
			this.files.Clear();
		}
		
		private void ScriptFilesList(StreamWriter script)
		{
			// The flag becomes true once the first file has been written, which separates the
			// CREATE source from the later files.
			bool first = false;
			foreach (Sql2005AssemblyFile file in Files)
			{
				if (!first)
				{
					first = true;
					// Only the first file is emitted as the CREATE source, and WITH PERMISSION_SET
					// follows it directly. For example, permissionSet 2 writes WITH PERMISSION_SET
					// = EXTERNAL_ACCESS.
					file.ScriptCreate(script);

					if(this.permissionSet >= PERMISSION_SET_SAFE_ACCESS && 
						this.permissionSet <= PERMISSION_SET_UNSAFE_ACCESS)
						script.Write("{0}{1}WITH PERMISSION_SET = {2}", this.Formater.Cr, this.Formater.Tab, this.PermissionSetString);

					script.Write("{0}", this.Formater.Go);
				}
				else
				{
					// Each later file is added through ScriptAlter with a null first argument, and
					// each is followed by its own batch separator.
					file.ScriptAlter(null, script);
					script.Write("{0}", this.Formater.Go);
				}
			}
			script.Flush();
		}

		public override SqlObjClass ObjectClass
		{
			get{return SqlObjClass.Assembly;}
		}

		public override string ObjectClassName
		{
			get{return "Assembly";}
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			// Targets below Sql2005 that are not Azure12-compatible get no script but still report
			// success.
			if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && 
				!Scripting.IsAzure12Compatible(this.Formater.Options.ScriptCompatibility))
			{
				return true;
			}

			script.Write(this.Formater.ProcessSummary(ScriptActionType.Create, this));
			this.ScriptCheckBeforeCreate(script);
			script.Write("CREATE ASSEMBLY {0}{1}", this.QualifiedName, this.Formater.Cr);
			if(!string.IsNullOrEmpty(this.OwningPrincipalName))
				script.Write("{0}AUTHORIZATION {1}{2}", this.Formater.Tab, this.QualifiedOwningName, this.Formater.Cr);
			script.Write("{0}FROM ", this.Formater.Tab);
			this.ScriptFilesList(script);
			script.Flush();

			// The base ScriptCreate runs after the assembly text is flushed, so anything it writes
			// follows the CREATE ASSEMBLY statement.
			return base.ScriptCreate(script);
		}

		public override string ExistsStatement
		{
			get
			{
				// The match uses the plain Name against sys.assemblies, not the qualified name.
				return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.assemblies WHERE [name] = N{0})", this.Formater.SqlQuoted(this.Name));
			}
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			if(this.Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && 
				!Scripting.IsAzure12Compatible(this.Formater.Options.ScriptCompatibility))
				return true;
			// The base drop runs first, and a false result from it aborts before DROP ASSEMBLY is
			// written.
			if(!base.ScriptDrop(script))
				return false;
			script.Write(this.Formater.ProcessSummary(ScriptActionType.Drop, this));
			ScriptCheckBeforeDrop(script);
			script.Write("DROP ASSEMBLY {0}", this.QualifiedName);
			script.Write(this.Formater.Delimiter);
			script.Flush();
			return true;
		}
	}
}
