/*
 * Wraps a gauge image element. Its name comes from a Name attribute, and its ActionInfo child
 * becomes an ActionInfoType built once on first access. The remaining fifteen settings for
 * position, size, visibility, source and transparency are raw child-element text that is re-read
 * on every access.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class GaugeImageType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;

        public GaugeImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The constructor only registers the factory; GetActionInfo runs on the first read of
            // ActionInfo.
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
        }

        public ActionInfoType ActionInfo
        {
            get { return m_actionInfo.Value; }
        }

        public string Angle
        {
            // Every string property here uses nameof for the element name, so property names must
            // match the schema's element names exactly, including case.
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Angle)); }
        }

        public string Height
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Height)); }
        }

        /// <summary>
        /// Hidden is returned as raw text, not as a bool, unlike the parsed Subtotal flag on
        /// DataMemberType.
        /// </summary>
        public string Hidden
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Hidden)); }
        }

        public string Left
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Left)); }
        }

        public string MIMEType
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(MIMEType)); }
        }

        public string Name
        {
            // Name is an unqualified attribute, so no namespace is applied. If the attribute is
            // absent, Attribute returns null and reading Value throws NullReferenceException, so
            // every gauge image element must carry a Name.
            get { return Definition.Attribute("Name").Value; }
        }

        public string ParentItem
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ParentItem)); }
        }

        public string ResizeMode
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ResizeMode)); }
        }

        public string Source
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Source)); }
        }

        public string ToolTip
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ToolTip)); }
        }

        public string Top
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Top)); }
        }

        public string Transparency
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Transparency)); }
        }

        public string TransparentColor
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(TransparentColor)); }
        }

        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Value)); }
        }

        public string Width
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Width)); }
        }

        public string ZIndex
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ZIndex)); }
        }
        
        private ActionInfoType GetActionInfo()
        {
            // When the element has no ActionInfo child, Element returns null and ActionInfoType
            // receives that null; the result is cached either way.
            var node = Definition.Element(DefinitionNamespace + nameof(ActionInfo));
            return new ActionInfoType(Context, Host, node);
        }
    }
}
