/*
 * Models one radial pointer element within a gauge scale. Needle, marker and bar settings are
 * returned as raw strings, and its nested style, action info, input value, cap and image are
 * turned into typed models. RadialScaleType creates one instance per RadialPointer element it
 * finds, and this class creates PointerImageType and the other children only when their properties
 * are first read. String settings are not cached; child models are created once and shared by
 * later reads.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class RadialPointerType : XmlDefinitionBase
    {
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;
        private readonly Lazy<PointerCapType> m_pointerCap;
        private readonly Lazy<PointerImageType> m_pointerImage;
        private readonly Lazy<StyleType> m_style;

        public RadialPointerType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Lazy<T> built from a factory alone uses the thread-safe ExecutionAndPublication
            // mode, so concurrent first reads still produce a single child model; if a factory
            // throws, the same exception is rethrown on every later read.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_pointerImage = new Lazy<PointerImageType>(GetPointerImage);
            m_pointerCap = new Lazy<PointerCapType>(GetPointerCap);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public string BarStart => Definition.ElementValueRawSafe(DefinitionNamespace + "BarStart");

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");

        /// <summary>
        /// GaugeInputValue is the pointer's own input value element, wrapped in the same
        /// GaugeInputValueType that scales use for their minimum and maximum.
        /// </summary>
        public GaugeInputValueType GaugeInputValue => m_gaugeInputValue.Value;

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public string MarkerLength => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerLength");

        public string MarkerStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerStyle");

        /// <summary>
        /// Unlike the element-backed properties, Name throws NullReferenceException when the Name
        /// attribute is absent.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        public string NeedleStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "NeedleStyle");

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");

        public PointerCapType PointerCap => m_pointerCap.Value;

        public PointerImageType PointerImage => m_pointerImage.Value;

        public string SnappingEnabled => Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingEnabled");

        public string SnappingInterval => Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingInterval");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string Type => Definition.ElementValueRawSafe(DefinitionNamespace + "Type");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        private ActionInfoType GetActionInfo()
        {
            var definition = Definition.Element(DefinitionNamespace + "ActionInfo");

            return new ActionInfoType(Context, Host, definition);
        }

        private GaugeInputValueType GetGaugeInputValue()
        {
            // Element returns null when the child is absent, and that null is passed unchanged to
            // the GaugeInputValueType constructor; the same holds for the other Get methods here.
            var definition = Definition.Element(DefinitionNamespace + "GaugeInputValue");

            return new GaugeInputValueType(Context, Host, definition);
        }

        private PointerCapType GetPointerCap()
        {
            var definition = Definition.Element(DefinitionNamespace + "PointerCap");

            return new PointerCapType(Context, Host, definition);
        }

        private PointerImageType GetPointerImage()
        {
            var definition = Definition.Element(DefinitionNamespace + "PointerImage");

            return new PointerImageType(Context, Host, definition);
        }

        private StyleType GetStyle()
        {
            var definition = Definition.Element(DefinitionNamespace + "Style");

            return new StyleType(Context, Host, definition);
        }
    }
}
