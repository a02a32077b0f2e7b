using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    /// <summary>
    /// Wraps one parameter element of a report definition. Name comes from an XML attribute; Omit
    /// and Value are read as child elements in the definition namespace and returned as raw
    /// strings, not parsed.
    /// </summary>
    public class ParameterType : XmlDefinitionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterType"/> class.
        /// </summary>
        /// <param name="context">The <see cref="SSRSLoader.Context"/> object.</param>
        /// <param name="host">The host.</param>
        /// <param name="definition">Definition content.</param>
        [SuppressMessage("ReSharper", "PossibleUnintendedReferenceComparison")]
        public ParameterType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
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
                // Attribute returns null when the element has no Name attribute, so reading Value
                // on the next line then throws NullReferenceException. Callers must only build
                // this type over elements that carry Name.
                var attribute = Definition.Attribute("Name");
                return attribute.Value;
            }
        }

        /// <summary>
        /// Gets the omit.
        /// </summary>
        /// <returns>
        /// Omit.
        /// </returns>
        public string Omit
        {
            get
            {
                // Child element names are qualified with DefinitionNamespace because the report
                // XML declares a default namespace; a bare "Omit" would not match the element.
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Omit");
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
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
            }
        }
    }
}
