using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Specifies the scale labels for the radial scale.
    /// </summary>
    public class ScaleLabelsType : XmlDefinitionBase
    {
        #region Constructors
        
        /// <summary>
        /// Only Style is deferred; every other property re-reads its raw text from the definition
        /// each time it is accessed.
        /// </summary>
        public ScaleLabelsType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            // The style wrapper is built on first read of Style and then reused.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        #endregion
        
        #region Private

        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        #endregion

        #region Properties
        
        /// <summary>
        /// Specifies whether the scale labels stay straight when the Placement is Inside.
        /// </summary>
        public string AllowUpsideDown => Definition.ElementValueRawSafe($"{DefinitionNamespace}AllowUpsideDown");

        /// <summary>
        /// Specifies the distance between scale and the scale labels.
        /// </summary>
        public string DistanceFromScale => Definition.ElementValueRawSafe($"{DefinitionNamespace}DistanceFromScale");

        /// <summary>
        /// Specifies the angle that the scale labels are displayed at.
        /// </summary>
        public string FontAngle => Definition.ElementValueRawSafe($"{DefinitionNamespace}FontAngle");

        /// <summary>
        /// Specifies whether the scale labels are hidden.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe($"{DefinitionNamespace}Hidden");

        /// <summary>
        /// Specifies the numeric interval at which the scale labels appear.
        /// </summary>
        public string Interval => Definition.ElementValueRawSafe($"{DefinitionNamespace}Interval");

        /// <summary>
        /// Specifies the interval offset for scale labels.
        /// </summary>
        public string IntervalOffset => Definition.ElementValueRawSafe($"{DefinitionNamespace}IntervalOffset");

        /// <summary>
        /// Specifies the placement of the scale labels: inside the gauge frame, or outside the gauge frame.
        /// </summary>
        public string Placement => Definition.ElementValueRawSafe($"{DefinitionNamespace}Placement");

        /// <summary>
        /// Specifies whether the scale labels rotate with the angle of the gauge pointer.
        /// </summary>
        public string RotateLabels => Definition.ElementValueRawSafe($"{DefinitionNamespace}RotateLabels");

        /// <summary>
        /// Specifies whether the scale end labels appear.
        /// </summary>
        public string ShowEndLabels => Definition.ElementValueRawSafe($"{DefinitionNamespace}ShowEndLabels");

        /// <summary>
        /// Specifies the text style of the gauge scale labels.
        /// </summary>
        public StyleType Style => m_style.Value;

        /// <summary>
        /// Specifies whether the font size of the scale labels is proportional to the gauge size.
        /// </summary>
        public string UseFontPercent => Definition.ElementValueRawSafe($"{DefinitionNamespace}UseFontPercent");

        #endregion

        #region Methods

        /// <summary>
        /// Style is optional for scale labels; ElementSafe keeps the first read of Style from
        /// throwing when the element is missing.
        /// </summary>
        private StyleType GetStyle()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}Style");

            return new StyleType(Context, Host, element);
        }

        #endregion
    }
}
