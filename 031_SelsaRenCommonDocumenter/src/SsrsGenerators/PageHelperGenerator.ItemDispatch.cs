/*
 * Sends a report item to the PrintItemProperties overload that matches its concrete type, by
 * testing the item against each known item class in turn. Each test uses `is`, and the `as` cast
 * after it gives the call a static type, so the compiler picks the type-specific overload. The
 * tests run in a fixed order and stop at the first match, so at most one overload runs for each
 * item. An item that matches none of the listed types, or a null item, falls through the whole
 * chain without output or error.
 */
using SSRSLoader.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    internal partial class PageHelperGenerator
    {
        /// <summary>
        /// Picks the printer for one report item; the caller gets nothing back, since each branch
        /// writes straight into the given generator. Branches exist for Sparkline, DataBar, Chart,
        /// Image, Line, List, Matrix, Rectangle, Subreport, Textbox and CustomReportItem versions
        /// 2005, 2008, 2010 and 2016; for Gauge, Indicator, GaugePanel and Tablix versions 2008,
        /// 2010 and 2016; and for Map versions 2010 and 2016 only.
        /// </summary>
        private static void SeparateReportItems(IItem i, DocumentGenerator generator)
        {
            // `is` returns false for null, so a null item passes every test and reaches the end of
            // the method without any call.
            if (i is Sparkline2008)
            {
                // The `as` cast cannot yield null here because the `is` test just succeeded. Its
                // only job is to give the argument the static type Sparkline2008, so overload
                // resolution picks that type's PrintItemProperties at compile time.
                PrintItemProperties(i as Sparkline2008, generator);
            }
            else if (i is Sparkline2010)
            {
                PrintItemProperties(i as Sparkline2010, generator);
            }
            else if (i is Sparkline2005)
            {
                PrintItemProperties(i as Sparkline2005, generator);
            }
            else if (i is Sparkline2016)
            {
                PrintItemProperties(i as Sparkline2016, generator);
            }
            else if (i is DataBar2005)
            {
                PrintItemProperties(i as DataBar2005, generator);
            }
            else if (i is DataBar2008)
            {
                PrintItemProperties(i as DataBar2008, generator);
            }
            else if (i is DataBar2010)
            {
                PrintItemProperties(i as DataBar2010, generator);
            }
            else if (i is DataBar2016)
            {
                PrintItemProperties(i as DataBar2016, generator);
            }
            else if (i is Chart2005)
            {
                // Chart versions follow the same pattern. A new version needs its own branch and a
                // matching PrintItemProperties overload; otherwise it is silently skipped.
                PrintItemProperties(i as Chart2005, generator);
            }
            else if (i is Chart2008)
            {
                PrintItemProperties(i as Chart2008, generator);
            }
            else if (i is Chart2010)
            {
                PrintItemProperties(i as Chart2010, generator);
            }
            else if (i is Chart2016)
            {
                PrintItemProperties(i as Chart2016, generator);
            }
            else if (i is Gauge2008)
            {
                PrintItemProperties(i as Gauge2008, generator);
            }
            else if (i is Gauge2010)
            {
                PrintItemProperties(i as Gauge2010, generator);
            }
            else if (i is Gauge2016)
            {
                PrintItemProperties(i as Gauge2016, generator);
            }
            else if (i is Image2005)
            {
                PrintItemProperties(i as Image2005, generator);
            }
            else if (i is Image2008)
            {
                PrintItemProperties(i as Image2008, generator);
            }
            else if (i is Image2010)
            {
                PrintItemProperties(i as Image2010, generator);
            }
            else if (i is Image2016)
            {
                PrintItemProperties(i as Image2016, generator);
            }
            else if (i is Indicator2008)
            {
                PrintItemProperties(i as Indicator2008, generator);
            }
            else if (i is Indicator2010)
            {
                PrintItemProperties(i as Indicator2010, generator);
            }
            else if (i is Indicator2016)
            {
                PrintItemProperties(i as Indicator2016, generator);
            }
            else if (i is Line2005)
            {
                PrintItemProperties(i as Line2005, generator);
            }
            else if (i is Line2008)
            {
                PrintItemProperties(i as Line2008, generator);
            }
            else if (i is Line2010)
            {
                PrintItemProperties(i as Line2010, generator);
            }
            else if (i is Line2016)
            {
                PrintItemProperties(i as Line2016, generator);
            }
            else if (i is List2005)
            {
                PrintItemProperties(i as List2005, generator);
            }
            else if (i is List2008)
            {
                PrintItemProperties(i as List2008, generator);
            }
            else if (i is List2010)
            {
                PrintItemProperties(i as List2010, generator);
            }
            else if (i is List2016)
            {
                PrintItemProperties(i as List2016, generator);
            }
            else if (i is Map2010)
            {
                PrintItemProperties(i as Map2010, generator);
            }
            else if (i is Map2016)
            {
                PrintItemProperties(i as Map2016, generator);
            }
            else if (i is Matrix2005)
            {
                PrintItemProperties(i as Matrix2005, generator);
            }
            else if (i is Matrix2008)
            {
                PrintItemProperties(i as Matrix2008, generator);
            }
            else if (i is Matrix2010)
            {
                PrintItemProperties(i as Matrix2010, generator);
            }
            else if (i is Matrix2016)
            {
                PrintItemProperties(i as Matrix2016, generator);
            }
            else if (i is Rectangle2005)
            {
                PrintItemProperties(i as Rectangle2005, generator);
            }
            else if (i is Rectangle2008)
            {
                PrintItemProperties(i as Rectangle2008, generator);
            }
            else if (i is Rectangle2010)
            {
                PrintItemProperties(i as Rectangle2010, generator);
            }
            else if (i is Rectangle2016)
            {
                PrintItemProperties(i as Rectangle2016, generator);
            }
            else if (i is Subreport2005)
            {
                PrintItemProperties(i as Subreport2005, generator);
            }
            else if (i is Subreport2008)
            {
                PrintItemProperties(i as Subreport2008, generator);
            }
            else if (i is Subreport2010)
            {
                PrintItemProperties(i as Subreport2010, generator);
            }
            else if (i is Subreport2016)
            {
                PrintItemProperties(i as Subreport2016, generator);
            }
            else if (i is Table2005)
            {
                PrintItemProperties(i as Table2005, generator);
            }
            else if (i is Table2008)
            {
                PrintItemProperties(i as Table2008, generator);
            }
            else if (i is Table2010)
            {
                PrintItemProperties(i as Table2010, generator);
            }
            else if (i is Table2016)
            {
                PrintItemProperties(i as Table2016, generator);
            }
            else if (i is Textbox2005)
            {
                PrintItemProperties(i as Textbox2005, generator);
            }
            else if (i is Textbox2008)
            {
                PrintItemProperties(i as Textbox2008, generator);
            }
            else if (i is Textbox2010)
            {
                PrintItemProperties(i as Textbox2010, generator);
            }
            else if (i is Textbox2016)
            {
                PrintItemProperties(i as Textbox2016, generator);
            }
            else if (i is CustomReportItem2005)
            {
                PrintItemProperties(i as CustomReportItem2005, generator);
            }
            else if (i is CustomReportItem2008)
            {
                PrintItemProperties(i as CustomReportItem2008, generator);
            }
            else if (i is CustomReportItem2010)
            {
                PrintItemProperties(i as CustomReportItem2010, generator);
            }
            else if (i is CustomReportItem2016)
            {
                PrintItemProperties(i as CustomReportItem2016, generator);
            }
            else if (i is GaugePanel2008)
            {
                PrintItemProperties(i as GaugePanel2008, generator);
            }
            else if (i is GaugePanel2010)
            {
                PrintItemProperties(i as GaugePanel2010, generator);
            }
            else if (i is GaugePanel2016)
            {
                PrintItemProperties(i as GaugePanel2016, generator);
            }
            else if (i is Tablix2008)
            {
                PrintItemProperties(i as Tablix2008, generator);
            }
            else if (i is Tablix2010)
            {
                PrintItemProperties(i as Tablix2010, generator);
            }
            else if (i is Tablix2016)
            {
                // This is the last test in the chain. There is no final else, so unmatched types
                // end here with no output.
                PrintItemProperties(i as Tablix2016, generator);
            }
        }
    }
}
