/*
 * Covers report items in the 2010 schema, with detail models taken from the v2010 namespace.
 * Action information, custom properties, style and visibility are each created on first access and
 * then reused through Lazy. The style model is the single source for background colour, border and
 * background image. Lookups use ElementSafe with a null fallback, and the detail constructors are
 * called even when their element is missing.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items.Base
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using SSRSLoader.CatalogItemDefinitions.Report.Details.Common;
    using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
    using SSRSLoader.Extensions;

    public class Item2010Base : ItemBase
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
        /// The Lazy wrappers are created only after the base constructor finishes. The overrides
        /// below depend on Style but run only when the base's lazy border or background image is
        /// first read.
        /// </summary>
        protected Item2010Base(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        protected override BackgroundImage GetBackgroundImage()
        {
            // The border and background image are both derived from the same cached style model,
            // so each one reads Style and does not look up the element again.
            return new BackgroundImage(Context, Host, Style.BackgroundImage);
        }

        protected override Border GetBorder()
        {
            return new Border(Context, Host, Style);
        }

        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.ElementSafe(DefinitionNamespace + "ActionInfo", null);

            return new ActionInfoType(Context, Host, definition);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Each CustomProperty element inside CustomProperties becomes one model, in document
            // order.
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
