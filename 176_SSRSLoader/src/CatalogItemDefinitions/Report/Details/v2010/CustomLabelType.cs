#region

using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Example 1:
    /// <CustomLabels>
    /// <CustomLabel>
    /// <Text>=DateValue("01/01/" &amp; Parameters!ReportYear.Value)</Text>
    /// <Value>=DateValue("06/01/" &amp; Parameters!ReportYear.Value)</Value>
    /// </CustomLabel>
    /// <CustomLabel>
    /// <Text>Mid Year</Text>
    /// <Value>=DateValue("07/01/" &amp; Parameters!ReportYear.Value)</Value>
    /// </CustomLabel>
    /// <CustomLabel>
    /// <Text>December 2002</Text>
    /// <Value>=DateValue("12/25/" &amp; Parameters!ReportYear.Value)</Value>
    /// </CustomLabel>
    /// </CustomLabels>
    ///Example 2:
    ///<CustomLabels>
    ///<CustomLabel>
    ///<AllowUpsideDown>false</AllowUpsideDown>
    ///<DistanceFromScale>0</DistanceFromScale>
    ///<FontAngle>0</FontAngle>
    ///<Hidden>false</Hidden>
    ///<Placement>Inside</Placement>
    ///<RotateLabel>false</RotateLabel>
    ///<Style>
    ///<BackgroundColor />
    ///<BackgroundGradientType>None</BackgroundGradientType>
    ///<BackgroundHatchType>None</BackgroundHatchType>
    ///<BorderColor />
    ///<BorderStyle>Solid</BorderStyle>
    ///<Color>Black</Color>
    ///</Style>
    ///<Text />
    ///<TickMarkStyle>
    ///<BackgroundColor />
    ///<BackgroundGradientType>None</BackgroundGradientType>
    ///<BackgroundHatchType>None</BackgroundHatchType>
    ///<BorderColor />
    ///<BorderStyle>Solid</BorderStyle>
    ///<Color />
    ///</TickMarkStyle>
    ///<UseFontPercent>false</UseFontPercent>
    ///<Value />
    ///</CustomLabel>
    ///</CustomLabels>
    /// </summary>
    public class CustomLabelType : XmlDefinitionBase
    {
        #region Constructor

        /// <summary>
        /// Style and TickMarkStyle are two separate style elements, and each is built lazily on
        /// first access.
        /// </summary>
        public CustomLabelType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_style = new Lazy<StyleType>(GetStyle);
            m_tickMarkStyle = new Lazy<TickMarkStyleType>(GetTickMarkStyle);
        }

        #endregion Constructor

        #region Properties

        public string AllowUpsideDown => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(AllowUpsideDown));

        public string DistanceFromScale => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DistanceFromScale));

        public string FontAngle => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(FontAngle));

        public string Hidden => Definition.ElementValueRawSafe(DefinitionNamespace +nameof(Hidden));

        /// <summary>
        /// Name is taken from an attribute; none of the labels in the examples
        /// has one, so reading it there gives null.
        /// </summary>
        public string Name => Definition.Attribute(nameof(Name))?.Value;

        public string Placement => Definition.ElementValueRawSafe(DefinitionNamespace +nameof(Placement));

        public string RotateLabel => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(RotateLabel));

        public StyleType Style => m_style.Value;

        /// <summary>
        /// Text and Value can be expressions such as DateValue calls, and they come back
        /// unevaluated.
        /// </summary>
        public string Text => Definition.ElementValueRawSafe(DefinitionNamespace +nameof(Text));

        public TickMarkStyleType TickMarkStyle => m_tickMarkStyle.Value;

        public string UseFontPercent => Definition.ElementValueRawSafe(DefinitionNamespace +nameof(UseFontPercent));

        /// <summary>
        /// An empty element such as an empty Value comes back as whatever ElementValueRawSafe gives
        /// for empty content.
        /// </summary>
        public string Value => Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Value));

        #endregion Properties

        #region Methods

        private StyleType GetStyle()
        {
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(Style));
            return new StyleType(Context, Host, element);
        }

        private TickMarkStyleType GetTickMarkStyle()
        {
            XElement element = Definition.ElementSafe(DefinitionNamespace + nameof(TickMarkStyle));
            return new TickMarkStyleType(Context, Host, element);
        }

        #endregion Methods

        #region Members

        private readonly Lazy<StyleType> m_style;
        private readonly Lazy<TickMarkStyleType> m_tickMarkStyle;

        #endregion Members
    }
}
