/*
 * Wraps a drillthrough definition. The target report name is read as raw text on each access. The
 * parameters, which are items inside a Parameters container, become ParameterType objects built
 * once when first read.
 */
using System.Collections.Generic;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2008
{
    public class DrillthroughType : XmlDefinitionBase
    {
        #region Constructors

        public DrillthroughType(Context context, ICatalogItem host, System.Xml.Linq.XElement definition) : base(context, host, definition)
        {
            m_parameters = new System.Lazy<IEnumerable<ParameterType>>(GetParameters);
        }

        #endregion

        #region Properties

        public IEnumerable<ParameterType> Parameters => m_parameters.Value;

        public string ReportName => Definition.ElementValueRawSafe(DefinitionNamespace + "ReportName");

        #endregion

        #region Instance Members

        private readonly System.Lazy<IEnumerable<ParameterType>> m_parameters;

        private IEnumerable<ParameterType> GetParameters()
        {
            // Every ParameterType receives this object's Context and Host, so the parameters share
            // the drillthrough's host catalog item.
            return Definition.ElementModelsSafe(DefinitionNamespace + "Parameters", DefinitionNamespace + "Parameter", x => new ParameterType(Context, Host, x));
        }

        #endregion
    }
}
