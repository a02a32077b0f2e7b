/*
 * Wraps a 2008 variables container and exposes a single VariableType, not a collection of every
 * variable. It is built once, on first access, from the Variable child element found through
 * ElementSafe.
 */
#region Using Directives

using System;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

#endregion

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class VariablesType : XmlDefinitionBase
    {

        #region Read-Only Fields

        private readonly Lazy<VariableType> m_variable;

        #endregion



        #region Public Properties

        public VariableType Variable
        {
            get { return m_variable.Value; }
        }

        #endregion



        #region Construction

        public VariablesType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_variable = new Lazy<VariableType>(GetVariable);
        }

        #endregion



        #region Private Methods

        /// <summary>
        /// Looks up the element by the singular name Variable; the wrapper shares this container's
        /// Context and Host.
        /// </summary>
        private VariableType GetVariable()
        {
            var element = Definition.ElementSafe(DefinitionNamespace + "Variable");
            return new VariableType(Context, Host, element);
        }

        #endregion

    }
}
