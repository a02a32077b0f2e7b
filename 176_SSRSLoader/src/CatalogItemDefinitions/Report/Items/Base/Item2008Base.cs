/*
 * Gives a report item in the 2008 schema the same shape as the older base. Its action information,
 * custom properties, style and visibility are each built once on first read and cached in a Lazy.
 * The style model feeds the background colour, the border and the background image. Child lookups
 * go through ElementSafe with null as the fallback instead of Element, and each detail constructor
 * is called whether or not its element exists.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items.Base
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using SSRSLoader.CatalogItemDefinitions.Report.Details.Common;
    using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
    using SSRSLoader.Extensions;

    public abstract class Item2008Base : ItemBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;

        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;

        private readonly Lazy<StyleType> m_style;

        private readonly Lazy<VisibilityType> m_visibility;

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public override string BackgroundColor => Style.BackgroundColor;

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public StyleType Style => m_style.Value;

        public VisibilityType Visibility => m_visibility.Value;

        /// <summary>
        /// The Lazy fields are set here, after the base constructor has run. The base's GetBorder
        /// and GetBackgroundImage overrides read Style only once those base Lazy wrappers are
        /// evaluated, so m_style is already in place.
        /// </summary>
        protected Item2008Base(Context context, ICatalogItem host, XElement definition, IItem parent) : base (context, host, definition, parent)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        protected override BackgroundImage GetBackgroundImage()
        {
            return new BackgroundImage(Context, Host, Style.BackgroundImage);
        }

        protected override Border GetBorder()
        {
            return new Border(Context, Host, Style);
        }

        private ActionInfoType GetActionInfo()
        {
            // ActionInfo takes the place of the older Action element. The ActionInfoType model is
            // created on the first read even when no such element is present.
            var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo", null);

            return new ActionInfoType(Context, Host, definition);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Produces one CustomPropertyType for each CustomProperty element nested in
            // CustomProperties.
            return Definition.ElementModelsSafe<CustomPropertyType>(
                DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Style", null);

            return new StyleType(Context, Host, definition);
        }
        private VisibilityType GetVisibility()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "Visibility", null);

            return new VisibilityType(Context, Host, definition);
        }
    }
}
