/*
 * Wraps a gauge input value element and exposes its eight settings, including the value, formula,
 * minimum and maximum percent, multiplier and added constant, as the raw text of same-named child
 * elements. No value is parsed or cached, so each read performs a fresh lookup that returns string
 * text, and callers do any conversion.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class GaugeInputValueType : XmlDefinitionBase
    {
        public GaugeInputValueType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
        }

        /// <summary>
        /// Each getter derives its element name with nameof, so renaming a property silently
        /// changes which XML element is looked up.
        /// </summary>
        public string AddConstant
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(AddConstant)); }
        }

        public string DataElementName
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DataElementName)); }
        }

        public string DataElementOutput
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(DataElementOutput)); }
        }

        public string Formula
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Formula)); }
        }

        /// <summary>
        /// MaxPercent and MinPercent are independent lookups; nothing here checks their order or
        /// range.
        /// </summary>
        public string MaxPercent
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(MaxPercent)); }
        }

        public string MinPercent
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(MinPercent)); }
        }

        public string Multiplier
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Multiplier)); }
        }

        public string Value
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(Value)); }
        }
    }
}
