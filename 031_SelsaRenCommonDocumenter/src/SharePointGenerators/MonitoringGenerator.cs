/*
 * Writes the monitoring section of a SharePoint farm document: an h2 heading followed by health
 * analyzer, timer job and reporting parts, in that order. Each part is gated by its own option.
 * FarmHelper.FarmMetadata supplies the health reports, health rules, diagnostics settings and
 * usage settings; FarmHelper.Services supplies the diagnostics areas, and FarmHelper.TimerJobs the
 * job definitions. Tables driven by a list are opened on their first item and closed only if
 * opened. The two property tables in the reporting part are always built when FarmMetadata is
 * present. Each enabled part writes its h3 heading even when it finds no data.
 */
using System.Globalization;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.Documenter.SharePointGenerators;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.DiagnosticsService;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.ServiceDefinitions;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.TimerJobs;
using SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics;

namespace SelsaRen.Common.Documenter.SharePointGenerators
{
    internal class MonitoringGenerator : Generator
    {
        /// <summary>
        /// Returns before any logging or output when all three options are off. Otherwise the h2 is
        /// written even if every part turns out to have nothing to show.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            if (!generator.Options.SharePointOptions.HealthAnalyzer &&
            !generator.Options.SharePointOptions.TimerJobs &&
            !generator.Options.SharePointOptions.Reporting)
            {
                return;
            }

            Logger.Info("SharePoint monitoring generation started");
            generator.InsertHtml("<h2>" + SharePointStrings.MONITORING + "</h2>");

            if (generator.Options.SharePointOptions.HealthAnalyzer)
            {
                GenerateHealthAnalyzer(generator);
            }

            if (generator.Options.SharePointOptions.TimerJobs)
            {
                GenerateTimerJobs(generator);
            }

            if (generator.Options.SharePointOptions.Reporting)
            {
                GenerateReporting(generator);
            }

