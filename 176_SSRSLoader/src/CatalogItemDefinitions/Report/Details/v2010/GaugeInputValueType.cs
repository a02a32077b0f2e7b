/*
 * Exposes the parts of a gauge input value element, namely the value, formula, multiplier, added
 * constant, minimum and maximum percent, and the data element name and output settings. All eight
 * properties are raw element texts that are read afresh on each access. Nothing is parsed,
 * validated or cached, so numeric-looking values reach the caller as strings.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class GaugeInputValueType : XmlDefinitionBase
    {

        public GaugeInputValueType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        public string AddConstant
        {
            get
            {
                // The constant is returned as written; for example, "-5" stays the string "-5",
                // and it is not added to Value here.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "AddConstant");
            }
        }

        public string DataElementName
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "DataElementName");
            }
        }

        public string DataElementOutput
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "DataElementOutput");
            }
        }

        public string Formula
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Formula");
            }
        }

        public string MaxPercent
        {
            get
            {
                // MaxPercent and MinPercent are neither parsed nor compared here, so no ordering
                // between them is enforced; "10" and "90" come back as those strings either way
                // round.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "MaxPercent");
            }
        }

        public string MinPercent
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "MinPercent");
            }
        }

        public string Multiplier
        {
            get
            {
                // The multiplier is returned unchanged as text, for example "0.5" stays "0.5", so
                // no culture-specific number parsing happens in this class.
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Multiplier");
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "Value");
            }
        }
    }
}
