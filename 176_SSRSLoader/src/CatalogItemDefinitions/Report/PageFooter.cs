/*
 * Models the page footer of a report as a container of report items with its own height, print
 * flags, border and background. The abstract base reads the common settings straight from the
 * definition and leaves border and background image to subclasses. The 2005 and 2008 variants
 * build these from the Style child using that schema version's style reader. The 2010 and 2016
 * variants inherit the 2008 behaviour unchanged. Border, background image and style are each
 * created once, on first access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Details.Common;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public abstract class PageFooter : ItemContainerBase, IPageFooter
    {
        protected PageFooter(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // These Lazy wrappers call the abstract factories only on first use. This matters
            // because the subclass constructor has not yet assigned its style field when this base
            // constructor runs.
            m_border = new Lazy<Border>(GetBorder);
            m_backgroundImage = new Lazy<BackgroundImage>(GetBackgroundImage);
        }

        private readonly Lazy<BackgroundImage> m_backgroundImage;
        private readonly Lazy<Border> m_border;
        /// <summary>
        /// Null here means no colour is read; the versioned subclasses replace it with the style's
        /// value.
        /// </summary>
        public virtual string BackgroundColor => null;

        public IBackgroundImage BackgroundImage
        {
            get
            {
                return m_backgroundImage.Value;
            }
        }

        public IBorder Border
        {
            get
            {
                return m_border.Value;
            }
        }

        public string Height
        {
            get
            {
                // Returned as written, with units, and 1in when the definition has no Height
                // element.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Height", "1in");
            }
        }

        public bool PrintBetweenSections
        {
            get
            {
                // Footers default to not printing between sections but to printing on the first
                // and last pages. Each flag is parsed with bool.Parse, so "true" or "False" are
                // accepted in any letter case.
                return Definition.ElementValueSafe(DefinitionNamespace + "PrintBetweenSections", bool.Parse, false);
            }
        }

        public bool PrintOnFirstPage
        {
            get
            {
                return Definition.ElementValueSafe(DefinitionNamespace + "PrintOnFirstPage", bool.Parse, true);
            }
        }

        public bool PrintOnLastPage
        {
            get
            {
                return Definition.ElementValueSafe(DefinitionNamespace + "PrintOnLastPage", bool.Parse, true);
            }
        }

        protected abstract BackgroundImage GetBackgroundImage();

        protected abstract Border GetBorder();
    }

    public class PageFooter2005 : PageFooter
    {
        public PageFooter2005(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<Details.v2005.StyleType>(GetStyle);
        }

        private readonly Lazy<Details.v2005.StyleType> m_style;
        /// <summary>
        /// Background colour, border and background image all read through the same cached Style,
        /// so the Style element is parsed at most once per footer.
        /// </summary>
        public override string BackgroundColor => Style.BackgroundColor;

        private Details.v2005.StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        protected override BackgroundImage GetBackgroundImage()
        {
            return new BackgroundImage(Context, Host, Style.BackgroundImage);
        }

        protected override Border GetBorder()
        {
            return new Border(Context, Host, Style);
        }

        private Details.v2005.StyleType GetStyle()
        {
            // Element returns null when there is no Style child, and that null is passed on to the
            // style reader as is.
            XElement definition = Definition.Element(DefinitionNamespace + "Style");
            return new Details.v2005.StyleType(Context, Host, definition);
        }
    }

    public class PageFooter2008 : PageFooter
    {
        public PageFooter2008(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new Lazy<Details.v2008.StyleType>(GetStyle);
        }

        private readonly Lazy<Details.v2008.StyleType> m_style;
        public override string BackgroundColor => Style.BackgroundColor;

        private Details.v2008.StyleType Style
        {
            get
            {
                return m_style.Value;
            }
        }

        protected override BackgroundImage GetBackgroundImage()
        {
            return new BackgroundImage(Context, Host, Style.BackgroundImage);
        }

        protected override Border GetBorder()
        {
            return new Border(Context, Host, Style);
        }

        private Details.v2008.StyleType GetStyle()
        {
            XElement definition = Definition.Element(DefinitionNamespace + "Style");
            return new Details.v2008.StyleType(Context, Host, definition);
        }
    }

    public class PageFooter2010 : PageFooter2008
    {
        public PageFooter2010(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        { }
    }

    public class PageFooter2016 : PageFooter2010
    {
        public PageFooter2016(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        { }
    }
}
