/*
 * Reads one named chart formula parameter, taking Name from an attribute and Source and Value as
 * raw strings from namespaced child elements, each looked up again on every read.
 */
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class ChartFormulaParameterType : XmlDefinitionBase
    {
        #region Constructors

        public ChartFormulaParameterType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        { }

        #endregion

        #region Properties

        public string Name
        {
            get
            {
                // The attribute is looked up without DefinitionNamespace, because unprefixed XML
                // attributes are in no namespace; if it is absent, Attribute returns null and
                // reading Value throws NullReferenceException.
                return Definition.Attribute("Name").Value;
            }
        }

        public string Source
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Source");
            }
        }

        public string Value
        {
            get
            {
                return Definition.ElementValueRawSafe(DefinitionNamespace + "Value");
            }
        }

        #endregion
    }
}
