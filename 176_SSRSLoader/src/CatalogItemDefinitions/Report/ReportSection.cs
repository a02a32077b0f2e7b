/*
 * Represents one report section, giving its width and, on demand, its page layout and page body.
 * Both children are built once on first access. The Page element becomes a Page directly, while
 * the Body element goes through the version-aware page body factory with the host cast to a
 * report.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.Extensions;
using SSRSLoader.Factories;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public class ReportSection : CatalogItemDefinitions.Base.XmlDefinitionBase, IReportSection
    {
        public ReportSection(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_page = new Lazy<Page>(GetPage);
            m_pageBody = new Lazy<PageBody>(GetPageBody);
        }

        private readonly Lazy<Page> m_page;
        private readonly Lazy<PageBody> m_pageBody;

        public IPage Page
        {
            get
            {
                return m_page.Value;
            }
        }

        public IPageBody PageBody
        {
            get
            {
                return m_pageBody.Value;
            }
        }

        public string Width
        {
            get
            {
                // Null, not a default size, when the section has no Width element.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width", null);
            }
        }

        private Page GetPage()
        {
            // A missing Page element is passed on as null; unlike GetFooter in Page, no empty
            // element is created here.
            XElement pageNode = Definition.Element(DefinitionNamespace + "Page");
            return new Page(Context, Host, pageNode);
        }

        private PageBody GetPageBody()
        {
            XElement pageBodyNode = Definition.Element(DefinitionNamespace + "Body");
            return ReportPageBodyDefinitionFactory.Construct(Context, Host as Interfaces.CatalogItems.IReport, pageBodyNode);
        }
    }
}
