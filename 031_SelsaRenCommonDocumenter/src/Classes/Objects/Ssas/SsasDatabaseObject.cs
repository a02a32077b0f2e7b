/*
 * Generic base for documented objects inside an SSAS database, typed by their metadata class. It
 * keeps the metadata and owning database and formats the shared date properties. It builds the
 * object's file path and URL from the SSAS segment, the encoded server name and a page name
 * supplied by each subclass. Subclasses provide the key, object type, page name and Document.
 */
using System.Globalization;
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public abstract class SsasDatabaseObject<TBaseMeta> : IDocumentableSsasDatabaseObject where TBaseMeta : MetadataBase
    {
        #region Properties

        public SsasDatabase Database { get; }

        /// <summary>
        /// Formatted with the current culture, so the output depends on the machine's regional
        /// settings.
        /// </summary>
        public string DateCreated
        {
            get { return Metadata.CreatedTimestamp.ToString(CultureInfo.CurrentCulture); }
        }

        public string LastSchemaUpdate
        {
            get { return Metadata.LastSchemaUpdate.ToString(CultureInfo.CurrentCulture); }
        }

        protected TBaseMeta Metadata { get; }

        /// <summary>
        /// The protected setter lets subclass constructors assign the name, as SsasDataSource does
        /// from its metadata.
        /// </summary>
        public string Name { get; protected set; }

        public abstract string DictKey { get; }

        public string Path => GetRefer(false);

        public string Url => GetRefer(true);

        #endregion


        #region Fields

        /// <summary>
        /// Backing field for subclasses that cache PageName, as SsasDataSource does on first read.
        /// </summary>
        protected string m_pageName;

        #endregion

        #region Constructors

        protected SsasDatabaseObject(TBaseMeta meta, SsasDatabase database)
        {
            Metadata = meta;
            Database = database;
        }

        #endregion

        #region Methods

        public abstract void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting,
            ChmTocNode parentNode, ChmIndex index);

        /// <summary>
        /// A segment and its delimiter are skipped when encoding yields null or empty, so a missing
        /// server name cannot leave a doubled delimiter. Otherwise the result is SSAS, the server
        /// name and PageName, joined by the delimiter for isUrl.
        /// </summary>
        public string GetRefer(bool isUrl)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);
            var retVal = new StringBuilder(string.Empty);
            var database = "SSAS";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(database)))
            {
                retVal.Append(DocFiles.EncodeFileName(database));
                retVal.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Database.Server.NameFromMetadata)))
            {
                retVal.Append(DocFiles.EncodeFileName(Database.Server.NameFromMetadata));
                retVal.Append(delimiter);
            }

            retVal.Append(PageName);
            return retVal.ToString();
        }

        public abstract SsasObjectType ObjectType { get; }

        public abstract string PageName { get; }

        /// <summary>
        /// Built the same way, but ends with the caller's pageName instead of this object's
        /// PageName. This gives a reference with the same prefix to another page.
        /// </summary>
        public string GetRefer(bool isUrl, string pageName)
        {
            char delimiter = SqlObject.GetDelimiter(isUrl);
            var retVal = new StringBuilder(string.Empty);
            var database = "SSAS";
            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(database)))
            {
                retVal.Append(DocFiles.EncodeFileName(database));
                retVal.Append(delimiter);
            }

            if (!string.IsNullOrEmpty(DocFiles.EncodeFileName(Database.Server.NameFromMetadata)))
            {
                retVal.Append(DocFiles.EncodeFileName(Database.Server.NameFromMetadata));
                retVal.Append(delimiter);
            }

            retVal.Append(pageName);
            return retVal.ToString();
        }
        #endregion
    }
}
