/*
 * Maps rectangle report items for four definition families onto IRectangle, with each class
 * reading its settings straight from its XML element. The 2005 class keeps page breaks as two
 * flags, PageBreakAtStart and PageBreakAtEnd. The 2008, 2010 and 2016 classes replace those flags
 * with a PageBreak detail object, built lazily from a PageBreak child element, and add
 * KeepTogether and OmitBorderOnPageBreak; 2010 and 2016 also add PageName. The later three classes
 * differ only in which Details namespace their PageBreakType comes from.
 */
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Rectangle2005 : Base.Item2005Base, IRectangle
    {
        public Rectangle2005(Context context, ICatalogItem host, XElement definition, Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        { }

        /// <summary>
        /// LinkToChild is kept as raw element text with no parsing, while the flags below go
        /// through bool.Parse.
        /// </summary>
        public string LinkToChild => Definition
            .ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

        public bool PageBreakAtEnd => Definition
            .ElementValueSafe(DefinitionNamespace + "PageBreakAtEnd", bool.Parse);

        public bool PageBreakAtStart => Definition
            .ElementValueSafe(DefinitionNamespace + "PageBreakAtStart", bool.Parse);
    }
    
    public class Rectangle2008 : Base.Item2008Base, IRectangle
    {
        private readonly System.Lazy<Details.v2008.PageBreakType> m_pageBreak;

        public Rectangle2008(Context context, ICatalogItem host, XElement definition, Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        {
            // Only the factory is stored here. GetPageBreak runs on the first read of PageBreak,
            // and its result is returned on every later read.
            m_pageBreak = new System.Lazy<Details.v2008.PageBreakType>(GetPageBreak);
        }
        
        public bool KeepTogether => Definition
            .ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

        public string LinkToChild => Definition
            .ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

        public bool OmitBorderOnPageBreak => Definition
            .ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse);

        public Details.v2008.PageBreakType PageBreak => m_pageBreak.Value;

        /// <summary>
        /// Wraps whatever ElementSafe returns for the PageBreak child in a v2008 PageBreakType.
        /// Because it ends in a constructor call, this method never itself returns null.
        /// </summary>
        private Details.v2008.PageBreakType GetPageBreak()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "PageBreak");
            return new Details.v2008.PageBreakType(Context, Host, element);
        }
    }
    
    public class Rectangle2010 : Base.Item2010Base, IRectangle
    {
        private readonly System.Lazy<Details.v2010.PageBreakType> m_pageBreak;

        public Rectangle2010(Context context, ICatalogItem host, XElement definition, Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        {
            m_pageBreak = new System.Lazy<Details.v2010.PageBreakType>(GetPageBreak);
        }
        
        public bool KeepTogether => Definition
            .ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

        public string LinkToChild => Definition
            .ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

        public bool OmitBorderOnPageBreak => Definition
            .ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse);

        public Details.v2010.PageBreakType PageBreak => m_pageBreak.Value;

        /// <summary>
        /// PageName exists only from the 2010 class on and, like LinkToChild, is returned as
        /// unparsed text.
        /// </summary>
        public string PageName => Definition
            .ElementValueRawSafe(DefinitionNamespace + "PageName");

        /// <summary>
        /// This builder is identical to the 2008 one apart from using the v2010 PageBreakType, so
        /// keep the two in step when changing how PageBreak is read.
        /// </summary>
        private Details.v2010.PageBreakType GetPageBreak()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "PageBreak");
            return new Details.v2010.PageBreakType(Context, Host, element);
        }
    }
    
    public class Rectangle2016 : Base.Item2016Base, IRectangle
    {
        private readonly System.Lazy<Details.v2016.PageBreakType> m_pageBreak;

        public Rectangle2016(Context context, ICatalogItem host, XElement definition, Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        {
            m_pageBreak = new System.Lazy<Details.v2016.PageBreakType>(GetPageBreak);
        }
        
        public bool KeepTogether => Definition
            .ElementValueSafe(DefinitionNamespace + "KeepTogether", bool.Parse);

        public string LinkToChild => Definition
            .ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

        public bool OmitBorderOnPageBreak => Definition
            .ElementValueSafe(DefinitionNamespace + "OmitBorderOnPageBreak", bool.Parse);

        public Details.v2016.PageBreakType PageBreak => m_pageBreak.Value;

        public string PageName => Definition
            .ElementValueRawSafe(DefinitionNamespace + "PageName");

        /// <summary>
        /// The same builder once more, with the v2016 detail type; the Lazy field caches its single
        /// result.
        /// </summary>
        private Details.v2016.PageBreakType GetPageBreak()
        {
            var element = Definition
                .ElementSafe(DefinitionNamespace + "PageBreak");
            return new Details.v2016.PageBreakType(Context, Host, element);
        }
    }
}
