/*
 * Creates the page body object that matches the report definition version. It does this by testing
 * the primary namespace of the supplied XML element against the 2005, 2008, 2010 and 2016 report
 * definition namespaces, in that order. Unlike the report definition factory, it works on an
 * element the caller passes in, not on the host's whole definition.
 */
using SelsaRen.Common.Logging;
using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItems;
using System.Xml.Linq;

namespace SSRSLoader.Factories
{
    internal static class ReportPageBodyDefinitionFactory
    {
        /// <summary>
        /// The element is passed on unchanged to the chosen page body class, together with its host
        /// report.
        /// </summary>
        public static PageBody Construct(
            Context context, IReport host, XElement definition)
        {
            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V200501))
                return new PageBody2005(context, host, definition);

            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V200801))
                return new PageBody2008(context, host, definition);

            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V201001))
                return new PageBody2010(context, host, definition);

            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V201601))
                return new PageBody2016(context, host, definition);

            // An unrecognised namespace is reported through the host report, which is the same
            // exception type used for whole report definitions.
            var exception = new UnexpectedReportDefinitionException(host);
            Logger.Exception(exception);

            throw exception;
        }
    }
}
