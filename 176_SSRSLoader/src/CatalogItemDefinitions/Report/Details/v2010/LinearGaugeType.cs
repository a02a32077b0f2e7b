/*
 * Wraps a linear gauge element. Layout and display settings such as Top, Left, Height, Width and
 * ZIndex come back as raw strings read fresh from the XML, so callers parse sizes and flags
 * themselves. The action info, back frame and top image become single child wrappers. The gauge
 * scales become LinearScaleType objects, and each of those builds its own pointers, so reading
 * GaugeScales opens the next level of the gauge tree. All four composite parts are created on
 * first read and cached.
 */
using Interfaces = SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.Extensions;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class LinearGaugeType : CatalogItemDefinitions.Base.XmlDefinitionBase
    {
        /// <summary>
        /// Once read, a cached wrapper stays in place even if the XML child is later replaced,
        /// whereas the string properties always reflect the current XML.
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;
        private readonly Lazy<BackFrameType> m_backFrame;
        private readonly Lazy<IEnumerable<LinearScaleType>> m_gaugeScales;
        private readonly Lazy<TopImageType> m_topImage;

        public LinearGaugeType(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_backFrame = new Lazy<BackFrameType>(GetBackFrame);
            m_topImage = new Lazy<TopImageType>(GetTopImage);
            m_gaugeScales = new Lazy<IEnumerable<LinearScaleType>>(GetGaugeScales);
        }

        public ActionInfoType ActionInfo => m_actionInfo.Value;

        public String AspectRatio => Definition.ElementValueRawSafe(DefinitionNamespace + "AspectRatio");

        public BackFrameType BackFrame => m_backFrame.Value;

        public String ClipContent => Definition.ElementValueRawSafe(DefinitionNamespace + "ClipContent");

        public IEnumerable<LinearScaleType> GaugeScales => m_gaugeScales.Value;

        public String Height => Definition.ElementValueRawSafe(DefinitionNamespace + "Height");

        public String Hidden => Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");

        public String Left => Definition.ElementValueRawSafe(DefinitionNamespace + "Left");

        /// <summary>
        /// Name is read from an attribute without a namespace, not from a child element. It must be
        /// present, because Attribute returns null when it is absent.
        /// </summary>
        public String Name => Definition.Attribute(nameof(Name)).Value;

        public String Orientation => Definition.ElementValueRawSafe(DefinitionNamespace + "Orientation");

        public String ParentItem => Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem");

        public String ToolTip => Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");

        public String Top => Definition.ElementValueRawSafe(DefinitionNamespace + "Top");

        public TopImageType TopImage => m_topImage.Value;

        public String Width => Definition.ElementValueRawSafe(DefinitionNamespace + "Width");

        public String ZIndex => Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");

        private ActionInfoType GetActionInfo()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, el);
        }

        private BackFrameType GetBackFrame()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "BackFrame");
            return new BackFrameType(Context, Host, el);
        }

        private IEnumerable<LinearScaleType> GetGaugeScales()
        {
            // The container name comes first and the item name second. The lambda wraps each item
            // element in a LinearScaleType with this gauge's Context and Host.
            return Definition.ElementModelsSafe(DefinitionNamespace + "GaugeScales", DefinitionNamespace + "LinearScale", x => new LinearScaleType(Context, Host, x));
        }

        private TopImageType GetTopImage()
        {
            var el = Definition.ElementSafe(DefinitionNamespace + "TopImage");
            return new TopImageType(Context, Host, el);
        }
    }
}
