/*
 * Models a drillthrough element: the target report name as raw text, and its Parameter children as
 * ParameterType models. The parameter list is built once, on the first read of Parameters, and
 * reused afterwards. ReportName is read from the XML again on every access.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2010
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
            get
            {
                return Definition.ElementValueRawSafe(
                    DefinitionNamespace + "ReportName");
            }
        }

        private IEnumerable<ParameterType> GetParameters()
        {
            // Each Parameter element under the Parameters wrapper yields one ParameterType that
            // shares this instance's Context and Host.
            return Definition
                .ElementModelsSafe<ParameterType>(
                    DefinitionNamespace + "Parameters",
                    DefinitionNamespace + "Parameter",
                    x => new ParameterType(Context, Host, x));
        }
    }
}
