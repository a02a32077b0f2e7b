/*
 * Tracks a project's file state (new, dirty, on disk, file name) and wraps loading and saving
 * around the abstract DoLoad and DoSave hooks that subclasses supply. LoadFromFile resets through
 * New before calling DoLoad. Only when the load succeeds does it record the name, set the flags
 * and raise FileOpen. Save makes sure the target directory exists, calls DoSave, then records the
 * full path, clears IsDirty and raises FileSave.
 */
using System;
using System.IO;

namespace SelsaRen.Common.Misc
{
    public abstract partial class ProjectBase
    {
        public delegate void FileActionEvent(string filename);
        #region public members

        public event FileActionEvent FileOpen;
        public event FileActionEvent FileSave;

        public string FileTypeName;

        public bool IsDirty
        {
            get;
            set;
        }

        public bool IsExists
        {
            get;
            set;
        }


        public bool IsNew
        {
            get;
            set;
        }


        /// <summary>
        /// The base setter discards any value, so unless a subclass overrides it this is always the
        /// process's current directory.
        /// </summary>
        public virtual string ProjectFolder
        {
            get
            {
                return Environment.CurrentDirectory;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gives "*" while the project is new, otherwise the file name without its directory.
        /// </summary>
        public string ProjectName
        {
            get
            {
                if(!IsNew)
                    return Path.GetFileName(FileName);
                return "*";

            }
        }
        public abstract string CurrentExt
        {
            get;
        }

        public abstract string Filter
        {
            get;
        }

        public string FileName
        {
            get
            ;set;
        }

        /// <summary>
        /// FileName stays null here until New or a load or save assigns it.
        /// </summary>
        public ProjectBase()
        {
            IsNew = true;
            FileTypeName = "Project";
        }
        #endregion public members

        public ProjectBase(string fileTypeName): this()
        {
           
            FileTypeName = fileTypeName;
        }

        /// <summary>
        /// With FileTypeName "Project" and CurrentExt "prj" this gives "New Project.prj".
        /// </summary>
        protected string DefaultFileName
        {
            get
            {
                return string.Format("New {0}.{1}", FileTypeName, this.CurrentExt);
            }
        }

        protected string FileNameOnly
        {
            get
            {
                return Path.GetFileName(FileName);
            }
        }


        public bool LoadFromFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                // A failed DoLoad leaves the project reset to a fresh default, not its earlier
                // contents; a missing file returns false before any reset.
                New();
                if (DoLoad(fileName))
                {
                    FileName = fileName;
                    IsNew = false;
                    IsExists = true;
                    if (FileOpen != null)
                        FileOpen(fileName);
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
            FileInfo fi = new FileInfo(fileName);
            if (!fi.Directory.Exists)
                fi.Directory.Create();

            // Relative names are resolved against the current directory, so FileName always ends
            // up absolute; if DoSave throws, no state changes and FileSave is not raised.
            var newName = fi.FullName;
            DoSave(newName);
            FileName = newName;
            IsNew = false;
            IsDirty = false;
            IsExists = true;
            if (FileSave != null)
                FileSave(newName);
        }

        protected abstract bool DoLoad(string fileName);

        protected abstract void DoSave(string fileName);
    }
}
