/*
 * Extends ItemBase for report items that share child nodes for action info, custom properties,
 * style and visibility, each created on first access through a Lazy and cached. ItemBase's
 * background color, background image and border all come from the single Style model, so all three
 * trace back to the same Style element. Only derived classes can construct it, and they pass the
 * parent item on to ItemBase.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.Common;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items.Base
{
    public class Item2016Base : ItemBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<IEnumerable<CustomPropertyType>> m_customProperties;
        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<VisibilityType> m_visibility;

        protected Item2016Base(Context context, ICatalogItem host, XElement definition,
            SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent) : base(context, host,
            definition, parent)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_visibility = new Lazy<VisibilityType>(GetVisibility);
            m_customProperties = new Lazy<IEnumerable<CustomPropertyType>>(GetCustomProperties);
        }

        #region Definition node values

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Reading this forces the Style model to be built, because the color is taken from the
        /// Style child rather than from the item node.
        /// </summary>
        public override string BackgroundColor => Style.BackgroundColor;

        public IEnumerable<CustomPropertyType> CustomProperties => m_customProperties.Value;

        public StyleType Style => m_style.Value;

        public VisibilityType Visibility => m_visibility.Value;

        #endregion

        protected override BackgroundImage GetBackgroundImage()
        {
            // Builds the common BackgroundImage model from Style's background image, reusing the
            // cached Style instance.
            return new BackgroundImage(Context, Host, Style.BackgroundImage);
        }

        protected override Border GetBorder()
        {
            // Border is given the whole Style model rather than a single child node.
            return new Border(Context, Host, Style);
        }

        private ActionInfoType GetActionInfo()
        {
            var actionInfoNode = Definition.Element(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, actionInfoNode);
        }

        /// <summary>
        /// ElementModelsSafe receives both the container name and the item name. The lambda turns
        /// an element into a CustomPropertyType, and the resulting sequence is cached by the Lazy.
        /// </summary>
        private IEnumerable<CustomPropertyType> GetCustomProperties()
        {
            return Definition.ElementModelsSafe(
                DefinitionNamespace + "CustomProperties",
                DefinitionNamespace + "CustomProperty",
                x => new CustomPropertyType(Context, Host, x));
        }

        private StyleType GetStyle()
        {
            var styleNode = Definition.Element(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleNode);
        }

        private VisibilityType GetVisibility()
        {
            var visibilityNode = Definition.Element(DefinitionNamespace + "Visibility");
            return new VisibilityType(Context, Host, visibilityNode);
        }
    }
}
