/*
 * Wraps one report-definition XML element that carries position, size, transformation and state
 * settings. Plain values such as Top, Left, Width and ZIndex are read as strings from Definition
 * on every get. ActionInfo, Style, IndicatorImage, GaugeInputValue, MinimumValue and MaximumValue
 * are wrapped child objects built once through Lazy fields. IndicatorStates is a sequence built
 * from the IndicatorState children of an IndicatorStates wrapper. Every child object is handed
 * this object's Context and Host, so the whole tree under one catalog item shares them. Nothing is
 * read from the XML until a property is used.
 */
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class StateIndicatorType : XmlDefinitionBase
    {
        #region Members

        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;
        private readonly Lazy<IndicatorImageType> m_indicatorImage;
        /// <summary>
        /// This holds the whole sequence of state wrappers. The sequence itself is produced once,
        /// by GetIndicatorStates, on the first read of IndicatorStates.
        /// </summary>
        private readonly Lazy<IEnumerable<IndicatorStateType>> m_indicatorStates;
        private readonly Lazy<GaugeInputValueType> m_maximumValue;
        private readonly Lazy<GaugeInputValueType> m_minimumValue;
        private readonly Lazy<StyleType> m_style;

        #endregion Members

        #region Constructor



        /// <summary>
        /// Assigning the seven Lazy fields does no XML work. If a Get method later throws, the
        /// default Lazy mode stores the exception and rethrows it on every later read of that
        /// property.
        /// </summary>
        public StateIndicatorType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_style = new Lazy<StyleType>(GetStyle);
            m_indicatorImage = new Lazy<IndicatorImageType>(GetIndicatorImage);
            m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_minimumValue = new Lazy<GaugeInputValueType>(GetMinimumValue);
            m_maximumValue = new Lazy<GaugeInputValueType>(GetMaximumValue);
            m_indicatorStates = new Lazy<IEnumerable<IndicatorStateType>>(GetIndicatorStates);
           
        }

        #endregion Constructor

        #region Properties
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Each scalar property like this one searches Definition again on every get, so two reads
        /// can differ if the element changes in between.
        /// </summary>
        public string Angle => Definition.ElementValueRawSafe(DefinitionNamespace + "Angle");

        public GaugeInputValueType GaugeInputValue => m_gaugeInputValue.Value;

        public string Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public IndicatorImageType IndicatorImage => m_indicatorImage.Value;

        /// <summary>
        /// Repeated reads return the same cached sequence object that GetIndicatorStates returned.
        /// </summary>
        public IEnumerable<IndicatorStateType> IndicatorStates => m_indicatorStates.Value;

        public string IndicatorStyle => Definition.ElementValueRawSafe(DefinitionNamespace + "IndicatorStyle");

        public string Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        public GaugeInputValueType MaximumValue => m_maximumValue.Value;

        public GaugeInputValueType MinimumValue => m_minimumValue.Value;

        /// <summary>
        /// The Name attribute is read without DefinitionNamespace, since unprefixed attributes have
        /// no namespace. The element must carry the attribute, because Attribute returns null when
        /// it is missing and .Value is then read on that null.
        /// </summary>
        public string Name => Definition.Attribute(nameof(Name)).Value;

        public string ParentItem => Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem");

        public string ResizeMode => Definition.ElementValueRawSafe(DefinitionNamespace + "ResizeMode");

        public string ScaleFactor => Definition.ElementValueRawSafe(DefinitionNamespace + "ScaleFactor");

        public string StateDataElementName => Definition.ElementValueRawSafe(DefinitionNamespace + "StateDataElementName");

        public string StateDataElementOutput => Definition.ElementValueRawSafe(DefinitionNamespace + "StateDataElementOutput");

        public StyleType Style => m_style.Value;

        public string ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public string Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");

        public string TransformationScope => Definition.ElementValueRawSafe(DefinitionNamespace + "TransformationScope");

        /// <summary>
        /// The element read here is TransformationType, so the string must stay as is if the
        /// property is renamed.
        /// </summary>
        public string TransformationType => Definition.ElementValueRawSafe(DefinitionNamespace + "TransformationType");

        public string Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        public string ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");


        #endregion Properties
        #region Get Methods
        private ActionInfoType GetActionInfo()
        {
            // Element yields the first ActionInfo child, or null when there is none. The
            // constructor receives that value unchanged.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(ActionInfo));
            return new ActionInfoType(Context, Host, xmlElement);
        }
        private GaugeInputValueType GetGaugeInputValue()
        {
            // Because the name comes from nameof, renaming the GaugeInputValue property would also
            // change the element that is looked up.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(GaugeInputValue));
            return new  GaugeInputValueType(Context, Host, xmlElement);
        }
        private IndicatorImageType GetIndicatorImage()
        {
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(IndicatorImage));
            return new IndicatorImageType(Context, Host, xmlElement);
        }

        private IEnumerable<IndicatorStateType> GetIndicatorStates()
        {
            // Passes the wrapper name IndicatorStates, the item name IndicatorState and a factory.
            // The factory wraps each element it receives in an IndicatorStateType that shares this
            // Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "IndicatorStates", DefinitionNamespace + "IndicatorState",
                x => new IndicatorStateType(Context, Host, x));
        }

        /// <summary>
        /// Looks up the MaximumValue element by nameof.
        /// </summary>
        private GaugeInputValueType GetMaximumValue()
        {
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(MaximumValue));
            return new GaugeInputValueType(Context, Host, xmlElement);
        }

        /// <summary>
        /// Looks up the MinimumValue element by nameof.
        /// </summary>
        private GaugeInputValueType GetMinimumValue()
        {
            // MinimumValue and MaximumValue are separate elements that both map to
            // GaugeInputValueType, so only the element name tells them apart.
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(MinimumValue));
            return new GaugeInputValueType(Context, Host, xmlElement);
        }

        private StyleType GetStyle()
        {
            var xmlElement = Definition.Element(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, xmlElement);
        }
        #endregion Get Methods
    }
}
