/*
 * Wraps one radial gauge element of a report definition, giving its layout and display settings as
 * raw strings and its nested parts as typed models. The nested parts (action info, back frame, top
 * image and the list of scales) are built on first access through Lazy fields and then reused,
 * while string settings are re-read from the XML each time. Every child model receives the same
 * Context and Host as this object. Each scale in turn exposes its own pointers, so the gauge is
 * the entry point for walking the whole gauge tree.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class RadialGaugeType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<BackFrameType> m_backFrame;
        private readonly Lazy<IEnumerable<RadialScaleType>> m_gaugeScales;
        private readonly Lazy<TopImageType> m_topImage;

        public RadialGaugeType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The order of these four assignments has no effect: no factory runs until its
            // property is read, and each runs at most once per instance.
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_backFrame = new Lazy<BackFrameType>(GetBackFrame);
            m_topImage = new Lazy<TopImageType>(GetTopImage);
            m_gaugeScales = new Lazy<IEnumerable<RadialScaleType>>(GetGaugeScales);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string AspectRatio => Definition.ElementValueRawSafe(DefinitionNamespace + "AspectRatio");

        public BackFrameType BackFrame => m_backFrame.Value;

        public string ClipContent => Definition.ElementValueRawSafe(DefinitionNamespace + "ClipContent");

        public IEnumerable<RadialScaleType> GaugeScales => m_gaugeScales.Value;

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        /// <summary>
        /// Name comes from an attribute rather than a child element; if the attribute is missing,
        /// Attribute returns null and reading Value throws NullReferenceException.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string ParentItem => Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem");

        public string PivotX => Definition.ElementValueRawSafe(DefinitionNamespace + "PivotX");

        public string PivotY => Definition.ElementValueRawSafe(DefinitionNamespace + "PivotY");

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");

        public TopImageType TopImage => m_topImage.Value;

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.Element(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        private BackFrameType GetBackFrame()
        {
            var definition = Definition.Element(DefinitionNamespace + "BackFrame");

            return new BackFrameType(Context, Host, definition);
        }

        private IEnumerable<RadialScaleType> GetGaugeScales()
        {
            // Scales are RadialScale elements inside the GaugeScales container; each matched
            // element becomes a RadialScaleType sharing this gauge's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugeScales", DefinitionNamespace + "RadialScale", x => new RadialScaleType(Context, Host, x));
        }

        private TopImageType GetTopImage()
        {
            var definition = Definition.Element(DefinitionNamespace + "TopImage");

            return new TopImageType(Context, Host, definition);
        }
    }
}
