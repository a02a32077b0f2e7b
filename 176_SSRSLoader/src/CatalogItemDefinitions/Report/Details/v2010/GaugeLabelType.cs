/*
 * Models a text label on a gauge: its position and size, visibility, z-order, tooltip, text,
 * shadow offset and font-percent setting, plus ActionInfo and Style children. Scalar values are
 * raw element texts that are read again on each access. ActionInfo and Style are each built once,
 * on first read, and cached, and both share this instance's Context and Host. Name comes from an
 * attribute on the element rather than from a child element.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class GaugeLabelType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        /// <summary>
        /// This field is built on the first read of Style and reused afterwards. It is independent
        /// of m_actionInfo, so the two properties can be read in any order.
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        public GaugeLabelType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_style = new Lazy<StyleType>(GetStyle);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string Angle
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Angle");
            }
        }

        public string Height
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Height");
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Hidden");
            }
        }

        public string Left
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Left");
            }
        }

        public string Name
        {
            get
            {
                // The attribute is looked up without a namespace, unlike the child elements, which
                // use DefinitionNamespace. XElement.Attribute returns null when no Name attribute
                // exists, so this getter needs the attribute to be present.
                return Definition.Attribute("Name").Value;
            }
        }

        public string ParentItem
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "ParentItem");
            }
        }

        public string ResizeMode
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "ResizeMode");
            }
        }

        public StyleType Style
        {
            get { return m_style.Value; }
        }

        public string Text
        {
            get
            {
                // Text is the raw element content, and this getter applies no evaluation or
                // formatting to it.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Text");
            }
        }

        public string TextShadowOffset
        {
            get
            {
                // TextShadowOffset is kept as the literal text, so a size written with units is
                // not converted here.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "TextShadowOffset");
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "ToolTip");
            }
        }

        public string Top
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Top");
            }
        }

        public string UseFontPercent
        {
            get
            {
                // UseFontPercent is a string, not a bool; with no parsing, text such as "True" or
                // "true" is kept exactly as written.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "UseFontPercent");
            }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Width");
            }
        }

        public string ZIndex
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "ZIndex");
            }
        }

        private ActionInfoType GetActionInfo()
        {
            // ElementSafe picks the namespaced ActionInfo child, and wrapping its result in a new
            // model means ActionInfo never returns null.
            var actionInfoXml = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, actionInfoXml);
        }

        private StyleType GetStyle()
        {
            // Style follows the same pattern: a new StyleType wraps whatever ElementSafe returns
            // for the Style child, so the property is never null.
            var styleXml = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, styleXml);
        }
    }
}
