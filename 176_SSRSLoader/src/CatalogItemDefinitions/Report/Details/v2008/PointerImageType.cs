using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
     /// <summary>
     /// Wraps a pointer image element. It has no nested objects, so every property reads its child
     /// element text directly from the XML on each access, with nothing cached.
     /// </summary>
     public class PointerImageType : XmlDefinitionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PointerImageType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public PointerImageType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// Gets the hue color.
        /// </summary>
        /// <returns>
        /// The hue color.
        /// </returns>
        public string HueColor
        {
            get
            {
                // Colour values are returned as written. Named colours and hex strings are both
                // passed through unchanged.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "HueColor");
            }
        }

        /// <summary>
        /// Gets the MIME type.
        /// </summary>
        /// <returns>
        /// The MIME type.
        /// </returns>
        public string MIMEType
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "MIMEType");
            }
        }

        /// <summary>
        /// Gets the offset x.
        /// </summary>
        /// <returns>
        /// The offset x.
        /// </returns>
        public string OffsetX
        {
            get
            {
                // OffsetX and OffsetY are separate elements and each is read independently; one
                // can be present while the other is absent.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetX");
            }
        }

        /// <summary>
        /// Gets the offset y.
        /// </summary>
        /// <returns>
        /// The offset y.
        /// </returns>
        public string OffsetY
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "OffsetY");
            }
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <returns>
        /// The source.
        /// </returns>
        public string Source
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Source");
            }
        }

        /// <summary>
        /// Gets the transparency.
        /// </summary>
        /// <returns>
        /// The transparency.
        /// </returns>
        public string Transparency
        {
            get
            {
                // Transparency is kept as text. Any numeric range check belongs to the code that
                // interprets it.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Transparency");
            }
        }

        /// <summary>
        /// Gets the transparent color.
        /// </summary>
        /// <returns>
        /// The transparent color.
        /// </returns>
        public string TransparentColor
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "TransparentColor");
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>
        /// The value.
        /// </returns>
        public string Value
        {
            get
            {
                // Value is the image value element of this pointer image. It is not related to the
                // pointer's GaugeInputValue.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
            }
        }
    }
}
