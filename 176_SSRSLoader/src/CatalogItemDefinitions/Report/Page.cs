/*
 * Reads the page layout settings of a report section: page size, margins, column count and
 * spacing, plus the page header and footer. Size and margin values are read from child elements
 * each time they are requested, returned as raw strings with units and backed by fixed defaults.
 * Header and footer are built once, lazily, by the version-aware factories. When the definition
 * has no header or footer, an empty element is created so the factories always receive a node.
 */
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using System;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public class Page : CatalogItemDefinitions.Base.XmlDefinitionBase, IPage
    {
        public Page(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Lazy creation means the header and footer are parsed only if asked for; after the
            // first read the same object is returned.
            m_header = new Lazy<PageHeader>(GetHeader);
            m_footer = new Lazy<PageFooter>(GetFooter);
        }

        private readonly Lazy<PageFooter> m_footer;
        private readonly Lazy<PageHeader> m_header;

        /// <summary>
        /// Fallback values passed when an element is absent: an 8.5in by 11in page with 0.5in on
        /// each side, one column and 0.5in between columns.
        /// </summary>
        private string DefaultBottomMargin
        {
            get
            {
                return "0.5in";
            }
        }

        private int DefaultColumns
        {
            get
            {
                return 1;
            }
        }

        private string DefaultColumnSpacing
        {
            get
            {
                return "0.5in";
            }
        }

        private string DefaultLeftMargin
        {
            get
            {
                return "0.5in";
            }
        }

        private string DefaultPageHeight
        {
            get
            {
                return "11in";
            }
        }

        private string DefaultPageWidth
        {
            get
            {
                return "8.5in";
            }
        }

        private string DefaultRightMargin
        {
            get
            {
                return "0.5in";
            }
        }

        private string DefaultTopMargin
        {
            get
            {
                return "0.5in";
            }
        }

        public PageFooter Footer
        {
            get
            {
                return m_footer.Value;
            }
        }

        public PageHeader Header
        {
            get
            {
                return m_header.Value;
            }
        }

        public string BottomMargin
        {
            get
            {
                // The text is kept as written, unit suffix included, e.g. "0.75in" or "2cm"; no
                // conversion is made.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "BottomMargin", DefaultBottomMargin);
            }
        }

        public int Columns
        {
            get
            {
                // Unlike the size properties, the column count goes through int.Parse, so "2"
                // gives 2 and an absent element gives 1.
                return Definition.ElementValueSafe(DefinitionNamespace + "Columns", int.Parse, DefaultColumns);
            }
        }

        public string ColumnSpacing
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ColumnSpacing", DefaultColumnSpacing);
            }
        }

        public string Height
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "PageHeight", DefaultPageHeight);
            }
        }

        public string LeftMargin
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "LeftMargin", DefaultLeftMargin);
            }
        }

        public string RightMargin
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "RightMargin", DefaultRightMargin);
            }
        }

        public string TopMargin
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "TopMargin", DefaultTopMargin);
            }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "PageWidth", DefaultPageWidth);
            }
        }

        private PageFooter GetFooter()
        {
            // A missing footer yields a new empty PageFooter element in the report namespace. The
            // footer object then reports its own defaults, such as a 1in height, instead of being
            // absent.
            XElement pageFooterNode = Definition.Element(DefinitionNamespace + "PageFooter");

            if (pageFooterNode == null)
            {
                pageFooterNode = new XElement(DefinitionNamespace + "PageFooter");
            }

            // The as cast hands the factory a null host when the section belongs to something
            // other than a report.
            return Factories.ReportPageFooterDefinitionFactory.Construct(Context, Host as Interfaces.CatalogItems.IReport, pageFooterNode);
        }

        private PageHeader GetHeader()
        {
            XElement pageHeaderNode = Definition.Element(DefinitionNamespace + "PageHeader");

            if (pageHeaderNode == null)
            {
                pageHeaderNode = new XElement(DefinitionNamespace + "PageHeader");
            }

            return Factories.ReportPageHeaderDefinitionFactory.Construct(Context, Host as Interfaces.CatalogItems.IReport, pageHeaderNode);
        }
    }
}
