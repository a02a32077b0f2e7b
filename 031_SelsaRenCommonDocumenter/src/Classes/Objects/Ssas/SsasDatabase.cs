/*
 * Base for documented SSAS databases. It holds the database metadata and the owning instance, and
 * exposes a table of child object collections keyed by object type, which derived classes fill. It
 * derives the database page's name, path and URL from the metadata name, and leaves Document to
 * subclasses.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using System.Collections.Generic;
using System.Text;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataEnums;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public abstract class SsasDatabase : IDocumentableSsasDatabaseObject
    {
        #region Field

        /// <summary>
        /// A SortedList keyed by object type, so enumeration follows the enum's order and adding
        /// the same type twice throws.
        /// </summary>
        protected readonly SortedList<SsasObjectType, ISsasBaseCollection> m_objectCollections =
            new SortedList<SsasObjectType, ISsasBaseCollection>();

        #endregion

        #region Constructors

        protected SsasDatabase(DatabaseMetadata databaseMetadata, SsasInstance server)
        {
            Metadata = databaseMetadata;
            Metadata = databaseMetadata;
            Server = server;
        }

        #endregion

        #region Properties

        /// <summary>
        /// A null description becomes an empty string, so callers always receive a string.
        /// </summary>
        public string DatabaseDescription => Metadata.Description ?? string.Empty;

        public SortedList<SsasObjectType, ISsasBaseCollection> DatabaseObjects => m_objectCollections;

        public DatabaseMetadata Metadata { get; set; }

        public SsasInstance Server { get; }

        public ServerModeMetadata ServerMode => Metadata.Parent.ServerMode;

        public string ServerName => Server.NameFromMetadata;
        
        /// <summary>
        /// The database name alone is the key. Data sources and perspectives build their keys by
        /// prefixing Database.Name.
        /// </summary>
        public string DictKey => Name;

        #endregion

        #region Methods

        public abstract void Document(DocFiles files, DocOptions docOptions,
        StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index);

        /// <summary>
        /// Unlike the GetRefer in SsasDatabaseObject, every segment here is appended
        /// unconditionally. For server X and database Sales, the result is the encoded SSAS
        /// segment, encoded X and Sales.htm, joined by the delimiter for isUrl.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);
            var retVal = new StringBuilder(string.Empty);
            string database = "SSAS";
            retVal.Append(DocFiles.EncodeFileName(database));
            retVal.Append(delimiter);
            retVal.Append(DocFiles.EncodeFileName(ServerName));
            retVal.Append(delimiter);
            retVal.Append(PageName);
            return retVal.ToString();
        }

        public string Name => Metadata.Name;

        public SsasObjectType ObjectType => SsasObjectType.Database;

        /// <summary>
        /// The name is used as it stands, without encoding: database Sales gives Sales.htm.
        /// </summary>
        public string PageName => Name + ".htm";

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);
        #endregion
    }
}
