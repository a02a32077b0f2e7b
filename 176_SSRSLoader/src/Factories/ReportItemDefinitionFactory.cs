/*
 * Turns one report item XML element into the matching typed item object. The class is chosen from
 * the element's local name and its primary namespace, which is compared with the V200501, V200801,
 * V201001 and V201601 constants. For most element names only the namespace matters. For Chart,
 * GaugePanel and Tablix the element's content is also inspected, because one element name there
 * leads to several item classes. Every constructor gets the same context, host report, element and
 * parent. Any name and namespace pair with no matching class is logged and thrown as an unexpected
 * item definition exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Exceptions;
using SSRSLoader.Extensions;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;
using SSRSLoader.Interfaces.CatalogItems;

using Logger = SelsaRen.Common.Logging.Logger;

namespace SSRSLoader.Factories
{
    internal static class ReportItemDefinitionFactory
    {
        /// <summary>
        /// Returns a new item for the element or throws. It never returns null, because every
        /// unmatched case breaks out of the switch to the exception at the end.
        /// </summary>
        public static ItemBase Construct(Context context, IReport host, XElement definition, IItem parent)
        {
            // The switch matches on the local name only, so one case covers the same element under
            // all four namespaces, and the namespace is tested inside each case.
            string elementName = definition.Name.LocalName;
            XNamespace primaryNamespace = definition.GetPrimaryNamespace();

            switch (elementName)
            {
                case "Chart":
                {
                    // The 2005 and 2008 charts are returned from the namespace alone, before any
                    // content test, so the data bar and sparkline checks below only ever see other
                    // namespaces.
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new Chart2005(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                    {
                        return new Chart2008(context, host, definition, parent);
                    }
                    else if (definition
                            .ElementSafe(primaryNamespace + "ChartCategoryHierarchy")
                            .ElementSafe(primaryNamespace + "ChartMembers")
                            .ElementsSafe(primaryNamespace + "ChartMember")
                            .FirstOrDefault()
                            .ElementSafe(primaryNamespace + "Group") == null)
                    {
                        // A chart takes this branch when the first ChartMember under
                        // ChartCategoryHierarchy/ChartMembers has no Group child, and it is built
                        // as a data bar. This test runs before the axis test, so a chart with no
                        // category group and a hidden category axis still becomes a DataBar, not a
                        // Sparkline.
                        if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                        {
                            return new DataBar2010(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                        {
                            return new DataBar2016(context, host, definition, parent);
                        }
                    }
                    else if (definition
                            .ElementsSafe(primaryNamespace + "ChartAreas", primaryNamespace + "ChartArea")
                            .FirstOrDefault()
                            .ElementsSafe(primaryNamespace + "ChartCategoryAxes", primaryNamespace + "ChartAxis")
                            .FirstOrDefault()
                            .ElementValueSafe(primaryNamespace + "Visible", bool.Parse, true) == false)
                    {
                        // A chart takes this branch when the first ChartAxis of the first
                        // ChartArea's category axes has a Visible value that bool.Parse reads as
                        // false, with true given as the third argument. For example, a grouped
                        // 2010 chart with Visible set to false becomes Sparkline2010.
                        if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                        {
                            return new Sparkline2010(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                        {
                            return new Sparkline2016(context, host, definition, parent);
                        }
                    }
                    else
                    {
                        // Every other 2010 or 2016 chart, one with a category group and a category
                        // axis not read as hidden, becomes an ordinary chart.
                        if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                        {
                            return new Chart2010(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                        {
                            return new Chart2016(context, host, definition, parent);
                        }
                    }
                    // Any chart whose namespace matched none of the inner tests breaks out of the
                    // switch to the exception.
                    break;
                }
                case "CustomReportItem":
                {
                    // A custom report item maps one class per namespace, with no content test.
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new CustomReportItem2005(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                    {
                        return new CustomReportItem2008(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                    {
                        return new CustomReportItem2010(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                    {
                        return new CustomReportItem2016(context, host, definition, parent);
                    }
                    break;
                }
                case "GaugePanel":
                {
                    // The three gauge containers are looked up once and used together in the
                    // indicator test below.
                    XElement radialGauges = definition.ElementSafe(primaryNamespace + "RadialGauges");
                    XElement linearGauges = definition.ElementSafe(primaryNamespace + "LinearGauges");
                    XElement stateIndicators = definition.ElementSafe(primaryNamespace + "StateIndicators");

                    // A panel is an indicator only when it has exactly one StateIndicator and
                    // neither RadialGauges nor LinearGauges. For example, one StateIndicator
                    // alongside a LinearGauges element, or two StateIndicators alone, both give a
                    // Gauge.
                    if (stateIndicators.ElementsSafe(primaryNamespace + "StateIndicator").Count() == 1 &&
                        radialGauges == null &&
                        linearGauges == null)
                    {
                        // No V200501 branch exists here or in the gauge branch, so a 2005
                        // GaugePanel reaches the exception.
                        if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                        {
                            return new Indicator2008(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                        {
                            return new Indicator2010(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                        {
                            return new Indicator2016(context, host, definition, parent);
                        }
                    }
                    else
                    {
                        if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                        {
                            return new Gauge2008(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                        {
                            return new Gauge2010(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                        {
                            return new Gauge2016(context, host, definition, parent);
                        }
                    }
                    break;
                }
                case "Image":
                {
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        // Image, Line, Rectangle, Subreport and Textbox each map one class per
                        // namespace, all four namespaces covered.
                        return new Image2005(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                    {
                        return new Image2008(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                    {
                        return new Image2010(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                    {
                        return new Image2016(context, host, definition, parent);
                    }
                    break;
                }
                case "Line":
                {
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new Line2005(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                    {
                        return new Line2008(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                    {
                        return new Line2010(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                    {
                        return new Line2016(context, host, definition, parent);
                    }
                    break;
                }
                case "List":
                {
                    // A List element is accepted only under V200501; List2008 and later are built
                    // from Tablix elements in the Tablix case.
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new List2005(context, host, definition, parent);
                    }
                    break;
                }
                case "Map":
                {
                    // Map has classes only for V201001 and V201601, so a Map under the older
                    // namespaces reaches the exception.
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                    {
                        return new Map2010(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                    {
                        return new Map2016(context, host, definition, parent);
                    }
                    break;
                }
                case "Matrix":
                {
                    // A Matrix element is accepted only under V200501; later matrices come from a
                    // Tablix with a TablixCorner.
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new Matrix2005(context, host, definition, parent);
                    }
                    break;
                }
                case "Rectangle":
                {
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new Rectangle2005(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                    {
                        return new Rectangle2008(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                    {
                        return new Rectangle2010(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                    {
                        return new Rectangle2016(context, host, definition, parent);
                    }
                    break;
                }
                case "Subreport":
                {
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new Subreport2005(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                    {
                        return new Subreport2008(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                    {
                        return new Subreport2010(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                    {
                        return new Subreport2016(context, host, definition, parent);
                    }
                    break;
                }
                case "Table":
                {
                    // A Table element is accepted only under V200501; later tables come from the
                    // Tablix case.
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new Table2005(context, host, definition, parent);
                    }
                    break;
                }
                case "Tablix":
                {
                    // Any Tablix with a TablixCorner is built as a matrix, whatever its row and
                    // column counts.
                    if (definition.ElementSafe(primaryNamespace + "TablixCorner") != null)
                    {
                        if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                        {
                            return new Matrix2008(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                        {
                            return new Matrix2010(context, host, definition, parent);
                        }
                        else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                        {
                            return new Matrix2016(context, host, definition, parent);
                        }
                    }
                    else
                    {
                        // Without a corner, the row and column counts under TablixBody decide
                        // between a list and a table.
                        XElement body = definition.ElementSafe(primaryNamespace + "TablixBody");
                        XElement columns = body.ElementSafe(primaryNamespace + "TablixColumns");
                        XElement rows = body.ElementSafe(primaryNamespace + "TablixRows");

                        IEnumerable<XElement> columnsCollection = columns.ElementsSafe(primaryNamespace + "TablixColumn");
                        IEnumerable<XElement> rowsCollection = rows.ElementsSafe(primaryNamespace + "TablixRow");

                        // Exactly one TablixColumn and exactly one TablixRow make a list. For
                        // example, 1 column and 1 row gives List2010 under V201001, while 3
                        // columns and 1 row gives Table2010.
                        if (columnsCollection.Count() == 1 && rowsCollection.Count() == 1)
                        {
                            if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                            {
                                return new List2008(context, host, definition, parent);
                            }
                            else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                            {
                                return new List2010(context, host, definition, parent);
                            }
                            else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                            {
                                return new List2016(context, host, definition, parent);
                            }
                        }
                        else
                        {
                            // Any other count pair, such as 2 columns and 5 rows, gives a table.
                            if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                            {
                                return new Table2008(context, host, definition, parent);
                            }
                            else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                            {
                                return new Table2010(context, host, definition, parent);
                            }
                            else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                            {
                                return new Table2016(context, host, definition, parent);
                            }
                        }
                    }
                    // A Tablix under V200501 matches no inner branch and breaks out to the
                    // exception.
                    break;
                }
                case "Textbox":
                {
                    if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200501)
                    {
                        return new Textbox2005(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V200801)
                    {
                        return new Textbox2008(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201001)
                    {
                        return new Textbox2010(context, host, definition, parent);
                    }
                    else if (primaryNamespace == DefinitionHelper.Namespace.ReportDefinition.V201601)
                    {
                        return new Textbox2016(context, host, definition, parent);
                    }
                    break;
                }
            }

            // Reached for an unknown element name, or a known name whose namespace or content
            // matched no class. The exception carries both the host report and the offending
            // element.
            UnexpectedReportItemDefinitionException exception = new UnexpectedReportItemDefinitionException(
                host,
                definition);

            // The exception is logged before it is thrown, so the failure is recorded even if a
            // caller catches it.
            Logger.Exception(exception);

            throw exception;
        }
    }
}
