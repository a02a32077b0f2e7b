/*
 * Models an image element on a gauge: its position and size, visibility, z-order, tooltip, source
 * and value, MIME type and transparency, plus an ActionInfo child. Every scalar is returned as raw
 * element text and read again on each access. Only ActionInfo is built once, lazily, as an
 * ActionInfoType that shares this instance's Context and Host. Name is the one value taken from an
 * attribute rather than a child element.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class GaugeImageType : XmlDefinitionBase
    {
        /// <summary>
        /// Holds the factory until ActionInfo is first read; later reads return the same
        /// ActionInfoType.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;

        public GaugeImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        /// <summary>
        /// Angle stays a string, and no numeric conversion or range check happens here.
        /// </summary>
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

        /// <summary>
        /// Hidden is returned as text, unlike DataMemberType.Subtotal, which is parsed to bool; for
        /// example, "true" stays the string "true".
        /// </summary>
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

        public string MIMEType
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "MIMEType");
            }
        }

        public string Name
        {
            get
            {
                // The attribute name carries no namespace, so it matches an unprefixed Name
                // attribute even though the child elements use DefinitionNamespace.
                // XElement.Attribute returns null when the attribute is absent, so reading Value
                // needs the attribute to be present.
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

        public string Source
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Source");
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

        public string Transparency
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Transparency");
            }
        }

        public string TransparentColor
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "TransparentColor");
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Value");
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
                // As with Top, Left, Width and Height, ZIndex is passed through as text with no
                // parsing, so ordering by it needs conversion outside this class.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "ZIndex");
            }
        }

        private ActionInfoType GetActionInfo()
        {
            // A new ActionInfoType is built from whatever ElementSafe returns for ActionInfo, so
            // the ActionInfo property yields an object on every read rather than null.
            var actionInfoXml = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, actionInfoXml);
        }
    }
}
