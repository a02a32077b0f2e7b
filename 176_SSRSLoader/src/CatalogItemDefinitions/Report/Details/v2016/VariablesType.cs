/*
 * Holds a variables container and exposes one Variable child as a VariableType, built on first
 * read and reused after that.
 */
using System;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class VariablesType : XmlDefinitionBase
    {
        private readonly Lazy<VariableType> m_variable;

        public VariablesType(Context context, ICatalogItem host, XElement definition) : base(context, host, definition)
        {
            m_variable = new Lazy<VariableType>(GetVariable);
        }

        public VariableType Variable => m_variable.Value;

        #region Lazy Reference Retrieval Methods
        private VariableType GetVariable()
        {
            // Element returns only the first Variable child, or null if there is none; that null
            // is passed to VariableType unchanged.
            XElement def = Definition.Element(DefinitionNamespace + "Variable");
            return new VariableType(Context, Host, def);
        }
        #endregion Lazy Reference Retrieval Methods
    }
}
