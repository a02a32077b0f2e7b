/*
 * Represents one tabular data source as a documented connection page. PageName is derived lazily
 * from the server's page-name lookup and then stripped of characters that are invalid in file
 * names, plus space, semicolon and hyphen. GetRefer joins the SSAS folder, the encoded server name
 * and that cleaned page name. Document reports progress, stops the whole run with
 * UserBrokenProcessException if the user cancelled, fills the connection template with property
 * rows, adds a TOC node and index entry, and writes the page at Path.
 */
using SelsaRen.Common.Documenter.Classes.Options;
using SSASLoader.MetadataModels.Server.Database.DataSource;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas.Tabular
{
    public class SsasConnection : SsasDatabaseObject<DataSourceMetadata>, IDocumentableSsasDatabaseObject
    {
        public SsasConnection(DataSourceMetadata meta, SsasDatabaseTabular database) : base(meta, database)
        {
            // DictKey and PageName are built from Name, so it is set before anything reads them.
            Name = meta.Name;
            Parent = database;
        }

        public string Id => Metadata.Id;
        public string ImpersonationAccountName => Metadata.ImpersonationInfo.Account;
        /// <summary>
        /// The impersonation mode enum appears in the page as its name text.
        /// </summary>
        public string ImpersonationType => Metadata.ImpersonationInfo.ImpersonationMode.ToString();
        public SsasDatabaseTabular Parent { get; set; }

        #region IDocumentableSsasDatabaseObject

        /// <summary>
        /// Produces keys such as Sales.Connections.SqlSource; the key feeds the page-name lookup.
        /// </summary>
        public override string DictKey => Database.Name + ".Connections." + Name;

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // This connection is reported to progress before the cancel flag is checked. A cancel
            // ends the whole run through the exception rather than skipping only this item.
            statusReporting.NextPartial(false, string.Format(strings.SsasDocumentingConnection, Name));
            if (statusReporting.StopProcess)
                throw new UserBrokenProcessException();

            var content = new StringBuilder(Templates.Instance["ssas_connection_tabular.htm"]);

            // image dir
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));

            // namehdr
            content.Replace("<!--NAMEHEADER-->", Name);

            var node = new ChmTocNode(Name);
            // Url is GetRefer(true), so the node links with the URL delimiter while the file is
            // written at Path.
            node.File = Url;

            index.AddElement(Name, node.File);
            parentNode.AddChildNode(node);

            DumpConnectionProperties(content);

            var topBottomShape = new TopBottomContent(Database.Server.NameFromMetadata, Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.Connection));
            files.WriteResultFile(Path, content.ToString(), topBottomShape);
        }

        public string GetRefer(bool isUrl)
        {
            var delimiter = SqlObject.GetDelimiter(isUrl);

            var sb = new StringBuilder(string.Empty);

            var ssasFolderName = "SSAS";
            sb.Append(DocFiles.EncodeFileName(ssasFolderName));
            sb.Append(delimiter);
            sb.Append(DocFiles.EncodeFileName(Parent.Server.NameFromMetadata));
            sb.Append(delimiter);
            // PageName is already cleaned of invalid characters, so it is appended without
            // EncodeFileName.
            sb.Append(PageName);

            return sb.ToString();
        }

        public override SsasObjectType ObjectType => SsasObjectType.Connection;

        public override string PageName
        {
            get
            {
                // The value is cached in m_pageName, and emptiness is the cache test, so an empty
                // lookup result is recomputed on every read.
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                    var sb = new StringBuilder(m_pageName);
                    // Removes every occurrence of each listed character. For example, a lookup
                    // result of "My Source-1;x" becomes "MySource1x".
                    foreach (var invalidChar in GetInvalidCharacters())
                    {
                        sb = sb.Replace(invalidChar.ToString(), string.Empty);
                    }
                    m_pageName = sb.ToString();
                }

                return m_pageName;
            }
        }

        #endregion IDocumentableSsasDatabaseObject

        #region PRIVATE METHODS

        /// <summary>
        /// Writes the data source properties in a fixed order into PROPERTY_LIST. The connection
        /// string is written as stored in the metadata.
        /// </summary>
        private void DumpConnectionProperties(StringBuilder content)
        {
            var sb = new StringBuilder();
            sb.Append(HtmlHelper.MakeRow("Connection string", Metadata.ConnectionString, true));
            sb.Append(HtmlHelper.MakeRow("Connection string security", Metadata.ConnectionStringSecurity.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            sb.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            sb.Append(HtmlHelper.MakeRow("Impersonation account name", ImpersonationAccountName, true));
            sb.Append(HtmlHelper.MakeRow("Impersonation type", ImpersonationType, true));
            sb.Append(HtmlHelper.MakeRow("Is loaded", Metadata.IsLoaded.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Isolation", Metadata.Isolation.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            sb.Append(HtmlHelper.MakeRow("Maximum active connections", Metadata.MaxActiveConnections.ToString(), true));
            sb.Append(HtmlHelper.MakeRow("Timeout", Metadata.Timeout.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", sb.ToString());
        }

        /// <summary>
        /// Builds a fresh list on each call: the platform's invalid file-name characters plus
        /// space, semicolon and hyphen.
        /// </summary>
        private List<char> GetInvalidCharacters()
        {
            var invalidCharacters = System.IO.Path.GetInvalidFileNameChars().ToList();
            invalidCharacters.Add(' ');
            invalidCharacters.Add(';');
            invalidCharacters.Add('-');

            return invalidCharacters;
        }
        #endregion PRIVATE METHODS
    }
}
