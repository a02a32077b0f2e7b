/*
 * Wraps a drillthrough definition. The target ReportName is read as raw text each time it is
 * requested, while the Parameter elements under Parameters become ParameterType wrappers that are
 * built once on first access and then cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2016
{
    public class DrillthroughType : XmlDefinitionBase
    {
        private readonly Lazy<IEnumerable<ParameterType>> m_parameters;

        public DrillthroughType(Context context, ICatalogItem host, XElement definition)
            : base(context, host, definition)
        {
            m_parameters = new Lazy<IEnumerable<ParameterType>>(GetParameters);
        }

        public IEnumerable<ParameterType> Parameters
        {
            get { return m_parameters.Value; }
        }

        public string ReportName
        {
            get { return Definition.ElementValueRawSafe(DefinitionNamespace + nameof(ReportName)); }
        }

        private IEnumerable<ParameterType> GetParameters()
        {
            // Each ParameterType gets this instance's Context and Host, so all wrappers in the
            // tree share them.
            return Definition.ElementModelsSafe(DefinitionNamespace + "Parameters",
                DefinitionNamespace + "Parameter",
                x => new ParameterType(Context, Host, x));
        }
    }
}
