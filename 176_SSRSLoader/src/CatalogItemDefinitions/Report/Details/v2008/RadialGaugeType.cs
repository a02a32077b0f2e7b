using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps a radial gauge element and is the root of the gauge object tree: gauge, then scales,
    /// then pointers, then caps and images. Nested objects and the scale list are created on first
    /// access and then cached; scalar settings are raw strings read on each access.
    /// </summary>
    public class RadialGaugeType : XmlDefinitionBase
    {
        /// <summary>
        /// The ActionInfo
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;

        /// <summary>
        /// The back frame
        /// </summary>
        private readonly Lazy<BackFrameType> m_backFrame;

        /// <summary>
        /// The GaugeScales
        /// </summary>
        private readonly Lazy<IEnumerable<RadialScaleType>> m_gaugeScales;

        /// <summary>
        /// The top Image
        /// </summary>
        private readonly Lazy<TopImageType> m_topImage;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadialGaugeType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public RadialGaugeType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // These four assignments only create the Lazy holders, so nothing in the XML is read
            // while the gauge is being constructed. This keeps loading a report cheap when gauges
            // are never examined.
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_backFrame = new Lazy<BackFrameType>(GetBackFrame);
            m_topImage = new Lazy<TopImageType>(GetTopImage);
            // The scale list is cached as a whole, so GaugeScales returns the same sequence object
            // on every call.
            m_gaugeScales = new Lazy<IEnumerable<RadialScaleType>>(GetGaugeScales);
        }

        /// <summary>
        /// Gets the <see cref="ActionInfoType"/> action info.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionInfoType"/> action info.
        /// </returns>
        public ActionInfoType ActionInfo
        {
            get
            {
                return m_actionInfo.Value;
            }
        }

        /// <summary>
        /// Gets the aspect ratio.
        /// </summary>
        /// <returns>
        /// The aspect ratio.
        /// </returns>
        public string AspectRatio
        {
            get
            {
                // Layout values such as AspectRatio, Height, Left, Top and Width are raw strings.
                // Any units suffix in the XML is kept.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "AspectRatio");
            }
        }

        /// <summary>
        /// Gets the <see cref="BackFrameType"/> back frame.
        /// </summary>
        /// <returns>
        /// The <see cref="BackFrameType"/> back frame.
        /// </returns>
        public BackFrameType BackFrame
        {
            get
            {
                return m_backFrame.Value;
            }
        }

        /// <summary>
        /// Gets the clip content.
        /// </summary>
        /// <returns>
        /// The clip content.
        /// </returns>
        public string ClipContent
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ClipContent");
            }
        }

        /// <summary>
        /// Gets the <see cref="RadialScaleType"/> named <see cref="T:IEnumerable"/> scales.
        /// </summary>
        /// <returns>
        /// The <see cref="RadialScaleType"/> scales.
        /// </returns>
        public IEnumerable<RadialScaleType> GaugeScales
        {
            get
            {
                // Each call returns the one cached enumerable. Whether enumerating it again
                // rebuilds the RadialScaleType objects depends on what ElementModelsSafe returns.
                return m_gaugeScales.Value;
            }
        }

        /// <summary>
        /// Gets the height.
        /// </summary>
        /// <returns>
        /// The height.
        /// </returns>
        public string Height
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Height");
            }
        }

        /// <summary>
        /// Gets the hidden.
        /// </summary>
        /// <returns>
        /// The hidden.
        /// </returns>
        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        /// <summary>
        /// Gets the left.
        /// </summary>
        /// <returns>
        /// The left.
        /// </returns>
        public string Left
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Left");
            }
        }

        /// <summary>
        /// Gets the element name.
        /// </summary>
        /// <returns>
        /// Name of the element.
        /// </returns>
        public string Name
        {
            get
            {
                // Throws NullReferenceException when the gauge element has no Name attribute,
                // because Attribute returns null for a missing attribute.
                var attribute = Definition.Attribute("Name");
                return attribute.Value;
            }
        }

        /// <summary>
        /// Gets the parent item.
        /// </summary>
        /// <returns>
        /// The parent item.
        /// </returns>
        public string ParentItem
        {
            get
            {
                // ParentItem is returned as the raw name string. It is not resolved to another
                // definition object.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ParentItem");
            }
        }

        /// <summary>
        /// Gets the pivot x.
        /// </summary>
        /// <returns>
        /// The pivot x.
        /// </returns>
        public string PivotX
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "PivotX");
            }
        }

        /// <summary>
        /// Gets the pivot y.
        /// </summary>
        /// <returns>
        /// The pivot y.
        /// </returns>
        public string PivotY
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "PivotY");
            }
        }

        /// <summary>
        /// Gets the tool tip.
        /// </summary>
        /// <returns>
        /// The tool tip.
        /// </returns>
        public string ToolTip
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ToolTip");
            }
        }

        /// <summary>
        /// Gets the top.
        /// </summary>
        /// <returns>
        /// The top.
        /// </returns>
        public string Top
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Top");
            }
        }

        /// <summary>
        /// Gets the <see cref="TopImageType"/> top image.
        /// </summary>
        /// <returns>
        /// The <see cref="TopImageType"/> top image.
        /// </returns>
        public TopImageType TopImage
        {
            get
            {
                return m_topImage.Value;
            }
        }

        /// <summary>
        /// Gets the width.
        /// </summary>
        /// <returns>
        /// The width.
        /// </returns>
        public string Width
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Width");
            }
        }

        /// <summary>
        /// Gets the z-index.
        /// </summary>
        /// <returns>
        /// The z-index.
        /// </returns>
        public string ZIndex
        {
            get
            {
                // ZIndex is kept as text, so ordering gauges by it needs a numeric parse by the
                // caller.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ZIndex");
            }
        }

        /// <summary>
        /// Gets the <see cref="ActionInfoType"/> action info.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionInfoType"/> action info.
        /// </returns>
        private ActionInfoType GetActionInfo()
        {
            // The local is named gaugeStyle, but it holds the ActionInfo child element, which is
            // what is passed to ActionInfoType.
            var gaugeStyle = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, gaugeStyle);
        }

        /// <summary>
        /// Gets the back frame.
        /// </summary>
        /// <returns>
        /// The back frame.
        /// </returns>
        private BackFrameType GetBackFrame()
        {
            var backFrame = Definition.ElementSafe(DefinitionNamespace + "BackFrame");
            return new BackFrameType(Context, Host, backFrame);
        }

        /// <summary>
        /// Gets the gauge scales.
        /// </summary>
        /// <returns>
        /// The <see cref="RadialScaleType"/> <see cref="T:IEnumerable"/> gauge scales.
        /// </returns>
        private IEnumerable<RadialScaleType> GetGaugeScales()
        {
            // The scales are taken from RadialScale elements inside the GaugeScales container,
            // both qualified with the definition namespace. RadialScale elements placed directly
            // under the gauge, outside GaugeScales, are not included.
            var gaugeScales = Definition.ElementModelsSafe(DefinitionNamespace + "GaugeScales", DefinitionNamespace + "RadialScale",
                    x => new RadialScaleType(Context, Host, x));
            return gaugeScales;
        }

        /// <summary>
        /// Gets the top image.
        /// </summary>
        /// <returns>
        /// The top image.
        /// </returns>
        private TopImageType GetTopImage()
        {
            // A TopImageType is built even when no TopImage child is found. Callers should check
            // its settings rather than test the object for null.
            var topImage = Definition.ElementSafe(DefinitionNamespace + "TopImage");
            return new TopImageType(Context, Host, topImage);
        }
    }
}
