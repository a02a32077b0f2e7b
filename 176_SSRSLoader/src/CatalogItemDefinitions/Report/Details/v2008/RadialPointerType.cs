using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps one radial pointer inside a scale. Five nested objects are cached lazily; all other
    /// settings are raw strings read on each access.
    /// </summary>
    public class RadialPointerType : XmlDefinitionBase
    {
        /// <summary>
        /// The action info
        /// </summary>
        private readonly Lazy<ActionInfoType> m_actionInfo;

        /// <summary>
        /// The gauge input value
        /// </summary>
        private readonly Lazy<GaugeInputValueType> m_gaugeInputValue;

        /// <summary>
        /// The pointer cap
        /// </summary>
        private readonly Lazy<PointerCapType> m_pointerCap;

        /// <summary>
        /// The pointer image
        /// </summary>
        private readonly Lazy<PointerImageType> m_pointerImage;

        /// <summary>
        /// The style
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadialPointerType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public RadialPointerType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // Only the Lazy holders are created here, so the order of these lines has no effect.
            // Each factory runs once, on first use of its property, and a factory exception is
            // cached and rethrown on later reads.
            m_style = new Lazy<StyleType>(GetStyle);
            m_actionInfo = new Lazy<ActionInfoType>(GetActionInfo);
            m_gaugeInputValue = new Lazy<GaugeInputValueType>(GetGaugeInputValue);
            m_pointerImage = new Lazy<PointerImageType>(GetPointerImage);
            m_pointerCap = new Lazy<PointerCapType>(GetPointerCap);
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
                // Returns the same ActionInfoType instance on every call for the lifetime of this
                // pointer.
                return m_actionInfo.Value;
            }
        }

        /// <summary>
        /// Gets the bar start.
        /// </summary>
        /// <returns>
        /// The bar start.
        /// </returns>
        public string BarStart
        {
            get
            {
                // BarStart is meaningful for bar-type pointers, but it is read whatever Type
                // holds; nothing here checks the two against each other.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "BarStart");
            }
        }

        /// <summary>
        /// Gets the distance from the scale.
        /// </summary>
        /// <returns>
        /// The distance from the scale.
        /// </returns>
        public string DistanceFromScale
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");
            }
        }

        /// <summary>
        /// Gets the <see cref="GaugeInputValueType"/> gauge input value.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeInputValueType"/> gauge input value.
        /// </returns>
        public GaugeInputValueType GaugeInputValue
        {
            get
            {
                // GaugeInputValue is the pointer's own value element. The scale's MinimumValue and
                // MaximumValue are separate GaugeInputValueType objects that belong to
                // RadialScaleType.
                return m_gaugeInputValue.Value;
            }
        }

        /// <summary>
        /// Gets the hidden setting if set.
        /// </summary>
        /// <returns>
        /// The hidden setting.
        /// </returns>
        public string Hidden
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        /// <summary>
        /// Gets the length of the marker.
        /// </summary>
        /// <returns>
        /// The length of the marker.
        /// </returns>
        public string MarkerLength
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerLength");
            }
        }

        /// <summary>
        /// Gets the marker style.
        /// </summary>
        /// <returns>
        /// The marker style.
        /// </returns>
        public string MarkerStyle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MarkerStyle");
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
                // Throws NullReferenceException when the RadialPointer element has no Name
                // attribute.
                var attribute = Definition.Attribute("Name");
                return attribute.Value;
            }
        }

        /// <summary>
        /// Gets the needle style.
        /// </summary>
        /// <returns>
        /// The needle style.
        /// </returns>
        public string NeedleStyle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "NeedleStyle");
            }
        }

        /// <summary>
        /// Gets the placement.
        /// </summary>
        /// <returns>
        /// The placement.
        /// </returns>
        public string Placement
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Placement");
            }
        }

        /// <summary>
        /// Gets the <see cref="PointerCapType"/> pointer cap.
        /// </summary>
        /// <returns>
        /// The <see cref="PointerCapType"/> pointer cap.
        /// </returns>
        public PointerCapType PointerCap
        {
            get
            {
                return m_pointerCap.Value;
            }
        }

        /// <summary>
        /// Gets the <see cref="PointerImageType"/> pointer image.
        /// </summary>
        /// <returns>
        /// The <see cref="PointerImageType"/> pointer image.
        /// </returns>
        public PointerImageType PointerImage
        {
            get
            {
                return m_pointerImage.Value;
            }
        }

        /// <summary>
        /// Gets the snapping enabled.
        /// </summary>
        /// <returns>
        /// The snapping enabled.
        /// </returns>
        public string SnappingEnabled
        {
            get
            {
                // SnappingEnabled and SnappingInterval are independent raw strings; an interval
                // may be present while snapping is off, or the reverse.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingEnabled");
            }
        }

        /// <summary>
        /// Gets the snapping interval.
        /// </summary>
        /// <returns>
        /// The snapping interval.
        /// </returns>
        public string SnappingInterval
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "SnappingInterval");
            }
        }

        /// <summary>
        /// Gets the <see cref="StyleType"/> style.
        /// </summary>
        /// <returns>
        /// The <see cref="StyleType"/> style.
        /// </returns>
        public StyleType Style
        {
            get
            {
                return m_style.Value;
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
        /// Gets the element pointer type.
        /// </summary>
        /// <returns>
        /// The element pointer type.
        /// </returns>
        public string Type
        {
            get
            {
                // Type is returned as text, and it does not change which properties are available.
                // Every property can be read on any pointer.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Type");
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
        /// Gets the <see cref="ActionInfoType"/> action info.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionInfoType"/> action info.
        /// </returns>
        private ActionInfoType GetActionInfo()
        {
            var actionInfo = Definition.ElementSafe(DefinitionNamespace + "ActionInfo");
            return new ActionInfoType(Context, Host, actionInfo);
        }

        /// <summary>
        /// Gets the gauge input value.
        /// </summary>
        /// <returns>
        /// The <see cref="GaugeInputValueType"/> gauge input value.
        /// </returns>
        private GaugeInputValueType GetGaugeInputValue()
        {
            var inputValue = Definition.ElementSafe(DefinitionNamespace + "GaugeInputValue");
            // Only the direct GaugeInputValue child of this pointer is used, never one from an
            // enclosing scale.
            return new GaugeInputValueType(Context, Host, inputValue);
        }

        /// <summary>
        /// Gets the <see cref="PointerCapType"/> pointer cap.
        /// </summary>
        /// <returns>
        /// The <see cref="PointerCapType"/> pointer cap.
        /// </returns>
        private PointerCapType GetPointerCap()
        {
            var pointerCap = Definition.ElementSafe(DefinitionNamespace + "PointerCap");
            // The cap wrapper gets this pointer's Context and Host, so its own nested CapImage and
            // Style resolve against the same catalog item.
            return new PointerCapType(Context, Host, pointerCap);
        }

        /// <summary>
        /// Gets the pointer image.
        /// </summary>
        /// <returns>
        /// The <see cref="PointerImageType"/> pointer image.
        /// </returns>
        private PointerImageType GetPointerImage()
        {
            var pointerImage = Definition.ElementSafe(DefinitionNamespace + "PointerImage");
            // A PointerImageType is constructed even when the pointer has no image child. Its
            // string properties then reflect whatever ElementValueRawSafe reports for missing
            // elements.
            return new PointerImageType(Context, Host, pointerImage);
        }

        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <returns>
        /// The style.
        /// </returns>
        private StyleType GetStyle()
        {
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
