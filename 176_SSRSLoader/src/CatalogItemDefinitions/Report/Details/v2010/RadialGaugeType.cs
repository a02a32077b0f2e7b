using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    /// <summary>
    /// Specifies a gauge that points to a specific value on a radial scale
    /// </summary>
    public class RadialGaugeType : XmlDefinitionBase
    {
        #region Constructors

        /// <summary>
        /// Four child parts are set up as lazy so that building a gauge does not walk its scales,
        /// pointers and images until a caller asks for them.
        /// </summary>
        public RadialGaugeType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_backFrame = new Lazy<BackFrameType>(GetBackFrame);
            m_topImage = new Lazy<TopImageType>(GetTopImage);
            // The scales list is cached as produced by ElementModelsSafe; whether it is
            // materialised or re-enumerated depends on that method, so repeated enumeration may
            // rebuild RadialScaleType objects.
            m_gaugeScales = new Lazy<IEnumerable<RadialScaleType>>(GetGaugeScales);
        }

        #endregion

        #region Private

        /// <summary>
        /// These fields are readonly and assigned only in the constructor, so each child value is
        /// computed at most once per instance.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<BackFrameType> m_backFrame;
        private readonly Lazy<TopImageType> m_topImage;
        private readonly Lazy<IEnumerable<RadialScaleType>> m_gaugeScales;

        #endregion
        
        #region Properties

        /// <summary>
        /// Specifies the gauge actions that take place when the defined radial gauge object is clicked.
        /// </summary>
        public ActionInfoType ActionInfo => m_actionInfo.Value;

        /// <summary>
        /// Specifies the ratio of width to height on the visible region of the radial gauge.
        /// </summary>
        public string AspectRatio => Definition.ElementValueRawSafe($"{DefinitionNamespace}AspectRatio");

        /// <summary>
        /// Specifies the image that is behind a radial gauge.
        /// </summary>
        public BackFrameType BackFrame => m_backFrame.Value;

        /// <summary>
        /// Specifies whether any part of the gauge is drawn outside the InteriorBounds.
        /// </summary>
        public string ClipContent => Definition.ElementValueRawSafe($"{DefinitionNamespace}ClipContent");

        /// <summary>
        /// Specifies the radial scales for this gauge.
        /// </summary>
        public IEnumerable<RadialScaleType> GaugeScales => m_gaugeScales.Value;

        /// <summary>
        /// Specifies the height of the radial gauge
        /// </summary>
        public string Height => Definition.ElementValueRawSafe($"{DefinitionNamespace}Height");

        /// <summary>
        /// Specifies whether this radial gauge is initially displayed.
        /// </summary>
        public string Hidden => Definition.ElementValueRawSafe($"{DefinitionNamespace}Hidden");

        /// <summary>
        /// Specifies the horizontal position of the radial gauge.
        /// </summary>
        public string Left => Definition.ElementValueRawSafe($"{DefinitionNamespace}Left");

        /// <summary>
        /// Specifies the name of the radial gauge.
        /// </summary>
        public string Name => Definition.Attribute("Name").Value;

        /// <summary>
        /// Specifies the parent item of the radial gauge.
        /// </summary>
        public string ParentItem => Definition.ElementValueRawSafe($"{DefinitionNamespace}ParentItem");

        /// <summary>
        /// Specifies the horizontal pivot location of the radial gauge.
        /// </summary>
        public string PivotX => Definition.ElementValueRawSafe($"{DefinitionNamespace}PivotX");

        /// <summary>
        /// Specifies the vertical pivot location of the radial gauge.
        /// </summary>
        public string PivotY => Definition.ElementValueRawSafe($"{DefinitionNamespace}PivotY");

        /// <summary>
        /// Specifies the tool tip for this radial gauge.
        /// </summary>
        public string ToolTip => Definition.ElementValueRawSafe($"{DefinitionNamespace}ToolTip");

        /// <summary>
        /// Specifies the vertical position of the radial gauge.
        /// </summary>
        public string Top => Definition.ElementValueRawSafe($"{DefinitionNamespace}Top");

        /// <summary>
        /// Specifies the image that is in front of the radial gauge.
        /// </summary>
        public TopImageType TopImage => m_topImage.Value;

        /// <summary>
        /// Specifies the width of the radial gauge.
        /// </summary>
        public string Width => Definition.ElementValueRawSafe($"{DefinitionNamespace}Width");

        /// <summary>
        /// Specifies the z-ordering of radial gauges.
        /// </summary>
        public string ZIndex => Definition.ElementValueRawSafe($"{DefinitionNamespace}ZIndex");

        #endregion

        #region Methods

        /// <summary>
        /// A missing ActionInfo element still yields an ActionInfoType wrapper, so callers get an
        /// object rather than null from ActionInfo.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}ActionInfo");

            return new ActionInfoType(Context, Host, element);
        }

        /// <summary>
        /// BackFrame follows the same rule: the element lookup does not throw when absent, and the
        /// wrapper is built around its result.
        /// </summary>
        private BackFrameType GetBackFrame()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}BackFrame");

            return new BackFrameType(Context, Host, element);
        }

        /// <summary>
        /// TopImage is resolved only on first read and then reused for the life of this gauge.
        /// </summary>
        private TopImageType GetTopImage()
        {
            var element = Definition.ElementSafe($"{DefinitionNamespace}TopImage");

            return new TopImageType(Context, Host, element);
        }

        private IEnumerable<RadialScaleType> GetGaugeScales()
        {
            // Reads RadialScale children inside the GaugeScales container; each child becomes one
            // RadialScaleType sharing this gauge's Context and Host.
            return Definition.ElementModelsSafe($"{DefinitionNamespace}GaugeScales", $"{DefinitionNamespace}RadialScale", x => new RadialScaleType(Context, Host, x));
        }

        #endregion
    }
}
