/*
 * Abstract file-backed document with a new, load and save cycle tracked by the IsNew, IsDirty and
 * IsExists flags. Subclasses supply the file format through DoLoad and DoSave, plus the extension
 * and filter strings. LoadFromFile and Save update the file name and flags only after the subclass
 * call returns, then raise FileOpen or FileSave.
 */
using System;
using System.IO;

namespace SelsaRen.Common.Misc
{
	public abstract class ProjectBase
	{
		public string FileTypeName;

		#region Public abstract properties
		public abstract string CurrentExt { get; }
		public abstract string Filter { get; }
		#endregion

	    #region Public Delegates and Events
		public delegate void FileActionEvent(string filename);
		public event FileActionEvent FileOpen;
		public event FileActionEvent FileSave;
		#endregion Public Delegates and Events

		#region Protected abstract virtual methods
		protected abstract bool DoLoad(string fileName);
		protected abstract void DoSave(string fileName);
		#endregion

		#region ctor/dtor
		public ProjectBase()
		{
			IsNew = true;
			FileTypeName = "Project";
		}
		public ProjectBase(string fileTypeName)
			: this()
		{
			FileTypeName = fileTypeName;
		}
		#endregion

	    #region Public properties
		public string FileName
		{
			get;
			set;
		}

		public bool IsDirty
		{
			get;
			set;
		}

		public bool IsExists { get; set; }

		public bool IsNew
		{
			get; 
			set; 
		}

		public virtual string ProjectFolder
		{
			get { return Environment.CurrentDirectory; }
			set { }
		}

		public string ProjectName
		{
			// A new project shows as '*' instead of its default file name.
			get { return (IsNew ? "*" : StrUtils.ExtractFileName(FileName)); }
		}
		#endregion

		#region protected

		protected string DefaultFileName
		{
			// For example, type Project with extension xyz gives 'New Project.xyz'.
			get { return string.Format("New {0}.{1}", FileTypeName, CurrentExt); }
		}

		protected string FileNameOnly
		{
			get { return (StrUtils.ExtractFileName(FileName)); }
		}

		#endregion protected

		#region Public methods
		public bool LoadFromFile(string fileName)
		{
			// A missing file returns false without touching the current state. Otherwise New
			// resets the state before DoLoad, so a failed load leaves a fresh unnamed project.
			if (File.Exists(fileName))
			{
				New();
				if (DoLoad(fileName))
				{
					FileName = fileName;
					IsNew = false;
					IsExists = true;
					if (FileOpen != null)
                    {
						FileOpen(fileName);
                    }
					return true;
				}
			}
			return false;
		}

		public virtual void New()
		{
			FileName = DefaultFileName;
			IsNew = true;
			IsDirty = false;
			IsExists = false;
		}

		public void Save(string fileName)
		{
			// Creates the target folder if needed. The stored name is the full path, so a relative
			// name is resolved against the current directory.
			FileInfo fi = new FileInfo(fileName);
			if (!fi.Directory.Exists)
            {
				fi.Directory.Create();
            }
			string full_path = fi.FullName;
			DoSave(full_path);
			FileName = full_path;
			IsNew = false;
			IsDirty = false;
			IsExists = true;
			if (FileSave != null)
            {
				FileSave(full_path);
            }
		}
		#endregion Public methods
	}
}
