/*
 * Reads a report variable's name, value text and writable flag from its XML definition, querying
 * the element again on every property access.
 */
using System.Xml.Linq;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SSRSLoader.CatalogItemDefinitions.Report
{
    public class Variable : CatalogItemDefinitions.Base.XmlDefinitionBase, IVariable
    {
        public Variable(Context context, Interfaces.CatalogItems.Base.ICatalogItem host, XElement definition)
            : base(context, host, definition)
        { }

        public string Name
        {
            get
            {
                // The Name attribute is required; its absence makes Attribute return null and
                // Value throw.
                return Definition.Attribute("Name").Value;
            }
        }

        public string Value
        {
            get
            {
                XElement valueNode = Definition.Element(DefinitionNamespace + "Value");

                if (valueNode == null)
                {
                    return null;
                }

                return valueNode.Value;
            }
        }

        public bool Writable
        {
            get
            {
                XElement writableNode = Definition.Element(DefinitionNamespace + "Writable");

                if (writableNode == null)
                {
                    return false;
                }

                // A missing element gives false; otherwise bool.Parse applies, so "true" in any
                // case is accepted and other text throws.
                return bool.Parse(writableNode.Value);
            }
        }
    }
}
