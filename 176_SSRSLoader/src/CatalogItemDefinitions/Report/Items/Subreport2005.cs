/*
 * Reads a subreport item from its XML definition. The target ReportName, the NoRows text and
 * LinkToChild come back as raw strings, MergeTransactions goes through bool.Parse, and Parameters
 * is a lazily built list of v2005 ParameterType models.
 */
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    public class Subreport2005 : Base.Item2005Base, ISubreport
    {
        private readonly Lazy<IEnumerable<ParameterType>> m_parameters;

        public Subreport2005(
            Context context,
            ICatalogItem host,
            XElement definition,
            Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(context, host, definition, parent)
        {
            // GetParameters is deferred until Parameters is first read, and the Lazy field then
            // reuses its result.
            m_parameters = new Lazy<IEnumerable<ParameterType>>(GetParameters);
        }

        public string LinkToChild => Definition
            .ElementValueRawSafe(DefinitionNamespace + "LinkToChild");

        public bool MergeTransactions => Definition
            .ElementValueSafe(DefinitionNamespace + "MergeTransactions", bool.Parse);

        public string NoRows => Definition
            .ElementValueRawSafe(DefinitionNamespace + "NoRows");

        public IEnumerable<ParameterType> Parameters => m_parameters.Value;

        public string ReportName => Definition
            .ElementValueRawSafe(DefinitionNamespace + "ReportName");
    
        /// <summary>
        /// Every entry the helper yields for the Parameters container and its Parameter entries
        /// becomes a ParameterType sharing this item's Context and Host.
        /// </summary>
        private IEnumerable<ParameterType> GetParameters()
            => Definition
                .ElementModelsSafe(
                    DefinitionNamespace + "Parameters",
                    DefinitionNamespace + "Parameter",
                    x => new ParameterType(
                        Context,
                        Host,
                        x));
    }
}
