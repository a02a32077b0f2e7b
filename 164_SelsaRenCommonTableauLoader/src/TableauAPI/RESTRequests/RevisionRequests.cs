using System.Collections.Generic;
using System.Xml;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauAPI.RESTRequests
{
    /// <summary>
    /// Lists the published revisions of a data source or workbook with their publishers.
    /// </summary>
    public abstract class GetRevisions : TableauServerRequestBase
    {
        private readonly TableauServerUrls m_urls;
        private readonly TableauServerSignIn m_signIn;
        private readonly string m_contentKind;
        private readonly string m_contentId;

        protected GetRevisions(TableauServerUrls urls, TableauServerSignIn signIn, string contentKind, string contentId)
        {
            m_urls = urls;
            m_signIn = signIn;
            m_contentKind = contentKind;
            m_contentId = contentId;
        }

        protected List<SiteRevision> Revisions { get; private set; }

        public void ExecuteRequest()
        {
            Revisions = new List<SiteRevision>();
            foreach (XmlElement revision in GetAllPages(page => m_urls.UrlRevisions(m_signIn.SiteId, m_contentKind, m_contentId, page), m_signIn, "//iwsOnline:revisions/iwsOnline:revision"))
            {
                XmlElement publisher = Child(revision, "publisher");
                Revisions.Add(new SiteRevision
                {
                    RevisionNumber = Attribute(revision, "revisionNumber"),
                    PublishedAt = Attribute(revision, "publishedAt"),
                    Deleted = Attribute(revision, "deleted"),
                    Current = Attribute(revision, "current"),
                    SizeInBytes = Attribute(revision, "sizeInBytes"),
                    UserId = Attribute(publisher, "id"),
                    Username = Attribute(publisher, "name")
                });
            }
        }
    }

    public class GetDataSourceRevisions : GetRevisions
    {
        public GetDataSourceRevisions(TableauServerUrls urls, TableauServerSignIn signIn, SiteDatasource datasource)
            : base(urls, signIn, "datasources", datasource.Id)
        {
        }

        public List<SiteRevision> DataSourceRevisions => Revisions;
    }

    public class GetWorkbookRevisions : GetRevisions
    {
        public GetWorkbookRevisions(TableauServerUrls urls, TableauServerSignIn signIn, SiteWorkbook workbook)
            : base(urls, signIn, "workbooks", workbook.Id)
        {
        }

        public List<SiteRevision> WorkbookRevisions => Revisions;
    }
}
