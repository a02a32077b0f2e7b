/*
 * Selects the report definition class that matches the primary XML namespace of the host report's
 * definition. The 2005, 2008, 2010 and 2016 report definition namespaces are each tested in turn.
 * Anything else is logged and thrown as an UnexpectedReportDefinitionException.
 */
using SelsaRen.Common.Logging;
using SSRSLoader.CatalogItemDetails.Report;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItems;

namespace SSRSLoader.Factories
{
    internal static class ReportDefinitionFactory
    {
        public static Definition Construct(
            Context context, IReport host)
        {
            // The definition XML comes from the host report itself, so the host must already have
            // loaded it before this is called.
            var definition = host.DefinitionXml;

            // The first namespace that matches decides the class, and every version-specific class
            // receives the same context and host.
            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V200501))
                return new Definition2005(context, host);

            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V200801))
                return new Definition2008(context, host);

            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V201001))
                return new Definition2010(context, host);

            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V201601))
                return new Definition2016(context, host);

            // The exception is built from the host rather than from the XML, so it identifies
            // which report failed.
            var exception = new UnexpectedReportDefinitionException(host);
            Logger.Exception(exception);

            throw exception;
        }
    }
}
