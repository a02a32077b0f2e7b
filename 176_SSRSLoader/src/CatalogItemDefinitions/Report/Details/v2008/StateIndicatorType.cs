/*
 * Wraps one XML element and exposes its children as strings, single nested definitions and one
 * sequence. ActionInfo, Style, GaugeInputValue and StateImage are wrapped lazily, one object per
 * child element. IndicatorStates is built lazily from a wrapper element and its item elements,
 * producing one IndicatorStateType per item through a factory lambda. Each nested object receives
 * this instance's Context and Host. String properties and Name are recomputed on every read, while
 * the five lazy members are computed at most once per instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class StateIndicatorType : XmlDefinitionBase
    {
        /// <summary>
        /// The constructor registers five factories and does no XML work of its own. Each factory
        /// first runs when its property is read, so a consumer that reads only Text never builds
        /// the nested objects.
        /// </summary>
        public StateIndicatorType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_style = new Lazy<StyleType>(GetStyle);
            m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_stateImage = new Lazy<StateImageType>(GetStateImage);
            m_indicatorStates = new Lazy<IEnumerable<IndicatorStateType>>(GetIndicatorStates);
        }

        private readonly Lazy<ActionInfoType> m_actionInfo;

        private ActionInfoType GetActionInfo()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, x);
        }

        public ActionInfoType ActionInfo {
            get { return m_actionInfo.Value; }
        }

        public string Angle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Angle", default(string));
            }
        }

        private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;

        /// <summary>
        /// Runs once, on the first GaugeInputValue read, and wraps the GaugeInputValue child with
        /// the shared Context and Host.
        /// </summary>
        private GaugeInputValueType GetGaugeInputValue()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "GaugeInputValue");
            return new GaugeInputValueType(Context, Host, x);
        }

        public GaugeInputValueType GaugeInputValue {
            get { return m_gaugeInputValue.Value; }
        }

        public string Height
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Height", default(string));
            }
        }

        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden", default(string));
            }
        }

        private readonly Lazy<IEnumerable<IndicatorStateType>> m_indicatorStates;

        /// <summary>
        /// Passes the wrapper name IndicatorStates, the item name IndicatorState and a lambda that
        /// builds an IndicatorStateType. The lambda captures this instance, so each created item
        /// shares the same Context and Host.
        /// </summary>
        private IEnumerable<IndicatorStateType> GetIndicatorStates()
        {
            return Definition.ElementModelsSafe(DefinitionNamespace + "IndicatorStates", DefinitionNamespace + "IndicatorState", x => new IndicatorStateType(Context, Host, x));
        }

        /// <summary>
        /// The Lazy&lt;T&gt; caches the sequence object returned by ElementModelsSafe, so repeated
        /// reads hand back that same object rather than calling ElementModelsSafe again.
        /// </summary>
        public IEnumerable<IndicatorStateType> IndicatorStates {
            get { return m_indicatorStates.Value; }
        }

        public string IndicatorStyle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "IndicatorStyle", default(string));
            }
        }

        public string Left
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Left", default(string));
            }
        }

        /// <summary>
        /// Read from an attribute with no namespace, not from a child element, and not cached. A
        /// missing Name attribute makes Attribute return null, and the .Value access then throws
        /// NullReferenceException.
        /// </summary>
        public string Name
        {
            get
            {
                return Definition.Attribute("Name").Value;
            }
        }

        public string ParentItem
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem", default(string));
            }
        }

        public string ResizeMode
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ResizeMode", default(string));
            }
        }

        private readonly Lazy<StateImageType> m_stateImage;

        /// <summary>
        /// Built on first read of StateImage. The resulting StateImageType reads its own child
        /// values from the element returned by ElementSafe.
        /// </summary>
        private StateImageType GetStateImage()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "StateImage");
            return new StateImageType(Context, Host, x);
        }

        public StateImageType StateImage {
            get { return m_stateImage.Value; }
        }

        private readonly Lazy<StyleType> m_style;

        private StyleType GetStyle()
        {
            var x = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, x);
        }

        public StyleType Style {
            get { return m_style.Value; }
        }

        /// <summary>
        /// Like the other string properties, this returns the raw element text and passes null as
        /// the fallback. Expression-looking text is returned untouched.
        /// </summary>
        public string Text
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Text", default(string));
            }
        }

        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip", default(string));
            }
        }

        public string Top
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Top", default(string));
            }
        }

        public string UseFontPercent
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent", default(string));
            }
        }

        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width", default(string));
            }
        }

        public string ZIndex
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex", default(string));
            }
        }
    }
}
