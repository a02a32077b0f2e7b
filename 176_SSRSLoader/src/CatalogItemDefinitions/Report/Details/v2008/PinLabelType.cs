using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
     /// <summary>
     /// Wraps a pin label element. Scalar settings are re-read from the XML on every property
     /// access, while the nested Style object is built once, on first use, and then reused.
     /// </summary>
     public class PinLabelType : XmlDefinitionBase
    {
        /// <summary>
        /// The style
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Initializes a new instance of the <see cref="PinLabelType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public PinLabelType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The style wrapper is deferred so that a caller reading only scalar settings never
            // walks into the Style subtree. The Lazy default mode is thread-safe, and a factory
            // exception is cached and rethrown on every later access.
            m_style = new Lazy<StyleType>(GetStyle);
        }

        /// <summary>
        /// Gets the allow upside down.
        /// </summary>
        /// <returns>
        /// Allow upside down.
        /// </returns>
        public string AllowUpsideDown
        {
            get
            {
                // Every scalar setting is returned as the raw element text. Booleans, angles and
                // percentages are left as strings, so parsing and any default for an absent
                // element belong to the caller.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "AllowUpsideDown");
            }
        }

        /// <summary>
        /// Gets the distance from scale.
        /// </summary>
        /// <returns>
        /// Distance from scale.
        /// </returns>
        public string DistanceFromScale
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "DistanceFromScale");
            }
        }

        /// <summary>
        /// Gets the font angle.
        /// </summary>
        /// <returns>
        /// Font angle.
        /// </returns>
        public string FontAngle
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "FontAngle");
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
        /// Gets the rotate label.
        /// </summary>
        /// <returns>
        /// The rotate label.
        /// </returns>
        public string RotateLabel
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "RotateLabel");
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
                // Returns the same StyleType instance on every call for the lifetime of this
                // object.
                return m_style.Value;
            }
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        /// <returns>
        /// The text.
        /// </returns>
        public string Text
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Text");
            }
        }

        /// <summary>
        /// Gets the use font percent.
        /// </summary>
        /// <returns>
        /// The use font percent.
        /// </returns>
        public string UseFontPercent
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "UseFontPercent");
            }
        }

        /// <summary>
        /// Gets the style.
        /// </summary>
        /// <returns>
        /// The style.
        /// </returns>
        private StyleType GetStyle()
        {
            // The Style element is looked up only among direct children of this definition; a
            // Style nested deeper is not found.
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            // The child wrapper is given the same Context and Host as this object, so the whole
            // tree reports against one catalog item.
            return new StyleType(Context, Host, style);
        }
    }
}
