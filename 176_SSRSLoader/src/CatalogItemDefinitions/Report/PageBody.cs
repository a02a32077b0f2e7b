/*
 * Models a report page body whose border and background image come from its Style child, each
 * built once through a Lazy field. The abstract base leaves style handling to versioned
 * subclasses. PageBody2005 uses the 2005 StyleType. PageBody2008 uses the 2008 StyleType, and
 * PageBody2010 and PageBody2016 inherit that behaviour unchanged. In each subclass, one cached
 * StyleType serves BackgroundColor, Border and BackgroundImage, so the Style element is wrapped
 * only once.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Details.Common;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public abstract class PageBody : ItemContainerBase, IPageBody
    {
        private readonly System.Lazy<BackgroundImage> m_backgroundImage;
        private readonly System.Lazy<Border> m_border;

        protected PageBody(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The Lazy factories call abstract methods. Calling them only on first access keeps
            // the call out of this constructor, before the subclass has set up its own style
            // field.
            m_border = new System.Lazy<Border>(GetBorder);
            m_backgroundImage = new System.Lazy<BackgroundImage>(GetBackgroundImage);
        }

        /// <summary>
        /// The base has no style to read, so it returns null. The versioned subclasses override
        /// this with the style's background color.
        /// </summary>
        public virtual string BackgroundColor => null;

        public IBackgroundImage BackgroundImage => m_backgroundImage.Value;

        public IBorder Border => m_border.Value;

        /// <summary>
        /// Passes "1in" as the fallback argument for a missing Height. The value is kept as raw
        /// text, such as "2.5in", and is not parsed.
        /// </summary>
        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height", "1in");

        protected abstract BackgroundImage GetBackgroundImage();

        protected abstract Border GetBorder();
    }

    public class PageBody2005 : PageBody
    {
        private readonly System.Lazy<Details.v2005.StyleType> m_style;

        public PageBody2005(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Built on first use and then shared by BackgroundColor, GetBorder and
            // GetBackgroundImage through the Style property.
            m_style = new System.Lazy<Details.v2005.StyleType>(GetStyle);
        }

        public override string BackgroundColor => Style.BackgroundColor;

        private Details.v2005.StyleType Style => m_style.Value;

        protected override BackgroundImage GetBackgroundImage()
        {
            // Reading Style here may trigger GetStyle. The background image wraps the style's
            // BackgroundImage part.
            return new BackgroundImage(Context, Host, Style.BackgroundImage);
        }

        protected override Border GetBorder()
        {
            // Border receives the whole StyleType, not a sub-element.
            return new Border(Context, Host, Style);
        }

        private Details.v2005.StyleType GetStyle()
        {
            // Element returns null when the body has no Style child, and that null is passed to
            // the StyleType constructor as is.
            var style = Definition.Element(DefinitionNamespace + "Style");

            return new Details.v2005.StyleType(Context, Host, style);
        }
    }

    public class PageBody2008 : PageBody
    {
        private readonly System.Lazy<Details.v2008.StyleType> m_style;

        public PageBody2008(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_style = new System.Lazy<Details.v2008.StyleType>(GetStyle);
        }

        public override string BackgroundColor => Style.BackgroundColor;

        private Details.v2008.StyleType Style => m_style.Value;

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
            var style = Definition.Element(DefinitionNamespace + "Style");

            return new Details.v2008.StyleType(Context, Host, style);
        }
    }

    /// <summary>
    /// Adds nothing to PageBody2008, so 2010 bodies read styles with the 2008 StyleType.
    /// </summary>
    public class PageBody2010 : PageBody2008
    {
        public PageBody2010(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }
    }

    /// <summary>
    /// Likewise inherits the 2008 style handling through PageBody2010.
    /// </summary>
    public class PageBody2016 : PageBody2010
    {
        public PageBody2016(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }
    }
}
