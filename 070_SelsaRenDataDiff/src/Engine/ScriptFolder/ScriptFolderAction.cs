namespace SelsaRen.DataDiff.Engine.ScriptFolder
{
    using System;
    using System.IO;
    using SelsaRen.Common.Scripting;
    using SelsaRen.DataDiff.Engine.Data.CatalogObjects;

    /// <summary>
    /// Represents one item from comparison result - it will be used as a
    /// instruction for synchronization.
    /// </summary>
    public class ScriptFolderAction
    {
        private readonly string rootFolder;
        private string filePath;

        /// <summary>
        /// Initializes a new instance of the ScriptFolderAction class.
        /// </summary>
        internal ScriptFolderAction(String rootFolder, ScriptFileSyncAction fileAction, CatalogDataObject co)
        {
            this.rootFolder = rootFolder;
            this.FileAction = fileAction;
            // Throws if co is null; either side may be null when the table exists on one side
            // only.
            this.SourceObject = co.Source;
            this.DestinationObject = co.Destination;
            this.DataDiffObject = co;
        }
        /// <summary>
        /// Initializes a new instance of the ScriptFolderAction class for DbSettingsInfo file.
        /// </summary>
        private ScriptFolderAction(String rootFolder, ScriptFileSyncAction fileAction)
        {
            // The settings file has no compared table, so all object properties stay null and
            // callers must check IsDbSettingsInfoFile before using them.
            this.rootFolder = rootFolder;
            this.FileAction = fileAction;
            this.SourceObject = null;
            this.DestinationObject = null;
            this.DataDiffObject = null;
            this.IsDbSettingsInfoFile = true;
        }

        /// <summary>
        /// Gets or sets whole object from comparison result.
        /// </summary>
        public CatalogDataObject DataDiffObject { get; set; }

        /// <summary>
        /// Gets the source object of comparison (object from column "Source").
        /// </summary>
        /// <remarks>
        /// This property can be NULL if object exists only in destination.
        /// </remarks>
        public SelsaRen.Common.Scripting.ITabledObject SourceObject { get; }

        /// <summary>
        /// Gets the destination object of comparison (object from column "Destination").
        /// </summary>
        /// <remarks>
        /// This property can be NULL if object exists only in source.
        /// </remarks>
        public SelsaRen.Common.Scripting.ITabledObject DestinationObject { get; }

        /// <summary>
        /// Gets the action to perform with the script file.
        /// </summary>
        public ScriptFileSyncAction FileAction { get; }


        /// <summary>
        /// File name rendered per script name format.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Absolute file path.
        /// </summary>
        public string FilePath
        {
            get { return this.filePath; }
            set { filePath = value; }
        }

        /// <summary>
        /// True only for instances built through CreateDbInfoAction.
        /// </summary>
        internal bool IsDbSettingsInfoFile { get; }

        /// <summary>
        /// File path relative to root folder (RootPath directory).
        /// </summary>
        public string RelativePath
        {
            get
            {
                // Assumes FilePath starts with rootFolder; otherwise the result is meaningless or
                // Substring throws. Throws if FilePath is still null.
                int rootPathLength = this.rootFolder.Length;
                // Skips the separator after the root so the result never starts with a backslash:
                // root "C:\Proj" (length 7) and file "C:\Proj\Data\T.sql" give "Data\T.sql".
                if (!this.rootFolder.EndsWith(@"\", StringComparison.Ordinal))
                {
                    // Only a backslash counts as a trailing separator; a root ending in "/" is
                    // treated as having none.
                    rootPathLength++;
                }

                return this.filePath.Substring(rootPathLength);
            }
        }

        /// <summary>
        /// Return string representation of this item.
        /// </summary>
        public override string ToString()
        {
            // Source prints its qualified name or "null", while the destination is formatted
            // through its own ToString.
            return string.Format("{0}: src-{1}, dst-{2}", this.FileAction, this.SourceObject == null ? "null" : this.SourceObject.QualifiedName, this.DestinationObject);
        }

        /// <summary>
        /// Create new action for DbSettingsInfo file.
        /// </summary>
        /// <param name="rootFolder">Of the scripted project.</param>
        /// <param name="fileAction">Action with file.</param>
        /// <returns>New instance of ScriptFolderAction.</returns>
        internal static ScriptFolderAction CreateDbInfoAction(string rootFolder, ScriptFileSyncAction fileAction)
        {
            // The private constructor is reachable only through this method, so only it can mark
            // an action as the settings file.
            return new ScriptFolderAction(rootFolder, fileAction);
        }
    }
}
