/*
 * Describes a scheduled job (its command, schedule, notification settings, target instance and
 * progress text) as a data contract, and flattens a job into label/value Property rows for
 * display. The public ExtractProperties writes the schedule rows first. It then passes the command
 * to a private overload that tests its runtime type and forwards it to the matching type-specific
 * overload, and it appends the notification rows last. Multi-item values are joined one item per
 * line with AppendLine, and most of them then have the final line break trimmed. Every Property is
 * created with false as its third argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info.Commands;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Manage.Shared.RunRules;
using SelsaRen.Enforce.Engine.Model;

namespace SelsaRen.Manage.Shared.Info
{
    /// <summary>
    /// Members marked EmitDefaultValue = false are left out of the serialized output while they
    /// hold their type's default, so a disabled job, an Id of 0 or a null reference writes nothing
    /// for that member.
    /// </summary>
    [DataContract]
    public class JobInfo : EncryptedSerializer<JobInfo>
    {
        /// <summary>
        /// A new job starts enabled, and Id stays 0 until it is set.
        /// </summary>
        public JobInfo()
        {
            Enabled = true;
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor above, because C#
        /// overload resolution prefers the candidate that needs no default arguments; both paths
        /// leave the job enabled.
        /// </summary>
        public JobInfo(int id = 0, bool enabled = true)
        {
            Id = id;
            Enabled = enabled;
        }

        #region Properties

        [DataMember(EmitDefaultValue = false)]
        public CommandInfo Command { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CompleteTime { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool Enabled { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int Id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public SqlInstanceAddressInfo InstanceAddress { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsAudit { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public NotificationInfo Notification { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string PercentComplete { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<SqlServerInfo> RelatedServers { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ScheduleInfo Schedule { get; set; }

        #endregion Properties

        /// <summary>
        /// Builds the rows in a fixed order: three schedule rows, then the command-specific rows,
        /// then the notification rows. Command, Schedule and Notification, with Notification's two
        /// lists, are read without null checks, so the caller must supply a fully populated job.
        /// </summary>
        public static List<Property> ExtractProperties(JobInfo jobInfo)
        {
            List<Property> propertiesList = new List<Property>();

            propertiesList.Add(new Property("Schedule type", jobInfo.Command.Action, false));
            propertiesList.Add(new Property("Schedule name", jobInfo.Command.ScheduleName, false));
            propertiesList.Add(new Property("Schedule description", jobInfo.Schedule.Description, false));

            // Adds nothing when the command is of a type that none of the overloads handles.
            ExtractProperties(jobInfo.Command, ref propertiesList);

            //notification
            if (jobInfo.Notification.NotifyEmails.Any(x => x.Checker) &&
                jobInfo.Notification.NotifyOn.Count > 0)
            {
                // This block runs only when at least one address is ticked (Checker) and at least
                // one event is chosen; otherwise the list ends after the command rows.
                StringBuilder infoBuilder = new StringBuilder();
                foreach (NotifyEvents events in jobInfo.Notification.NotifyOn)
                {
                    // Events are matched by their enum name. For the Dependent event the text
                    // depends on the command type: with EventCount 5, a HealthCommand gives
                    // "Number of failed rules > 5" and a ComparisonCommand gives "Number of
                    // differences > 5". A DiscoveryCommand gives the NewServersFound resource, and
                    // any other command type adds no line for this event.
                    if (events.ToString().Equals("Dependent"))
                    {
                        if (jobInfo.Command is DiscoveryCommand)
                        {
                            infoBuilder.AppendLine(Resources.NewServersFound);
                        }
                        else if (jobInfo.Command is HealthCommand)
                        {
                            infoBuilder.AppendLine("Number of failed rules > " + jobInfo.Notification.EventCount);

                        }
                        else if (jobInfo.Command is ComparisonCommand)
                        {
                            infoBuilder.AppendLine("Number of differences > " + jobInfo.Notification.EventCount);
                        }
                    }
                    else if (events.ToString().Equals("Dependent2"))
                    {
                        // Dependent2 reads "New server(s) found" for discovery jobs and "Attach
                        // report on finish" for every other command type.
                        if (jobInfo.Command is DiscoveryCommand)
                        {
                            infoBuilder.AppendLine("New server(s) found");
                        }
                        else
                        {
                            infoBuilder.AppendLine("Attach report on finish");
                        }
                    }
                    else
                    {
                        // Any other event is listed under its enum name.
                        infoBuilder.AppendLine(events.ToString());
                    }
                }
                // Drops the last two characters, which is the line break left by the final
                // AppendLine when Environment.NewLine is the two-character Windows sequence. The
                // Length > 1 test leaves an empty builder alone.
                if (infoBuilder.Length > 1)
                {
                    infoBuilder = infoBuilder.Remove(infoBuilder.Length - 2, 2);
                }
                propertiesList.Add(new Property("Notification event", infoBuilder.ToString(), false));
                // The builder is reused for the address list, so it is cleared once its text has
                // been copied into the row.
                infoBuilder.Clear();


                // Only ticked addresses are listed, one per line and in list order.
                foreach (EmailAddress address in jobInfo.Notification.NotifyEmails)
                {
                    if (address.Checker)
                    {
                        infoBuilder.AppendLine(address.Email);
                    }
                }
                if (infoBuilder.Length > 1)
                {
                    infoBuilder = infoBuilder.Remove(infoBuilder.Length - 2, 2);
                }
                propertiesList.Add(new Property("Send mail to", infoBuilder.ToString(), false));
            }
            return propertiesList;
        }
        /// <summary>
        /// Tests DiscoveryCommand, HealthCommand, SnapshotCommand, DocumentCommand and
        /// ComparisonCommand in that order and casts to the first match, so the type-specific
        /// overload is chosen at compile time. A null command or any other type adds no rows.
        /// </summary>
        private static void ExtractProperties(CommandInfo commandInfo, ref List<Property> properties)
        {
            if (commandInfo != null)
            {
                if (commandInfo is DiscoveryCommand)
                {
                    ExtractProperties(commandInfo as DiscoveryCommand, ref properties);
                }
                else if (commandInfo is HealthCommand)
                {
                    ExtractProperties(commandInfo as HealthCommand, ref properties);
                }
                else if (commandInfo is SnapshotCommand)
                {
                    ExtractProperties(commandInfo as SnapshotCommand, ref properties);
                }
                else if (commandInfo is DocumentCommand)
                {
                    ExtractProperties(commandInfo as DocumentCommand, ref properties);
                }
                else if (commandInfo is ComparisonCommand)
                {
                    ExtractProperties(commandInfo as ComparisonCommand, ref properties);
                }
            }
        }

        /// <summary>
        /// Rule IDs are resolved to names through the engine's shared Controller singleton, which
        /// this method points at the application, loads with the health-check rules file and reads
        /// every rule from. That load changes the singleton's state for any other code using
        /// Controller.Instance, and it runs on every call, even for a job with no rules.
        /// </summary>
        private static void ExtractProperties(HealthCommand healthCommand, ref List<Property> properties)
        {
            if (healthCommand != null)
            {
                Controller controller = Controller.Instance;
                controller.Application = Controller.EngineApplication.SelsaRenManage;
                var rulesFile = RunRulesUtils.Instance.GetAllHealthCheckRulesFilePath();
                controller.LoadProject(rulesFile);
                var allRules = controller.Rules.ToList();

                StringBuilder collector = new StringBuilder();

                foreach (SqlServerInfo server in healthCommand.ServerList)
                {
                    collector.AppendLine(server.Address.ToString());
                }
                properties.Add(new Property("Servers", collector.ToString(), false));
                collector.Clear();

                foreach (string rules in healthCommand.ListRules)
                {
                    // Each ListRules entry is a rule ID as text, and Convert.ToInt16 parses it
                    // once for every rule compared. Text that is not a number, or lies outside
                    // -32768 to 32767, makes it throw. Entry "12" matches the rule whose ID is 12.
                    var result = allRules.Where(i => i.ID == Convert.ToInt16(rules));
                    // Takes the first rule whose ID matches, or shows the ID when no rule matches.
                    collector.AppendLine(result.FirstOrDefault()?.Name ?? rules);
                }
                properties.Add(new Property("Rules", collector.ToString(), false));
                collector.Clear();
            }
        }

        /// <summary>
        /// Source and Destination are written through ToString and must be non-null; the filters
        /// are listed one per line.
        /// </summary>
        private static void ExtractProperties(ComparisonCommand comparisonCommand, ref List<Property> properties)
        {
            if (comparisonCommand != null)
            {
                StringBuilder builder = new StringBuilder();
                properties.Add(new Property("Source", comparisonCommand.Source.ToString(), false));
                properties.Add(new Property("Destination", comparisonCommand.Destination.ToString(), false));

                foreach (string filter in comparisonCommand.FilterList)
                {
                    builder.AppendLine(filter);
                }
                properties.Add(new Property("Filters", builder.ToString(), false));
                builder.Clear();
            }
        }

        /// <summary>
        /// Scan types come first, built from the four product flags in a fixed order. When a domain
        /// scan is on, the domain name and login are listed and the IP, port and scan-method rows
        /// are skipped entirely. Otherwise each enabled range gets a header row with an empty
        /// value, followed by indented From and To rows.
        /// </summary>
        private static void ExtractProperties(DiscoveryCommand discoveryCommand, ref List<Property> properties)
        {
            if (discoveryCommand != null)
            {
                StringBuilder builder = new StringBuilder();

                if (discoveryCommand.SQLScanEnabled)
                {
                    builder.AppendLine(Resources.SQLServer);
                }
                if (discoveryCommand.SSASScanEnabled)
                {
                    builder.AppendLine(Resources.SSAS);
                }
                if (discoveryCommand.SSISScanEnabled)
                {
                    builder.AppendLine(Resources.SSIS);
                }
                if (discoveryCommand.SSRSScanEnabled)
                {
                    builder.AppendLine(Resources.SSRS);
                }

                // With no product flag set the builder is empty, the trim is skipped and Scan
                // types holds an empty string.
                if (builder.Length > 1)
                {
                    builder = builder.Remove(builder.Length - 2, 2);
                }
                properties.Add(new Property("Scan types", builder.ToString(), false));
                builder.Clear();

                if (discoveryCommand.DomainScanEnabled)
                {
                    properties.Add(new Property("Domain scan", discoveryCommand.DomainScanEnabled.ToString(), false));
                    properties.Add(new Property("DNS", discoveryCommand.DomainName, false));
                    properties.Add(new Property("User name", discoveryCommand.DomainLogin, false));
                }
                else
                {
                    if (discoveryCommand.IpScanEnabled)
                    {
                        properties.Add(new Property("IP scan", "", false));
                        properties.Add(new Property("    From:", discoveryCommand.IpRangeFrom, false));
                        properties.Add(new Property("    To:", discoveryCommand.IpRangeTo, false));
                    }
                    if (discoveryCommand.PortScanEnabled)
                    {
                        properties.Add(new Property("Port scan", "", false));
                        properties.Add(new Property("    From:", discoveryCommand.PortRangeFrom.ToString(), false));
                        properties.Add(new Property("    To:", discoveryCommand.PortRangeTo.ToString(), false));
                    }
                    // The Scan methods row appears only if at least one of WMI, SCM or SSRP is
                    // enabled, so its value is never empty.
                    if ((discoveryCommand.WmiScanEnabled) ||
                        (discoveryCommand.ScmScanEnabled) ||
                        (discoveryCommand.SsrpScanEnabled))
                    {
                        builder.Clear();

                        if (discoveryCommand.WmiScanEnabled)
                        {
                            builder.AppendLine(Resources.WMI);
                        }
                        if (discoveryCommand.ScmScanEnabled)
                        {
                            builder.AppendLine(Resources.SCM);
                        }
                        if (discoveryCommand.SsrpScanEnabled)
                        {
                            builder.AppendLine(Resources.SSRP);
                        }

                        if (builder.Length > 1)
                        {
                            builder = builder.Remove(builder.Length - 2, 2);
                        }
                        properties.Add(new Property("Scan methods", builder.ToString(), false));
                    }
                }
            }
        }

        /// <summary>
        /// Servers are split by IsSnapshot: snapshot entries contribute their SnapshotName and live
        /// servers their Address.FullAddress. Filters come from the Filters list when it is set and
        /// otherwise from DocumentationFilters.GetFiltersList(), which must then be non-null.
        /// </summary>
        private static void ExtractProperties(DocumentCommand documendCommand, ref List<Property> properties)
        {
            if (documendCommand != null)
            {
                properties.Add(new Property("Output folder", documendCommand.OutputFolder, false));
                properties.Add(new Property("File name template", documendCommand.FileName, false));

                StringBuilder serversBuilder = new StringBuilder();
                StringBuilder snapshotsBuilder = new StringBuilder();
                StringBuilder filtersBuilder = new StringBuilder();

                foreach (SqlServerInfo server in documendCommand.Servers)
                {
                    if (server.IsSnapshot)
                    {
                        snapshotsBuilder.AppendLine(server.SnapshotName);
                    }
                    else
                    {
                        serversBuilder.AppendLine(server.Address.FullAddress);
                    }
                }
                if (documendCommand.Filters == null)
                {
                    foreach (string filter in documendCommand.DocumentationFilters.GetFiltersList())
                    {
                        filtersBuilder.AppendLine(filter);
                    }
                }
                else
                {
                    foreach (string filter in documendCommand.Filters)
                    {
                        filtersBuilder.AppendLine(filter);
                    }
                }

                if (filtersBuilder.Length > 1)
                {
                    filtersBuilder = filtersBuilder.Remove(filtersBuilder.Length - 2, 2);
                }
                properties.Add(new Property("Filters", filtersBuilder.ToString(), false));
                filtersBuilder.Clear();
                // Data sources is a header row with an empty value. The indented Server(s) and
                // Snapshot(s) rows below it are added only when that group has at least one entry,
                // so a job with only snapshots shows no Server(s) row.
                properties.Add(new Property("Data sources", "", false));
                if (serversBuilder.Length > 0)
                {
                    serversBuilder = serversBuilder.Remove(serversBuilder.Length - 2, 2);
                    properties.Add(new Property("    Server(s)", serversBuilder.ToString(), false));
                }
                if (snapshotsBuilder.Length > 0)
                {
                    snapshotsBuilder = snapshotsBuilder.Remove(snapshotsBuilder.Length - 2, 2);
                    properties.Add(new Property("    Snapshot(s)", snapshotsBuilder.ToString(), false));
                }
            }
        }

        /// <summary>
        /// Server names are recovered by parsing each connection string with
        /// SqlConnectionStringBuilder and keeping its DataSource; a malformed string makes the
        /// constructor throw ArgumentException.
        /// </summary>
        private static void ExtractProperties(SnapshotCommand snapshotCommand, ref List<Property> properties)
        {
            if (snapshotCommand != null)
            {
                StringBuilder builder = new StringBuilder();
                StringBuilder sbServerConn = new StringBuilder();
                foreach (string sqlserver in snapshotCommand.ConnectionStrings)
                {
                    Microsoft.Data.SqlClient.SqlConnectionStringBuilder conn = new Microsoft.Data.SqlClient.SqlConnectionStringBuilder(sqlserver);
                    sbServerConn.AppendLine(conn.DataSource);
                }
                // This trim has no length check, so the command needs at least one connection
                // string for Remove to have two characters to drop.
                sbServerConn.Remove(sbServerConn.Length - 2, 2);
                properties.Add(new Property("Template name", snapshotCommand.TemplateName, false));
                properties.Add(new Property("Servers", sbServerConn.ToString(), false));
                foreach (string filter in snapshotCommand.FilterList)
                {
                    builder.AppendLine(filter);
                }
                properties.Add(new Property("Filters", builder.ToString(), false));
                builder.Clear();
            }
        }
    }
}
