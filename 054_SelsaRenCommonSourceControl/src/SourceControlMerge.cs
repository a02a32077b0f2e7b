/*
 * Abstract base for a merge between two repository locations, keeping the source and target
 * repository paths, their implementors and a private scratch folder under the system temp path
 * that holds SourceFolder and TargetFolder copies. SetSource parses a new source path, logs out
 * any current source implementor, empties its local copy and clears the implementor reference.
 * Logout tears down both implementors and deletes the whole scratch folder. Its name is a GUID
 * created on first use and reset by Logout, so the next use gets a fresh folder. Find walks a
 * relative path down a repository folder, and Compare tells which local copy a resolution path
 * points at.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Helpers.Types;
using SelsaRen.Common.SourceControl.Properties;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Merge class for source code
    /// </summary>
    public abstract class SourceControlMerge : ISourceControlMerge
    {
        #region Properties

        protected string m_sourceRepoPath = string.Empty;
        protected string m_targetRepoPath = string.Empty;
        protected string m_commitMessage = string.Empty;
        /// <summary>
        /// Empty or null means no folder name yet; TempFolder fills it on demand.
        /// </summary>
        private string m_tempFolder;
        public abstract ISourceControlResponse Merge(string source, string target, long sourceVersion, string comment, bool commitRemotely = false);
        public abstract ISourceControlResponse Commit(string message = null, bool commitRemotely = false);
        public abstract ISourceControlFolder TargetRoot { get; }
        public abstract ISourceControlFolder SourceRoot { get; }
        public abstract ISourceControlResponse Resolve(string conflictFile, ResolveMergeConflictAction action, string solutionPath = null);
        protected abstract ISourceControlImplementor TargetImplementor { get; }
        protected abstract ISourceControlImplementor SourceImplementor { get; }
        #endregion

        protected SourceControlImplementor m_implementor;
        protected ISourceControlImplementor m_sourceImplementor;
        protected ISourceControlImplementor m_targetImplementor;
        public SourceControlMerge(SourceControlImplementor implementor)
        {
            m_implementor = implementor;
            ConflictFiles = new List<string>();
        }
        /// <summary>
        /// Strips every leading '$' (for "$$/Main" both go) and normalizes to remote delimiters
        /// with trimming. Any exception, such as a null input failing on StartsWith, is logged and
        /// gives false with output null.
        /// </summary>
        protected virtual bool TryParsePath(string input, out string output)
        {
            output = null;
            try
            {
                if (input.StartsWith("$"))
                {
                    input = input.TrimStart("$".ToCharArray());
                }
                input = PathHelper.Normalize(input, PathNormalizeType.RemoteDelimiter | PathNormalizeType.AllTrim);
                output = input;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
            return true;
        }
        protected virtual string LocalTempFolder()
        {
            return Path.Combine(Path.GetTempPath(), TempFolder);
        }
        /// <summary>
        /// Splits the normalized path on backslashes and descends one segment at a time. For
        /// "A\B\c.txt" it finds A in folder, then B in A, then c.txt in B. A missing first segment
        /// returns null at once; a later missing segment, or a file met before the last segment,
        /// makes the ?. yield null, and it stays null to the end.
        /// </summary>
        protected virtual ISourceControlItem Find(ISourceControlFolder folder, string entity)
        {
            entity = PathHelper.Normalize(entity, PathNormalizeType.LocalDelimiter);
            string[] entityArray = entity.Split('\\');
            if (entityArray.Any())
            {
                ISourceControlItem item = folder.Find(entityArray.First());
                if (object.ReferenceEquals(item, null))
                    return null; // source item is not existing in the repository
                for (int i = 1; i < entityArray.Count(); i++)
                {
                    item = (item as ISourceControlFolder)?.Find(entityArray[i]);
                }
                return item;
            }
            return null;
        }
        /// <summary>
        /// Paths match ignoring case. Returns 0 for an empty path or for the target copy, -1 for
        /// the source copy and 1 for anything else. For entity "x.cs", TargetFolder\x.cs gives 0
        /// and SourceFolder\x.cs gives -1.
        /// </summary>
        protected virtual int Compare(string entity, string solutaionPath)
        {
            string targetPath = $"{PathHelper.Combine(TargetFolder, entity, PathNormalizeType.LocalDelimiter)}";
            if (string.IsNullOrEmpty(solutaionPath))
            {
                return 0;
            }
            else if (string.Compare(targetPath, solutaionPath, true) == 0)
            {
                return 0;
            }
            else if (string.Compare($"{PathHelper.Combine(SourceFolder, entity, PathNormalizeType.LocalDelimiter)}", solutaionPath, true) == 0)
            {
                return -1;
            }
            return 1;

        }

        /// <summary>
        /// Recomputed on every access, so after Logout it points into the newly named scratch
        /// folder.
        /// </summary>
        protected string SourceFolder { get { return System.IO.Path.Combine(LocalTempFolder(), "SourceFolder"); } }

        protected string TargetFolder { get { return System.IO.Path.Combine(LocalTempFolder(), "TargetFolder"); } }
        /// <summary>
        /// Any directory whose name starts with '.' is skipped with all its contents, the starting
        /// directory included. Files with such names are still copied. Existing target files are
        /// overwritten.
        /// </summary>
        protected virtual void CopyItems(DirectoryInfo source, DirectoryInfo target)
        {
            if (source.Name.StartsWith("."))
                return;

            if (!Directory.Exists(target.FullName))
            {
                Directory.CreateDirectory(target.FullName);
            }
            // Copy each file into the new directory.
            foreach (FileInfo fi in source.GetFiles())
            {
                fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
            }
            // Copy each subdirectory using recursion.
            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir =
                    target.CreateSubdirectory(diSourceSubDir.Name);
                CopyItems(diSourceSubDir, nextTargetSubDir);
            }
        }
        public virtual void Logout()
        {
            try
            {
                // An exception here is logged, and the steps after it are not run.
                m_targetImplementor?.Logout();
                m_targetImplementor = null;
                m_sourceImplementor?.Logout();
                m_sourceImplementor = null;
                // The path is read before m_tempFolder is cleared. Otherwise TempFolder would make
                // a new GUID, and the old folder would never be removed.
                var dirPath = LocalTempFolder();
                m_tempFolder = string.Empty;
                IOHelper.CleanDirectory(dirPath, true);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
        public virtual ISourceControlResponse SetSource(string sourceBranch)
        {
            var response = new SourceControlResponse();
            string sourcePath = null;
            // On a parse failure only a warning is returned, and the current source path and
            // implementor stay as they were.
            if (!TryParsePath(sourceBranch, out sourcePath))
            {
                response.AddWarning(Resources.PARSE_PATH_ERROR, sourceBranch);
                return response;
            }
            try
            {
                if (m_sourceImplementor != null)
                {
                    m_sourceImplementor.Logout();
                    IOHelper.CleanDirectory(SourceFolder, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // A failed logout or cleanup is reported as an error, but the new path is still
                // stored and the implementor still cleared below.
                response.AddError("SetSource failed: '{0}' Message: '{1}'", sourceBranch, ex.Message);
            }
            m_sourceRepoPath = sourcePath;
            m_sourceImplementor = null;
            return response;
        }

        private string TempFolder
        {
            get
            {
                if (string.IsNullOrEmpty(m_tempFolder))
                {
                    m_tempFolder = Guid.NewGuid().ToString();
                }
                return m_tempFolder;
            }
        }

        public List<string> ConflictFiles { get; set; }
    }
}
