using System.ComponentModel;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.SsrsLoader;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;

namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Represendts an entity to be documented or displayed in SSIS, MsSQL, DLL, TFS,
    /// Tableau Server, XML listings
    /// </summary>
    public class DatabaseEntity
    {
        /// <summary>
        /// Local key storage
        /// </summary>
        private string m_key;

        /// <summary>
        /// Creates a deep copy
        /// </summary>
        /// <param name="original">Original</param>
        public DatabaseEntity(DatabaseEntity original)
        {
            // Only the values CloneFrom copies are set here. The defaults of the parameterless
            // constructor are not applied first.
            CloneFrom(original);
        }

        /// <summary>
        /// Creates an instance from the scratch
        /// </summary>
        public DatabaseEntity()
        {
            // Every string starts empty, not null. Key depends on this: its getter reads
            // m_key.Length, and an empty key makes it fall back to Name.
            DatabaseType = true;
            ValidationPassed = true;
            Encryption = PackageProtection.PlainText;
            Description = string.Empty;
            FolderPath = string.Empty;
            Key = string.Empty;
            Name = string.Empty;
            Password = string.Empty;
            Path = string.Empty;
            SourceType = SourceType.DbEngine;
            ItemType = SsrsItemType.Report;
            ItemTypeString = string.Empty;
            IsOffline = false;
        }

        /// <summary>
        /// Gets or sets a value indicating that item cannot be loaded
        /// (not used for MsSQL Selection).
        /// </summary>
        [Browsable(false)]
        public bool CannotBeLoaded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating checked status
        /// </summary>
        [Browsable(false)]
        public bool Checked { get; set; }

        /// <summary>
        /// Gets or sets a boolean value indicating that this entity represents a database node.
        /// </summary>
        [Browsable(false)]
        public bool DatabaseType { get; set; }

        /// <summary>
        /// Gets or sets a description
        /// </summary>
        [Browsable(false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets encryption
        /// </summary>
        [Browsable(false)]
        public PackageProtection Encryption { get; set; }

        /// <summary>
        /// Gets or sets a folder name
        /// </summary>
        [Browsable(false)]
        public string FolderPath { get; set; }

        /// <summary>
        /// Gets or sets Report Server is Offline or not.
        /// This property used only in SSRS.
        /// </summary>
        [Browsable(false)]
        public bool IsOffline { get; set; }

        /// <summary>
        /// Gets or sets SSRS manage report item type.
        /// </summary>
        [Browsable(false)]
        public SsrsItemType ItemType { get; set; }

        /// <summary>
        /// Gets or sets caption for ItemType.
        /// </summary>
        [Browsable(false)]
        public string ItemTypeString { get; set; }

        /// <summary>
        /// Gets or sets item key
        /// </summary>
        [Browsable(false)]
        public string Key
        {
            get
            {
                // An empty key means "use the name". With Name "Sales" and no key set, Key returns
                // "Sales".
                if (m_key.Length == 0)
                {
                    return Name;
                }

                return m_key;
            }
            set => m_key = value;
        }

        /// <summary>
        /// Gets or sets a name
        /// </summary>
        [Browsable(false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets password
        /// </summary>
        [Browsable(false)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a path for source
        /// </summary>
        [Browsable(false)]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets ServerMode.
        /// </summary>
        [Browsable(false)]
        public string ServerMode { get; set; }

        /// <summary>
        /// Gets folder path without DataSource part
        /// </summary>
        [Browsable(false)]
        public string ShortFolderPath => DocFileSystem.GetFullPath(FolderPath);

        /// <summary>
        /// Name without DataSource part
        /// </summary>
        [Browsable(false)]
        public string ShortName => DocFileSystem.GetFullPath(Name);

        /// <summary>
        /// Gets or sets SourceType
        /// </summary>
        [Browsable(false)]
        public SourceType SourceType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it is a system item
        /// </summary>
        [Browsable(false)]
        public bool System { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether validation has passed or not
        /// </summary>
        [Browsable(false)]
        public bool ValidationPassed { get; set; }

        /// <summary>
        /// Copies properties of the original object to this instance
        /// </summary>
        /// <param name="original">Original</param>
        public void CloneFrom(DatabaseEntity original)
        {
            // Properties are copied one by one. A property added to the class keeps its value in a
            // copy only if a line for it is added here.
            Checked = original.Checked;
            DatabaseType = original.DatabaseType;
            Name = original.Name;
            Path = original.Path;
            Password = original.Password;
            // The backing field is copied, not Key. An empty key therefore stays empty and keeps
            // following this instance's Name, rather than fixing the original's name as the key.
            Key = original.m_key;
            System = original.System;
            Encryption = original.Encryption;
            FolderPath = original.FolderPath;
            CannotBeLoaded = original.CannotBeLoaded;
            ValidationPassed = original.ValidationPassed;
            Description = original.Description;
            ServerMode = original.ServerMode;
            SourceType = original.SourceType;
            ItemType = original.ItemType;
            ItemTypeString = original.ItemTypeString;
            IsOffline = original.IsOffline;
        }
    }
}
