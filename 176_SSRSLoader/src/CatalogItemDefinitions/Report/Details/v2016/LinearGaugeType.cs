using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    /// <summary>
    /// The model for element representing a linear gauge.
    /// </summary>
    public class LinearGaugeType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        private readonly System.Lazy<ActionInfoType> m_actionInfo;

        private readonly System.Lazy<BackFrameType> m_backFrame;

        private readonly System.Lazy<IEnumerable<LinearScaleType>> m_gaugeScales;

        private readonly System.Lazy<TopImageType> m_topImage;

        /// <summary>
        /// Creates a new instance of the <see cref="LinearGaugeType"/> class.
        /// </summary>
        public LinearGaugeType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host,
            XElement definition) : base(context, host, definition)
        {
            // Each child model waits until its property is first read. Constructing a gauge never
            // touches the XML.
            this.m_actionInfo = new System.Lazy<ActionInfoType>(this.GetActionInfo);
            this.m_backFrame = new System.Lazy<BackFrameType>(this.GetBackFrame);
            this.m_topImage = new System.Lazy<TopImageType>(this.GetTopImage);
            // Scales are read from the GaugeScales wrapper. Only LinearScale children are picked
            // up, so other child element names are skipped.
            this.m_gaugeScales = new System.Lazy<IEnumerable<LinearScaleType>>(this.GetGaugeScales);
        }

        /// <summary>
        /// The informations about actions.
        /// </summary>
        public ActionInfoType ActionInfo
        {
            get => this.m_actionInfo.Value;
        }

        /// <summary>
        /// the aspect ratio of the gauge.
        /// </summary>
        /// <value>A decimal value that represents the aspect ratio.</value>
        public string AspectRatio
        {
            // AspectRatio and the position and size properties come back as unparsed text. Unit
            // suffixes, when present, stay in the string.
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "AspectRatio");
        }

        /// <summary>
        /// The back frame of the gauge.
        /// </summary>
        public BackFrameType BackFrame
        {
            get => this.m_backFrame.Value;
        }

        /// <summary>
        /// Whether the extending parts of the gauge will be clipped off.
        /// </summary>
        /// <value>whether the extending parts of the gauge can be clipped off or not.</value>
        public string ClipContent
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "ClipContent");
        }

        /// <summary>
        /// The gauge's scales object definition.
        /// </summary>
        public IEnumerable<LinearScaleType> GaugeScales
        {
            // The first access runs GetGaugeScales, and later reads return the cached sequence
            // object.
            get => this.m_gaugeScales.Value;
        }

        /// <summary>
        /// The height value of the gauge.
        /// </summary>
        /// <value>A numeric value with a different unit of measurement .</value>
        public string Height
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Height");
        }

        /// <summary>
        /// The hidden option of the gauge.
        /// </summary>
        /// <value>Whether the gauge will be hidden.</value>
        public string Hidden
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Hidden");
        }

        /// <summary>
        /// The left position of the gauge.
        /// </summary>
        /// <value>A numeric value with a different unit of measurement .</value>
        public string Left
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Left");
        }

        /// <summary>
        /// The name of the gauge element.
        /// </summary>
        public string Name
        {
            // Name is read from an attribute outside DefinitionNamespace. A gauge element without
            // a Name attribute makes this getter throw NullReferenceException.
            get => Definition.Attribute(XName.Get("Name")).Value;
        }

        /// <summary>
        /// The orientation of the linear gauge
        /// </summary>
        /// <value>A string that represents the orientation.</value>
        public string Orientation
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Orientation");
        }

        /// <summary>
        /// The parent item of the gauge
        /// </summary>
        /// <value>A string that represents the parent item.</value>
        public string ParentItem
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "ParentItem");
        }

        /// <summary>
        /// The tool tip option.
        /// </summary>
        /// <value>The tool tip of the gauge.</value>
        public string ToolTip
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "ToolTip");
        }

        /// <summary>
        /// The top position of the gauge.
        /// </summary>
        /// <value>A numeric value with a different unit of measurement .</value>
        public string Top
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Top");
        }

        /// <summary>
        /// The gauge's top image.
        /// </summary>
        public TopImageType TopImage
        {
            get => this.m_topImage.Value;
        }

        /// <summary>
        /// The width value of the gauge.
        /// </summary>
        /// <value>A numeric value with a different unit of measurement .</value>
        public string Width
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "Width");
        }

        /// <summary>
        /// The zindex position of this gauge object.
        /// </summary>
        /// <value>A numeric value as a string that represents the zindex position.</value>
        public string ZIndex
        {
            get => Definition.ElementValueRawSafe(this.DefinitionNamespace + "ZIndex");
        }

        /// <summary>
        /// ActionInfo is built over whatever Definition.Element returns, which can be null when the
        /// gauge has no actions.
        /// </summary>
        private ActionInfoType GetActionInfo()
        {
            var actionInfoElement = Definition.Element(this.DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, this.Host, actionInfoElement);
        }

        /// <summary>
        /// The element lookup uses the exact name BackFrame in DefinitionNamespace. A name in a
        /// different namespace is not found.
        /// </summary>
        private BackFrameType GetBackFrame()
        {
            var backframeElement = Definition.Element(this.DefinitionNamespace + "BackFrame");
            return new BackFrameType(Context, this.Host, backframeElement);
        }

        /// <summary>
        /// Only LinearScale children of GaugeScales become models, each built with this gauge's
        /// Context and Host.
        /// </summary>
        private IEnumerable<LinearScaleType> GetGaugeScales()
        {
            return Definition.ElementModelsSafe(this.DefinitionNamespace + "GaugeScales",
                this.DefinitionNamespace + "LinearScale",
                x => new LinearScaleType(Context, this.Host, x));
        }

        /// <summary>
        /// This uses the same TopImage element name as the tick mark image in GaugeTickMarksType.
        /// </summary>
        private TopImageType GetTopImage()
        {
            var topImageElement = Definition.Element(this.DefinitionNamespace + "TopImage");
            return new TopImageType(Context, this.Host, topImageElement);
        }
    }
}
