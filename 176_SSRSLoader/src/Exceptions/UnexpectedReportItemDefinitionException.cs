/*
 * Wraps one item inside a report definition that could not be handled, together with its report.
 */
using SSRSLoader.Interfaces.CatalogItems;
using System;
using System.Xml.Linq;

namespace SSRSLoader.Exceptions
{
[Serializable]
public class UnexpectedReportItemDefinitionException : SSRSLoaderException
{
public UnexpectedReportItemDefinitionException(IReport report, XElement itemDefinition)
{
Report = report;
ItemDefinition = itemDefinition;
}

public XElement ItemDefinition { get; private set; }

/// <summary>
/// Report and its DefinitionXml are read without null checks, while only a missing ItemDefinition
/// is shown as NULL.
/// </summary>
public override string Message =>
		$"ReportID={Report.Id}, " +
		$"ReportPath={Report.Path}, " +
		$"DefinitionNamespace={Report.DefinitionXml.GetDefaultNamespace()}, " +
		$"ReportItemName={(ItemDefinition != null ? ItemDefinition.Name : "NULL")}";

public IReport Report { get; private set; }
}
}
