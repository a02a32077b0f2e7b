using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using SMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// File group
    /// </summary>
    public sealed class FileGroup : DatabaseSubObject
    {
        /// <summary>
        /// Scripter FileGroup object
        /// </summary>
        private readonly Sql2005FileGroup scripterFG;

        /// <summary>
        /// Data file collection
        /// </summary>
        private DataFileCollection dataFiles;

        /// <summary>
        /// Smo FileGroup object
        /// </summary>
        private SMO.FileGroup smoFG;

        /// <summary>
        /// Creates a new instance of the FileGroup
        /// </summary>
        /// <param name="fg">ScripterSqlObject</param>
        /// <param name="db">Database</param>
        internal FileGroup(Sql2005FileGroup fg, Database db)
            : base(db, fg.Name)
        {
            // The scripter file group supplies ID, read-only and FILESTREAM values; SMO is used
            // only for IsDefault and Size.
            scripterFG = fg;
        }

        /// <summary>
        /// Data files within this file group
        /// </summary>
        public DataFileCollection Files
        {
            get
            {
                // Built on first access and cached, so later changes to the files are not seen by
                // this instance.
                if (dataFiles == null)
                {
                    dataFiles = new DataFileCollection(Database, this);
                }

                return dataFiles;
            }
        }

        /// <summary>
        /// Gets the identification number of the file group.
        /// </summary>
        public int ID
        {
            get { return scripterFG.Id; }
        }

        /// <summary>
        /// Determines whether the file group is the default file group.
        /// </summary>
        public bool IsDefault
        {
            // Reading this loads the SMO file group on first use, which needs the SMO database.
            get { return SmoFileGroup.IsDefault; }
        }

        /// <summary>
        /// Determine if the file group is a fielstream file group.
        /// </summary>
        public bool IsFileStream
        {
            get
            {
                // NOTE: only Sql2008 supports FILESTREAM
                if (!Database.Parent.IsSql2008OrGreater ||
                    !(scripterFG is Sql2008FileGroup)) return false;
                // Reached only when the server is SQL Server 2008 or later and the scripter object
                // is a Sql2008FileGroup, so the cast cannot yield null here.
                return (scripterFG as Sql2008FileGroup).IsFileStream;
            }
        }

        /// <summary>
        /// Parent
        /// </summary>
        protected override RuledObjectBase ParentSqlObject
        {
            get
            {
                return Parent;
            }
        }

        /// <summary>
        /// Determines whether the file group is read only.
        /// </summary>
        public bool ReadOnly
        {
            get { return scripterFG.IsReadOnly; }
        }

        /// <summary>
        /// Size of the file group
        /// </summary>
        public double Size
        {
            // Size is whatever SMO reports for the file group; no unit conversion is done here.
            get { return SmoFileGroup.Size; }
        }

        /// <summary>
        /// SMO file group
        /// </summary>
        internal SMO.FileGroup SmoFileGroup
        {
            get
            {
                if (smoFG == null)
                {
                    // Looked up by name and cached; if SMO has no file group of that name, the
                    // null is not cached and the lookup is retried next time.
                    smoFG = Database.SmoDatabase.FileGroups[Name];
                }

                return smoFG;
            }
        }

        /// <summary>
        /// Sql object type
        /// </summary>
        public override SqlObjectTypeScope SqlObjectType
        {
            get { return SqlObjectTypeScope.FileGroup; }
        }
    }

}
