/*
 * Wraps one report item's XML definition in the older schema and exposes its action, custom
 * properties, style and visibility as detail models that are built on first access and then
 * cached. Style is the hub: the background colour, and the border and background image that the
 * base class asks for, are all read from it. Reading any of those builds the style model. Child
 * elements are looked up with plain XElement.Element, so a missing element reaches the detail
 * constructor as null.
 */
namespace SSRSLoader.CatalogItemDefinitions.Report.Items.Base
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using SSRSLoader.CatalogItemDefinitions.Report.Details.Common;
    using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
    using SSRSLoader.Interfaces.CatalogItems.Base;
    using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
    using SSRSLoader.Extensions;

    public abstract class Item2005Base : ItemBase
    {
        /// <summary>
        /// Each Lazy runs its factory once, on the first Value read, and returns the same object on
        /// every later read.
        /// </summary>
        private readonly Lazy<ActionType> m_action;

        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;

        private readonly Lazy<StyleType> m_style;

        private readonly Lazy<VisibilityType> m_visibility;

        public ActionType Action => m_action.Value;

        public override string BackgroundColor => Style.BackgroundColor;

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public StyleType Style => m_style.Value;

        public VisibilityType Visibility => m_visibility.Value;

        protected Item2005Base(Context context, ICatalogItem host, XElement definition, IItem parent) : base(context, host, definition, parent)
        {
            // These wrappers are assigned after the base constructor has returned. GetBorder and
            // GetBackgroundImage read Style only when the base's own Lazy wrappers first run, and
            // by then m_style exists.
            m_style = new Lazy<StyleType>(GetStyle);
            m_action = new Lazy<ActionType>(GetAction);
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

        private ActionType GetAction()
        {
            var definition = Definition.Element(DefinitionNamespace + "Action");

            return new ActionType(Context, Host, definition);
        }

        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            // Yields one model for each CustomProperty child of the CustomProperties container. An
            // absent container is handled by ElementModelsSafe.
            return Definition.ElementModelsSafe<CustomPropertyType>(
                DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }

        private VisibilityType GetVisibility()
        {
            var definition = Definition.Element(DefinitionNamespace + "Visibility");

            return new VisibilityType(Context, Host, definition);
        }
    }
}
