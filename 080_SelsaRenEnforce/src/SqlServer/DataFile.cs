using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer
{
    /*
     * status:
     *  + Smo
     */
    /// <summary>
    /// Represents an SQL Server 2005 Data File.
    /// </summary>
    public sealed class DataFile : DatabaseFile
    {
        /// <summary>
        /// The file group this file belongs to, set once at construction; the parent chain for the
        /// version check runs through it.
        /// </summary>
        readonly FileGroup fileGroup;

        internal DataFile(Microsoft.SqlServer.Management.Smo.DataFile aSmoDataFile, FileGroup aFileGroup, Database db) : base(aSmoDataFile, db)
        {
            this.fileGroup = aFileGroup;
        }

        public double AvailableSpace
        {
            get { return smoDataFile.AvailableSpace; }
        }

        /// <summary>
        /// Gets the file name.
        /// </summary>
        public string FileName
        {
            get { return smoDataFile.FileName; }
        }

        /// <summary>
        /// Gets the amount of file growth that has been specified.
        /// Read: Either the number of pages by which the file grows or a percentage by which it grows.
        /// </summary>
        public double Growth
        {
            get { return smoDataFile.Growth; }
        }

        public Microsoft.SqlServer.Management.Smo.FileGrowthType GrowthType
        {
            get { return smoDataFile.GrowthType; }
        }

        public int ID
        {
            get { return smoDataFile.ID; }
        }

        /// <summary>
        /// Returns a bool indicating whether the file is offline or online. Only works for SQL 2005
        /// </summary>
        public bool IsOffline
        {
            // On servers older than SQL Server 2005 this reports false without reading the SMO
            // property. Parent.Parent.Parent is the server reached from the file group.
            get
            {
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return false;
                return smoDataFile.IsOffline;
            }
        }

        public bool IsPrimaryFile
        {
            get { return smoDataFile.IsPrimaryFile; }
        }

        /// <summary>
        /// Returns a bool indicating whether the file is read-only or not.
        /// </summary>
        public bool IsReadOnly
        {
            // Follows the same version guard as IsOffline, so older servers always report false
            // here.
            get
            {
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return false;
                return smoDataFile.IsReadOnly;
            }
        }

        /// <summary>
        /// If IsReadOnly is TRUE this property can be reset (SQL 2005 only)
        /// </summary>
        public bool IsReadOnlyMedia
        {
            // Same version guard: older servers always report false.
            get
            {
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return false;
                return smoDataFile.IsReadOnlyMedia;
            }
        }

        /// <summary>
        /// Returns a bool indicating whether the file is sparse or not.
        /// </summary>
        public bool IsSparse
        {
            // Same version guard: older servers always report false.
            get
            {
                if (!Parent.Parent.Parent.IsSql2005OrGreater) return false;
                return smoDataFile.IsSparse;
            }
        }

        /// <summary>
        /// Gets the maximum size for the database file.
        /// </summary>
        public double MaxSize
        {
            get { return smoDataFile.MaxSize; }
        }

        public FileGroup Parent
        {
            get { return fileGroup; }
        }

        protected override RuledObjectBase ParentSqlObject => Parent;

        /// <summary>
        /// Gets the current size of the file.
        /// </summary>
        public double Size
        {
            get { return smoDataFile.Size; }
        }

        /// <summary>
        /// The base class holds the SMO object as a general database file. The "as" cast yields
        /// null when it is not an SMO DataFile, and every property that reads it would then throw.
        /// </summary>
        internal Microsoft.SqlServer.Management.Smo.DataFile smoDataFile => SmoDatabaseFile as Microsoft.SqlServer.Management.Smo.DataFile;

        /// <summary>
        /// Returns the SqlObjectType of the object
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.DataFile; }
        }

        public double UsedSpace
        {
            get { return smoDataFile.UsedSpace; }
        }
    }
}