            Logger.Info("SharePoint monitoring generation finished");
        }

        /// <summary>
        /// Writes a two-cell row of label and value using Write, then closes the row. The caller
        /// must already have started a two-column table. The reporting part uses it for the
        /// diagnostics and usage property tables.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);
            generator.InsertCell();
            generator.Write(value);
            generator.EndRow();
        }

        /// <summary>
        /// Builds up to two tables under one h3 heading: problems from FarmMetadata.HealthReports
        /// and rule definitions from FarmMetadata.HealthRules. Each table has its own flag, so
        /// either is skipped, heading and all, when its list is empty. When FarmMetadata is null,
        /// only the h3 heading is written.
        /// </summary>
        private void GenerateHealthAnalyzer(DocumentGenerator generator)
        {
            bool areTablesGenerated = false;
            bool rulesGenerated = false;

            generator.InsertHtml("<h3>" + SharePointStrings.HEALTH_ANALYZER + "</h3>");

            if (FarmHelper.FarmMetadata != null)
            {
                foreach (HealthReport healthReport in FarmHelper.FarmMetadata.HealthReports)
                {
                    // The h4 heading, table and header row are written only on the first report.
                    if (!areTablesGenerated)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.PROBLEMS + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Six columns of 16.66 each, one per header cell written below.
                        generator.StartTable(
                            new WidthDescription[] { new WidthDescription(16.66, true), new WidthDescription(16.66, true), new WidthDescription(16.66, true), new WidthDescription(16.66, true), new WidthDescription(16.66, true), new WidthDescription(16.66, true) },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.CATEGORY);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.TITLE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SEVERITY);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.FAILING_SERVERS);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.FAILING_SERVICES);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.LAST_MODIFIED_BY);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        areTablesGenerated = true;
                    }
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.InsertHyperlink(healthReport.Category);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthReport.Title);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthReport.Severity);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthReport.FailingServer);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthReport.FailingService);
                    generator.InsertCell();
                    // LastModified is formatted with the current culture, so the date text depends
                    // on the culture of the process running the documenter.
                    generator.InsertHyperlink(healthReport.LastModified.ToString(CultureInfo.CurrentCulture));

                    generator.EndRow();
                }
            }

            // The problems table is closed here, before the rules loop, so the rules get a
            // separate table with its own heading.
            if (areTablesGenerated)
            {
                generator.EndTable();
            }

            if (FarmHelper.FarmMetadata != null)
            {
                foreach (HealthRule healthRule in FarmHelper.FarmMetadata.HealthRules)
                {
                    if (!rulesGenerated)
                    {
                        generator.SetStyle(StyleTypes.Header);
                        generator.InsertHtml("<h4>" + SharePointStrings.RULE_DEFINITIONS_LIST + "</h4>");
                        generator.SetStyle(StyleTypes.SecondaryHeader);
                        generator.SetStyle(StyleTypes.TableCaption);

                        // Eight columns: the title gets 25, twice the 12.5 of most columns, and
                        // the version column gets 6.25.
                        generator.StartTable(
                            new WidthDescription[] { new WidthDescription(12.5, true), new WidthDescription(12.5, true), new WidthDescription(25, true), new WidthDescription(12.5, true), new WidthDescription(12.5, true), new WidthDescription(12.5, true), new WidthDescription(12.5, true), new WidthDescription(6.25, true) },
                            new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write(SharePointStrings.RULE_NO);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.CATEGORY);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.TITLE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SCHEDULE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.ENABLED);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.REPAIR_AUTO);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.SCOPE);
                        generator.InsertCell();
                        generator.Write(SharePointStrings.VERSION);

                        generator.EndRow();
                        generator.SetStyle(StyleTypes.Table);

                        rulesGenerated = true;
                    }
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Table);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    // Number and boolean fields are written as their ToString text; for example,
                    // an enabled rule shows True in the Enabled column.
                    generator.InsertHyperlink(healthRule.RuleNo.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(healthRule.Category);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthRule.Title);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthRule.Schedule);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthRule.Enabled.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(healthRule.RepairAuto.ToString());
                    generator.InsertCell();
                    generator.InsertHyperlink(healthRule.Scope);
                    generator.InsertCell();
                    generator.InsertHyperlink(healthRule.Version);

                    generator.EndRow();
                }
            }

            // Closed only if at least one health rule opened the table.
            if (rulesGenerated)
            {
                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the h3 heading and, only when FarmMetadata is present, three parts in order.
        /// First comes a diagnostics settings property table, then an event throttling table of
        /// diagnostics categories, then a usage and health data collection property table. The two
        /// property tables are always started and ended. The throttling table exists only if some
        /// diagnostics category is found.
        /// </summary>
        private void GenerateReporting(DocumentGenerator generator)
        {
            generator.InsertHtml("<h3>" + SharePointStrings.REPORTING + "</h3>");

            if (FarmHelper.FarmMetadata != null)
            {
                generator.SetStyle(StyleTypes.Header);
                generator.SetStyle(StyleTypes.TableCaption);

                // Two columns: 70 for the property label and 30 for its value, matching the two
                // cells AddPropertyRow writes.
                generator.StartTable(
                    new WidthDescription[] { new WidthDescription(70, true), new WidthDescription(30, true) },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + SharePointStrings.DIAGNOSTICS_SETTINGS + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // Five rows read from DiagnosticsSettings. Booleans and numbers appear as their
                // ToString text, so a retention of 14 days is written as 14.
                AddPropertyRow(generator, SharePointStrings.FLOOD_PROTECTION_ENABLED, FarmHelper.FarmMetadata.DiagnosticsSettings.FloodProtectionEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.PATH, FarmHelper.FarmMetadata.DiagnosticsSettings.LogLocation);
                AddPropertyRow(generator, SharePointStrings.DAYS_TO_KEEP, FarmHelper.FarmMetadata.DiagnosticsSettings.DaysToKeepLogs.ToString());
                AddPropertyRow(generator, SharePointStrings.LOG_MAX_DISK_SPACE_USAGE_ENABLED, FarmHelper.FarmMetadata.DiagnosticsSettings.LogMaxDiskSpaceUsageEnabled.ToString());
                AddPropertyRow(generator, SharePointStrings.LOG_DISK_SPACE_USAGE_GB, FarmHelper.FarmMetadata.DiagnosticsSettings.LogDiskSpaceUsage.ToString());

                // The diagnostics settings table is closed before the throttling loop, so
                // throttling rows never land in it.
                generator.EndTable();

                // Tracks whether the event throttling table has been started; it is opened on the
                // first category found.
                bool diagnosticsTablesGenerated = false;

                // Only services of type ServerDiagnosticsService contribute. Rows from every such
                // service, area and category go into one shared table, one row per category.
                foreach (ServiceMetadata serviceMetadata in FarmHelper.Services)
                {
                    if (serviceMetadata is ServerDiagnosticsService)
                    {
                        foreach (DiagnosticsArea area in ((ServerDiagnosticsService)serviceMetadata).Areas)
                        {
                            foreach (DiagnosticsCategory category in area.Categories)
                            {
                                if (!diagnosticsTablesGenerated)
                                {
                                    generator.SetStyle(StyleTypes.Header);
                                    generator.InsertHtml("<h4>" + SharePointStrings.EVENT_TROTTLING + "</h4>");
                                    generator.SetStyle(StyleTypes.SecondaryHeader);
                                    generator.SetStyle(StyleTypes.TableCaption);

                                    // Three columns: 50 for the combined name and 30 and 20 for
                                    // the two severities.
                                    generator.StartTable(
                                        new WidthDescription[] { new WidthDescription(50, true), new WidthDescription(30, true), new WidthDescription(20, true) },
                                        new WidthDescription(95, true));

                                    generator.SaveStyle();
                                    generator.InsertCell();
                                    generator.RestoreStyle();
                                    generator.Write(SharePointStrings.NAME);
                                    generator.InsertCell();
                                    generator.Write(SharePointStrings.EVENT_SEVERITY);
                                    generator.InsertCell();
                                    generator.Write(SharePointStrings.TRACE_SEVERITY);

                                    generator.EndRow();
                                    generator.SetStyle(StyleTypes.Table);

                                    diagnosticsTablesGenerated = true;
                                }
                                generator.SaveStyle();
                                generator.SetStyle(StyleTypes.Table);
                                generator.InsertCell();
                                generator.RestoreStyle();
                                // The name cell joins area and category names, so area A with
                                // category B reads "A - B".
                                generator.InsertHyperlink(area.Name + " - " + category.Name);
                                generator.InsertCell();
                                // Both severities are written as their ToString text.
                                generator.InsertHyperlink(category.EventSeverity.ToString());
                                generator.InsertCell();
                                generator.InsertHyperlink(category.TraceSeverity.ToString());

                                generator.EndRow();
                            }
                        }
                    }
                }

                // Closed only if some category was written. With no diagnostics service or no
                // categories, no heading or table appears for event throttling.
                if (diagnosticsTablesGenerated)
                {
                    generator.EndTable();
                }

                // The usage table is built the same way as the diagnostics settings table and is
                // written whenever FarmMetadata is present, whatever the throttling loop found.
                generator.SetStyle(StyleTypes.Header);
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(
                    new WidthDescription[] { new WidthDescription(70, true), new WidthDescription(30, true) },
                    new WidthDescription(95, true));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                generator.InsertHtml("<h4>" + SharePointStrings.USAGE_AND_HEALTH_DATA_COLLECTION + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write(SharePointStrings.PROPERTY);
                generator.InsertCell();
                generator.Write(SharePointStrings.VALUE);
                generator.EndRow();
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);

                // Four rows read from HealthUsageSetting; the maximum log file size is the
                // UsageLogMaxSpaceGB value written as text.
                AddPropertyRow(generator, SharePointStrings.USAGE_DATA_COLLECTION, FarmHelper.FarmMetadata.HealthUsageSetting.EnableLogging.ToString());
                AddPropertyRow(generator, SharePointStrings.LOG_FILE_LOCATION, FarmHelper.FarmMetadata.HealthUsageSetting.LogFileLocation);
                AddPropertyRow(generator, SharePointStrings.MAXIMUM_LOG_FILE_SIZE, FarmHelper.FarmMetadata.HealthUsageSetting.UsageLogMaxSpaceGB.ToString());
                AddPropertyRow(generator, SharePointStrings.ENABLE_HEALTH_DATA_COLLECTION, FarmHelper.FarmMetadata.HealthUsageSetting.EnableHealthDataCollection.ToString());

                generator.EndTable();
            }
        }

        /// <summary>
        /// Writes the h3 heading, then one row per entry in FarmHelper.TimerJobs. The five-column
        /// table and its header are started on the first job. The list is read from FarmHelper
        /// directly, so no FarmMetadata check gates it. With no jobs, only the h3 heading is
        /// written.
        /// </summary>
        private void GenerateTimerJobs(DocumentGenerator generator)
        {
            bool areTablesGenerated = false;

            generator.InsertHtml("<h3>" + SharePointStrings.TIMER_JOBS + "</h3>");
            foreach (JobDefinition jobDefinition in FarmHelper.TimerJobs)
            {
                if (!areTablesGenerated)
                {
                    generator.SetStyle(StyleTypes.Header);
                    generator.InsertHtml("<h4>" + SharePointStrings.PROBLEMS + "</h4>");
                    generator.SetStyle(StyleTypes.SecondaryHeader);
                    generator.SetStyle(StyleTypes.TableCaption);

                    // Five equal columns of 20, one per header cell.
                    generator.StartTable(
                        new WidthDescription[] { new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true), new WidthDescription(20, true) },
                        new WidthDescription(95, true));

                    generator.SaveStyle();
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write(SharePointStrings.NAME);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.TITLE);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.LAST_RUN_TIME);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.SCHEDULE);
                    generator.InsertCell();
                    generator.Write(SharePointStrings.ENABLED);

                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    areTablesGenerated = true;
                }
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Table);
                generator.InsertCell();
                generator.RestoreStyle();
                // Name is read through the job definition's PersistedBaseItem type.
                generator.InsertHyperlink(((PersistedBaseItem)jobDefinition).Name);
                generator.InsertCell();
                generator.InsertHyperlink(jobDefinition.Title);
                generator.InsertCell();
                // A LastRunTime equal to DateTime.MinValue is written as an empty cell rather than
                // a formatted date. Any other value is formatted with the current culture.
                generator.InsertHyperlink(jobDefinition.LastRunTime!=System.DateTime.MinValue? jobDefinition.LastRunTime.ToString(CultureInfo.CurrentCulture): string.Empty);
                generator.InsertCell();
                generator.InsertHyperlink(jobDefinition.Schedule.ScheduleString);
                generator.InsertCell();
                // The Enabled column shows the negation of IsDisabled, so a job whose IsDisabled
                // is false shows True.
                generator.InsertHyperlink((!jobDefinition.IsDisabled).ToString());

                generator.EndRow();
            }

            // EndTable is called only when at least one job opened the table.
            if (areTablesGenerated)
            {
                generator.EndTable();
            }
        }
    }
}
