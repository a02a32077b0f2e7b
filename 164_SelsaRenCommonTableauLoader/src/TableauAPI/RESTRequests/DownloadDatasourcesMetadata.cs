using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauAPI.RESTRequests
{
    /// <summary>
    /// Downloads the definition file (.tds, or .tdsx holding one) of each published data source and
    /// reads its tables, their columns and the joins between them.
    /// </summary>
    public class DownloadDatasourcesMetadata : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;
        private readonly List<SiteDatasource> m_datasources;

        public DownloadDatasourcesMetadata(TableauServerUrls urls, TableauServerSignIn signIn, List<SiteDatasource> datasources)
        {
            m_urls = urls;
            m_signIn = signIn;
            m_datasources = datasources;
        }

        public List<DatasourceMetadata> DatasourcesMetadata { get; private set; }

        public void ExecuteRequest()
        {
            DatasourcesMetadata = new List<DatasourceMetadata>();
            foreach (SiteDatasource datasource in m_datasources)
            {
                var metadata = new DatasourceMetadata
                {
                    DatasourceId = datasource.Id,
                    DatasourceName = datasource.Name,
                    DatasourceType = datasource.Type,
                    ProjectId = datasource.ProjectId,
                    ProjectName = datasource.ProjectName,
                    OwnerId = datasource.OwnerId,
                    TagSetText = datasource.TagSetText,
                    ContentUrl = datasource.ContentUrl,
                    CreatedAt = datasource.CreatedAt,
                    UpdatedAt = datasource.UpdatedAt
                };
                ReadDefinition(GetBytes(m_urls.UrlDatasourceContent(m_signIn.SiteId, datasource.Id), m_signIn), metadata);
                DatasourcesMetadata.Add(metadata);
            }
        }

        private static void ReadDefinition(byte[] content, DatasourceMetadata metadata)
        {
            var document = new XmlDocument();
            if (content.Length > 1 && content[0] == 'P' && content[1] == 'K')
            {
                using (var archive = new ZipArchive(new MemoryStream(content)))
                {
                    ZipArchiveEntry entry = archive.Entries.First(e => e.FullName.EndsWith(".tds", System.StringComparison.OrdinalIgnoreCase));
                    using (Stream stream = entry.Open())
                    {
                        document.Load(stream);
                    }
                }
            }
            else
            {
                document.Load(new MemoryStream(content));
            }

            var joins = new List<string>();
            foreach (XmlElement clause in document.SelectNodes("//relation[@type='join']/clause/expression"))
            {
                joins.Add(string.Join(" " + clause.GetAttribute("op") + " ", clause.ChildNodes.OfType<XmlElement>().Select(e => e.GetAttribute("op"))));
            }

            foreach (XmlElement relation in document.SelectNodes("//relation[@type='table']"))
            {
                string name = relation.GetAttribute("name");
                string[] parts = relation.GetAttribute("table").Split(new[] { "].[" }, System.StringSplitOptions.None);
                var table = new TableMetadata
                {
                    TableName = parts[parts.Length - 1].Trim('[', ']'),
                    SchemaName = parts.Length > 1 ? parts[0].Trim('[', ']') : string.Empty,
                    RelationList = joins.Where(join => join.Contains("[" + name + "].")).ToList()
                };

                foreach (XmlElement record in document.SelectNodes("//metadata-records/metadata-record[@class='column']"))
                {
                    if (record.SelectSingleNode("parent-name")?.InnerText == "[" + name + "]")
                    {
                        table.TableColumns.Add(new ColumnMetadata
                        {
                            Name = record.SelectSingleNode("remote-name")?.InnerText,
                            DataType = record.SelectSingleNode("local-type")?.InnerText
                        });
                    }
                }

                metadata.Tables.Add(table);
                metadata.RelationList.Add(relation.GetAttribute("table"));
            }
        }
    }
}
