/*
 * Wraps a report whose definition could not be handled.
 */
using SSRSLoader.Interfaces.CatalogItems;
using System;

namespace SSRSLoader.Exceptions
{
[Serializable]
public class UnexpectedReportDefinitionException : SSRSLoaderException
{
public UnexpectedReportDefinitionException(IReport report)
{
Report = report;
}

/// <summary>
/// The message is built each time it is read, from the report's Id, Path and the default namespace
/// of DefinitionXml.
/// </summary>
public override string Message =>
		$"ReportID={Report.Id}, " +
		$"ReportPath={Report.Path}, " +
		$"DefinitionNamespace={Report.DefinitionXml.GetDefaultNamespace()}";

public IReport Report { get; private set; }
}
}
