using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps the ScaleLabels element of a radial scale. Only Style is a nested cached object; every
    /// other setting is raw text read on each access.
    /// </summary>
    public class ScaleLabelsType : XmlDefinitionBase
    {
        /// <summary>
        /// The style
        /// </summary>
        private readonly Lazy<StyleType> m_style;

        /// <summary>
        /// Initializes a new instance of the <see cref="ScaleLabelsType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public ScaleLabelsType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            // The style is created on first access and reused afterwards. A factory exception is
            // cached and rethrown on every later read.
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
                // AllowUpsideDown, RotateLabels and ShowEndLabels are independent raw strings, so
                // any combination the XML holds is passed through as-is.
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
        /// Gets the hidden setting if set.
        /// </summary>
        /// <returns>
        /// The hidden setting.
        /// </returns>
        public string Hidden
        {
            get
            {
                // Hidden is kept as text and may be a literal or an expression. Resolving it to a
                // bool is the caller's job.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Hidden");
            }
        }

        /// <summary>
        /// Gets the interval.
        /// </summary>
        /// <returns>
        /// The interval.
        /// </returns>
        public string Interval
        {
            get
            {
                // The label Interval and IntervalOffset are read from this element, not from the
                // owning scale, so the two may differ.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Interval");
            }
        }

        /// <summary>
        /// Gets the interval offset.
        /// </summary>
        /// <returns>
        /// The interval offset.
        /// </returns>
        public string IntervalOffset
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "IntervalOffset");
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
        /// Gets the rotate labels.
        /// </summary>
        /// <returns>
        /// The rotate labels.
        /// </returns>
        public string RotateLabels
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "RotateLabels");
            }
        }

        /// <summary>
        /// Gets the show end labels.
        /// </summary>
        /// <returns>
        /// The show end labels.
        /// </returns>
        public string ShowEndLabels
        {
            get
            {
                // ShowEndLabels is returned unparsed. An absent element yields whatever
                // ElementValueRawSafe returns for a missing element, not a default value.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "ShowEndLabels");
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
            // The Style lookup is limited to direct children of the ScaleLabels element, so the
            // scale's own Style is never used here.
            var style = Definition.ElementSafe(DefinitionNamespace + "Style");
            return new StyleType(Context, Host, style);
        }
    }
}
