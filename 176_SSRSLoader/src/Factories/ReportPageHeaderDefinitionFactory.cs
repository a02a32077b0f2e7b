/*
 * Chooses the page header class for a report definition element by its primary namespace, with one
 * class for each of V200501, V200801, V201001 and V201601 and the same context, host and element
 * passed to each. Any other namespace is logged and thrown as an unexpected report definition
 * exception.
 */
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Report;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItems;

using Logger = SelsaRen.Common.Logging.Logger;

namespace SSRSLoader.Factories
{
    internal static class ReportPageHeaderDefinitionFactory
    {
        public static PageHeader Construct(Context context, IReport host, XElement definition)
        {
            if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V200501))
            {
                return new PageHeader2005(context, host, definition);
            }
            else if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V200801))
            {
                return new PageHeader2008(context, host, definition);
            }
            else if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V201001))
            {
                return new PageHeader2010(context, host, definition);
            }
            else if (definition.PrimaryNamespaceIs(DefinitionHelper.Namespace.ReportDefinition.V201601))
            {
                return new PageHeader2016(context, host, definition);
            }

            // Reached only when no namespace matched. The exception names only the host report,
            // not the header element, and it is logged before it leaves this method.
            UnexpectedReportDefinitionException exception = new UnexpectedReportDefinitionException(host);

            Logger.Exception(exception);

            throw exception;
        }
    }
}
