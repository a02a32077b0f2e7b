/*
 * Documents one data source of a multidimensional database as its own HTML page. Document reports
 * progress and checks for a stop request before any other work. It then fills the data source
 * template, adds a TOC node and index entry under the given parent, writes the property table and
 * saves the page to Path. The page name is requested from the server on first use and cached in
 * the base class field.
 */
using System.Text;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader.MetadataModels.Server.Database.DataSource;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public class SsasDataSource : SsasDatabaseObject<DataSourceMetadata>
    {
        #region Constructors

        /// <summary>
        /// Name comes from the metadata. DictKey and PageName are derived from Name when they are
        /// read, so it must be set before either is used.
        /// </summary>
        public SsasDataSource(DataSourceMetadata meta, SsasDatabaseMultidimensional database)
            : base(meta, database)
        {
            Name = meta.Name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// For database Sales and data source Main this yields Sales.DataSources.Main.
        /// </summary>
        public override string DictKey => Database.Name + ".DataSources." + Name;

        public string Id => Metadata.Id;

        public string ImpersonationType => Metadata.ImpersonationInfo.ImpersonationMode.ToString();

        public override SsasObjectType ObjectType => SsasObjectType.DataSource;

        /// <summary>
        /// Computed on first read and cached in m_pageName. If the server returns null or empty, it
        /// is requested again on the next read.
        /// </summary>
        public override string PageName
        {
            get
            {
                if (string.IsNullOrEmpty(m_pageName))
                {
                    m_pageName = Database.Server.GetObjectPageName(DictKey, Name);
                }
                return m_pageName;
            }
        }

        #endregion

        #region Methods

        public override void Document(DocFiles files, DocOptions docOptions, StatusReporting statusReporting, ChmTocNode parentNode, ChmIndex index)
        {
            // The stop check follows the progress update and throws before any template or file
            // work, so a stopped run writes nothing for this data source.
            statusReporting.NextPartial(false, string.Format(SelsaRen.Common.Documenter.Properties.strings.SsasDocumentingDataSource, Name));
            if (statusReporting.StopProcess)
            {
                throw new UserBrokenProcessException();
            }

            var content = new StringBuilder(Templates.Instance["ssas_datasource.htm"]);
            content.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docOptions));
            content.Replace("<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32(docOptions));
            content.Replace("<!--NAMEHEADER-->", Name);

            // adding to tree/index
            var treeNode = new ChmTocNode(Name, string.Empty)
            {
                File = Url
            };
            index.AddElement(Name, treeNode.File);
            parentNode.AddChildNode(treeNode);

            //properties
            DumpDataSourceProperties(content);

            var topBottom = new TopBottomContent(Database.Server.NameFromMetadata,
                Database.Name, SsasObjectUtil.GetSsasObjectTypeString(SsasObjectType.DataSource), 
                string.Empty, string.Empty);
            files.WriteResultFile(Path, content.ToString(), topBottom);
        }

        private void DumpDataSourceProperties(StringBuilder content)
        {
            var data = new StringBuilder();
            // Enum-valued settings such as connection string security, isolation and impersonation
            // mode are written with ToString, so their member names appear on the page.
            data.Append(HtmlHelper.MakeRow("Connection string", Metadata.ConnectionString, true));
            data.Append(HtmlHelper.MakeRow("Connection string security", Metadata.ConnectionStringSecurity.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Date created", DateCreated, true));
            data.Append(HtmlHelper.MakeRow("Description", Metadata.Description, true));
            data.Append(HtmlHelper.MakeRow("Impersonation type", ImpersonationType, true));
            data.Append(HtmlHelper.MakeRow("Is loaded", Metadata.IsLoaded.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Isolation", Metadata.Isolation.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Last schema update", LastSchemaUpdate, true));
            data.Append(HtmlHelper.MakeRow("Maximum active connections", Metadata.MaxActiveConnections.ToString(), true));
            data.Append(HtmlHelper.MakeRow("Timeout", Metadata.Timeout.ToString(), true));

            content.Replace("<!--PROPERTY_LIST-->", data.ToString());
        }

        #endregion
    }
}
