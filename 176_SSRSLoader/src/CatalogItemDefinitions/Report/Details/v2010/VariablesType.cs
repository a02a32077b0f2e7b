/*
 * Exposes the Variable child as one VariableType, built lazily on first access and cached. Because
 * a single XElement is passed, at most one Variable element is represented here.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
{
    public class VariablesType : XmlDefinitionBase
    {
        private readonly Lazy<VariableType> m_variable;

        public VariablesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_variable = new Lazy<VariableType>(GetVariable);
        }

        public VariableType Variable => m_variable.Value;

        private VariableType GetVariable()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Variable");

            return new VariableType(Context, Host, element);
        }
    }
}
