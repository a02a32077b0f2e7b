using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Specifies the pointer on a radial gauge scale
    /// </summary>
    public class RadialPointerType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Five child parts are lazy so a pointer can be listed by name or type without building
        /// its style, action, input value, image and cap.
        /// </summary>
        public RadialPointerType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_pointerImage = new Lazy<PointerImageType>(GetPointerImage);
            // The cap is constructed from the PointerCap element on first access; its own Style
            // and CapImage stay unbuilt until read in turn.
            m_pointerCap = new Lazy<PointerCapType>(GetPointerCap);
        }

        #endregion

        #region Private

        /// <summary>
        /// Assigned once in the constructor; Lazy guarantees each getter below runs at most once
        /// even under concurrent access.
        /// </summary>
        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;
        private readonly Lazy<PointerImageType> m_pointerImage;
        private readonly Lazy<PointerCapType> m_pointerCap;

        #endregion

        #region Properties

        /// <summary>
        /// Specifies the gauge actions that take place when the defined radial pointer object is clicked.
        /// </summary>
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Specifies the start width of the pointer bar.
        /// </summary>
        public string BarStart => Definition.ElementValueRawSafe($"{DefinitionNamespace}BarStart");

        /// <summary>
        /// Specifies the distance between the pointer cap and gauge scale.
        /// </summary>
        public string DistanceFromScale => Definition.ElementValueRawSafe($"{DefinitionNamespace}DistanceFromScale");

        /// <summary>
        /// Specifies a numerical value on the radial gauge scale.
        /// </summary>
        public GaugeInputValueType GaugeInputValue => m_gaugeInputValue.Value;

        /// <summary>
        /// Specifies visibility of the radial gauge pointer.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe($"{DefinitionNamespace}Hidden");

        /// <summary>
        /// Specifies the length of the pointer marker.
        /// </summary>
        public string MarkerLength => Definition.ElementValueRawSafe($"{DefinitionNamespace}MarkerLength");

        /// <summary>
        /// Specifies the pointer marker style.
        /// </summary>
        public string MarkerStyle => Definition.ElementValueRawSafe($"{DefinitionNamespace}MarkerStyle");

        /// <summary>
        /// Specifies the name of the radial gauge pointer.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        /// <summary>
        /// Specifies the style of the pointer needle.
        /// </summary>
        public string NeedleStyle => Definition.ElementValueRawSafe($"{DefinitionNamespace}NeedleStyle");

        /// <summary>
        /// Specifies the placement for the radial gauge pointer: Inside or Outside.
        /// </summary>
        public string Placement => Definition.ElementValueRawSafe($"{DefinitionNamespace}Placement");
        
        /// <summary>
        /// Specifies the type of pointer cap.
        /// </summary>
        public PointerCapType PointerCap => m_pointerCap.Value;

        /// <summary>
        /// Specifies the image for a radial gauge pointer.
        /// </summary>
        public PointerImageType PointerImage => m_pointerImage.Value;

        /// <summary>
        /// Specifies whether the pointer snaps to regular interval marks on the scale.
        /// </summary>
        public string SnappingEnabled => Definition.ElementValueRawSafe($"{DefinitionNamespace}SnappingEnabled");

        /// <summary>
        /// Specifies the numeric interval, for example Number or Percent, to which the pointer snaps.
        /// </summary>
        public string SnappingInterval => Definition.ElementValueRawSafe($"{DefinitionNamespace}SnappingInterval");

        /// <summary>
        /// Specifies the text style of the gauge pointer.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// Specifies the tool tip for this radial gauge pointer.
        /// </summary>
        public string ToolTip => Definition.ElementValueRawSafe($"{DefinitionNamespace}ToolTip");

        /// <summary>
        /// Specifies the type of pointer.
        /// </summary>
        public string Type => Definition.ElementValueRawSafe($"{DefinitionNamespace}Type");

        /// <summary>
        /// Specifies the width of the pointer bar and the pointer cap. 
        /// </summary>
        public string Width => Definition.ElementValueRawSafe($"{DefinitionNamespace}Width");

        #endregion

        #region Methods

        /// <summary>
        /// Style may be absent from a pointer definition; ElementSafe keeps the first read of Style
        /// from throwing in that case.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}Style");

            return new StyleType(Context, Host, element);
        }

        /// <summary>
        /// Built on demand; callers always receive an ActionInfoType object, even when no
        /// ActionInfo element exists.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}ActionInfo");

            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// The input value is wrapped as-is; this class does not evaluate or parse the expression
        /// it holds.
        /// </summary>
        private GaugeInputValueType GetGaugeInputValue()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}GaugeInputValue");

            return new GaugeInputValueType(Context, Host, element);
        }

        /// <summary>
        /// PointerImage is read once and cached, so repeated reads of the property return the same
        /// PointerImageType.
        /// </summary>
        private PointerImageType GetPointerImage()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}PointerImage");

            return new PointerImageType(Context, Host, element);
        }

        /// <summary>
        /// Each pointer gets its own PointerCapType, sharing this pointer's Context and Host.
        /// </summary>
        private PointerCapType GetPointerCap()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}PointerCap");

            return new PointerCapType(Context, Host, element);
        }

        #endregion
    }
}
