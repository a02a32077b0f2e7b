using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Base type for all database files.
    /// </summary>
    public abstract class DatabaseFile : DatabaseSubObject
    {
        /// <summary>
        /// Both the display text passed to the base and the Key come from the SMO file, so dbf must
        /// not be null.
        /// </summary>
        internal DatabaseFile(Microsoft.SqlServer.Management.Smo.DatabaseFile dbf, Database db)
        : base (db, dbf.Name, dbf.ToString())
        {
            SmoDatabaseFile = dbf;
        }

        /// <summary>
        /// The key is the SMO file name itself, so two files with the same name in one database
        /// share a key.
        /// </summary>
        internal override string Key
        {
            get { return SmoDatabaseFile.Name; }
        }

        /// <summary>
        /// Gets the underlying SMO object.
        /// </summary>
        internal Microsoft.SqlServer.Management.Smo.DatabaseFile SmoDatabaseFile { get; }

        /// <summary>Corresponds to MetaClass="File"</summary>
        public override SelsaRen.Enforce.SqlMetaData.SqlObjectTypeScope SqlObjectType
        {
            get { return SelsaRen.Enforce.SqlMetaData.SqlObjectTypeScope.DatabaseFile; }
        }
    }
}
