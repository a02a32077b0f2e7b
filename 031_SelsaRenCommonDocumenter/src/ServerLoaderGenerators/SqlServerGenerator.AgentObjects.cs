/*
 * Renders SQL Server Agent objects and some server-level objects held by Loader into the document
 * as HTML tables. Each method walks one collection and, for every item, builds a two-column table:
 * a header row that carries the item's name as an h5 heading and the captions "Property" and
 * "Value", then one AddPropertyRow call per property. Items that can script themselves and return
 * at least one script line get a second, one-column table holding their SQL, rendered through
 * GetSqlScript. Four methods receive a name and print only the children of the Loader entries
 * whose Name equals it. All methods share the generator's style state, so each SaveStyle is paired
 * with a RestoreStyle.
 */
using System;
using System.Data;
using System.Linq;
using SelsaRen.Common.Documenter.Cleanup;
using SelsaRen.Common.Documenter.DataAccess;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.ExtendedPropertyEditor;
using TableGenerator = SelsaRen.Common.Documenter.Generators.TableGenerator;

using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
using SelsaRen.Common.ServerLoader;
using Microsoft.SqlServer.Server;
using Alert = SelsaRen.Common.ServerLoader.Alert;
using Certificate = SelsaRen.Common.ServerLoader.Certificate;
using Credential = SelsaRen.Common.ServerLoader.Credential;
using Database = SelsaRen.Common.ServerLoader.Database;
using Dimension = Microsoft.AnalysisServices.Dimension;
using Job = SelsaRen.Common.ServerLoader.Job;
using JobSchedule = SelsaRen.Common.ServerLoader.JobSchedule;
using LinkedServer = SelsaRen.Common.ServerLoader.LinkedServer;
using LinkedServerLogin = SelsaRen.Common.ServerLoader.LinkedServerLogin;
using Login = SelsaRen.Common.ServerLoader.Login;
using Operator = SelsaRen.Common.ServerLoader.Operator;
using ProxyAccount = SelsaRen.Common.ServerLoader.ProxyAccount;
using Server = Microsoft.SqlServer.Management.Smo.Server;
using ServerPermission = SelsaRen.Common.ServerLoader.ServerPermission;
using ServerRole = SelsaRen.Common.ServerLoader.ServerRole;
using TargetServer = SelsaRen.Common.ServerLoader.TargetServer;
using User = SelsaRen.Common.ServerLoader.User;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
    /// <summary>
    /// Class for generation of documentation for SQL Server collected objects
    /// </summary>
    internal partial class SqlServerGenerator : Generator
    {
        #region Private methods

        /// <summary>
        /// Generates alerts
        /// </summary>
        /// <param name="generator">Generator being used</param>
        private void GenerateAlerts(DocumentGenerator generator)
        {
            // The h4 heading is written once, before the loop and whatever the collection holds.
            // With no alerts the section is just this heading.
            generator.InsertHtml("<h4>Alerts</h4>");
            // Each alert gets its own property table and, when it can be scripted, its own SQL
            // table. Alerts appear in the order the JobServer.Alerts collection returns them.
            foreach (Alert a in Loader.JobServer.Alerts)
            {
                // The caption style is set before StartTable so that the table and its header row
                // begin in that style. The Save/Restore pair below returns to it after the
                // heading.
                generator.SetStyle(StyleTypes.TableCaption);

                // Two column descriptions with the value 50 give the Property and Value columns
                // equal widths. The separate description with 95 sets the width of the whole
                // table.
                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                              new WidthDescription(50, true) },
                                     new WidthDescription(95, true));

                // SaveStyle stores the caption style set above. The heading can then use the
                // Header style, and RestoreStyle brings the caption style back for the "Property"
                // and "Value" labels. Removing either call would leave the labels, or later
                // tables, in the wrong style.
                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The alert name is placed as an h5 heading before the first InsertCell, so it
                // goes into the document ahead of the header row's cells. The name is inserted
                // into the HTML as it is.
                generator.InsertHtml(string.Format("<h5>{0}</h5>", a.Name));
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                // EndRow closes the header row of two cells. Every row after it comes from
                // AddPropertyRow.
                generator.EndRow();

                // Switching to the Table style here makes every AddPropertyRow below use the body
                // style and not the caption style.
                generator.SetStyle(StyleTypes.Table);

                // Each AddPropertyRow call adds one row: the label in the first column and the
                // text in the second. Non-string values are turned into text with their own
                // ToString, so enums, numbers and dates appear in whatever form that method gives.
                // String properties are passed as they are.
                AddPropertyRow(generator, "Alert type", a.AlertType.ToString());
                AddPropertyRow(generator, "Category name", a.CategoryName);
                AddPropertyRow(generator, "Count reset date", a.CountResetDate.ToString());
                AddPropertyRow(generator, "Database", a.DatabaseName);
                AddPropertyRow(generator, "Dealy etween responses", a.DelayBetweenResponses.ToString());
                AddPropertyRow(generator, "Event description keyword", a.EventDescriptionKeyword);
                AddPropertyRow(generator, "Event source", a.EventSource);
                AddPropertyRow(generator, "Has notification", a.HasNotification.ToString());
                AddPropertyRow(generator, "ID", a.ID.ToString());
                AddPropertyRow(generator, "Include event description", a.IncludeEventDescription.ToString());
                AddPropertyRow(generator, "Is enabled", a.IsEnabled.ToString());
                AddPropertyRow(generator, "Job ID", a.JobID.ToString());
                AddPropertyRow(generator, "Job name", a.JobName);
                AddPropertyRow(generator, "Last occurrence date", a.LastOccurrenceDate.ToString());
                AddPropertyRow(generator, "Last response date", a.LastResponseDate.ToString());
                AddPropertyRow(generator, "Message ID", a.MessageID.ToString());
                AddPropertyRow(generator, "Notification message", a.NotificationMessage);
                AddPropertyRow(generator, "Occurrence count", a.OccurrenceCount.ToString());
                AddPropertyRow(generator, "Performace condition", a.PerformanceCondition);
                AddPropertyRow(generator, "Severity", a.Severity.ToString());
                AddPropertyRow(generator, "Wmi event namespace", a.WmiEventNamespace);
                AddPropertyRow(generator, "Wmi event query", a.WmiEventQuery);

                // The property table must be closed before the SQL table starts, because the
                // script goes into a separate one-column table and not into another row.
                generator.EndTable();

                // Script() is asked for its lines. When it returns none, no SQL section is written
                // and the next alert's table follows directly.
                if (a.Script().Count > 0)
                {
                    // The break separates the property table from the SQL table that follows.
                    generator.InsertLineBreak();

                    generator.SetStyle(StyleTypes.TableCaption);
                    // This table has one column, with the value 100, inside the same overall width
                    // of 95 as the property table, so the two tables line up.
                    generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    // This uses the same save/restore pattern as the property table: Header style
                    // for the inserted cell, then the caption style again for the "SQL code"
                    // label.
                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");

                    // This row holds only the "SQL code" caption. The script goes into the next
                    // row, written in the Table style.
                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    // The script lines are joined with Environment.NewLine into one text. For
                    // example, the two lines "A" and "B" become "A", a newline and "B".
                    // GetSqlScript turns that text into HTML with inline styles, and the HTML goes
                    // into the single body cell. Cast<string> throws if the script collection
                    // holds a non-string element.
                    generator.InsertHtml(GetSqlScript(generator,
                        string.Join(Environment.NewLine, a.Script().Cast<string>().ToList()),
                        ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                    generator.EndRow();

                    generator.EndTable();

                    // The trailing break keeps the next alert's property table from sitting
                    // directly under this SQL table.
                    generator.InsertLineBreak();
                }
            }
        }

        /// <summary>
        /// Generates jobs
        /// </summary>
        /// <param name="generator">Generator being used</param>
        private void GenerateJobs(DocumentGenerator generator)
        {
            // The jobs section heading is written even when the JobServer has no jobs.
            generator.InsertHtml("<h4>Jobs</h4>");
            // Jobs use the same layout as alerts: a named property table, then an optional SQL
            // table. They appear in the order of JobServer.Jobs.
            foreach (Job j in Loader.JobServer.Jobs)
            {
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                              new WidthDescription(50, true) },
                                     new WidthDescription(95, true));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The job name becomes the h5 heading. The Header style is active only for this
                // insert and the first cell, because RestoreStyle follows.
                generator.InsertHtml(string.Format("<h5>{0}</h5>", j.Name));
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                // Category is a string and is written as is. CategoryID and CategoryType below go
                // through ToString.
                AddPropertyRow(generator, "Category", j.Category);
                AddPropertyRow(generator, "Category ID", j.CategoryID.ToString());
                AddPropertyRow(generator, "Category type", j.CategoryType.ToString());
                AddPropertyRow(generator, "Current run retry attempt", j.CurrentRunRetryAttempt.ToString());
                AddPropertyRow(generator, "Current run status", j.CurrentRunStatus.ToString());
                // CurrentRunStep is passed without conversion, unlike the other current-run
                // values, which are turned into text.
                AddPropertyRow(generator, "Current run step", j.CurrentRunStep);
                AddPropertyRow(generator, "Date created", j.DateCreated.ToString());
                AddPropertyRow(generator, "Date last modified", j.DateLastModified.ToString());
                AddPropertyRow(generator, "Delete level", j.DeleteLevel.ToString());
                AddPropertyRow(generator, "Description", j.Description);
                AddPropertyRow(generator, "Email level", j.EmailLevel.ToString());
                AddPropertyRow(generator, "Event log level", j.EventLogLevel.ToString());
                AddPropertyRow(generator, "Has schedule", j.HasSchedule.ToString());
                AddPropertyRow(generator, "Has server", j.HasServer.ToString());
                AddPropertyRow(generator, "Has step", j.HasStep.ToString());
                AddPropertyRow(generator, "Is enabled", j.IsEnabled.ToString());
                AddPropertyRow(generator, "Job ID", j.JobID.ToString());
                AddPropertyRow(generator, "Job type", j.JobType.ToString());
                AddPropertyRow(generator, "Last run date", j.LastRunDate.ToString());
                AddPropertyRow(generator, "Last run outcome", j.LastRunOutcome.ToString());
                AddPropertyRow(generator, "Net send level", j.NetSendLevel.ToString());
                AddPropertyRow(generator, "Next run date", j.NextRunDate.ToString());
                AddPropertyRow(generator, "Next run schedule ID", j.NextRunScheduleID.ToString());
                // The operator names for email, net send and page are written as plain strings.
                // Nothing here links them to the Operators section.
                AddPropertyRow(generator, "Operator to email", j.OperatorToEmail);
                AddPropertyRow(generator, "Operator to net send", j.OperatorToNetSend);
                AddPropertyRow(generator, "Operator to page", j.OperatorToPage);
                AddPropertyRow(generator, "Originating server", j.OriginatingServer);
                AddPropertyRow(generator, "Owner login name", j.OwnerLoginName);
                AddPropertyRow(generator, "Page level", j.PageLevel.ToString());
                AddPropertyRow(generator, "Start step ID", j.StartStepID.ToString());
                AddPropertyRow(generator, "Version number", j.VersionNumber.ToString());

                generator.EndTable();

                // The SQL table for a job is built only when Script() returns at least one line.
                // Otherwise the property table is the job's whole output.
                if (j.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");

                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    // All script lines of the job are joined into one newline-separated text and
                    // rendered as inline-styled HTML in a single cell, just as for alerts.
                    generator.InsertHtml(GetSqlScript(generator,
                        string.Join(Environment.NewLine, j.Script().Cast<string>().ToList()),
                        ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                    generator.EndRow();

                    generator.EndTable();

                    // The break after the SQL table separates this job from the next.
                    generator.InsertLineBreak();
                }
            }
        }

        /// <summary>
        /// Generates linked server logins
        /// </summary>
        /// <param name="generator">Generator being used</param>
        /// <param name="linkSrvCollationName">Name of linked server</param>
        private void GenerateLinkedServerLogins(DocumentGenerator generator, string linkSrvCollationName)
        {
            // Every linked server in Loader is scanned, and nothing stops the loop at the first
            // match. If two entries share the name, the logins of both are written. If none match,
            // nothing is written, because this method writes no section heading of its own.
            foreach (LinkedServer ls in Loader.LinkedServers)
            {
                // String == compares ordinally and is case-sensitive, so "SRV" does not match
                // "srv". The parameter is compared with the linked server's Name.
                if (ls.Name == linkSrvCollationName)
                {
                    // Each login of the matching linked server gets one property table, and an SQL
                    // table when it can be scripted.
                    foreach (LinkedServerLogin lsl in ls.LinkedServerLogins)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                                      new WidthDescription(50, true) },
                                             new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The login's name is the h5 heading of its table.
                        generator.InsertHtml(string.Format("<h5>{0}</h5>", lsl.Name));
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        // Only three properties are listed for a login. RemoteUser goes in as a
                        // string, while DateLastModified and Impersonate are turned into text.
                        AddPropertyRow(generator, "Remote user", lsl.RemoteUser);
                        AddPropertyRow(generator, "Date last modified", lsl.DateLastModified.ToString());
                        AddPropertyRow(generator, "Impersonate", lsl.Impersonate.ToString());

                        generator.EndTable();

                        // A login without script lines ends after its property table.
                        if (lsl.Script().Count > 0)
                        {
                            generator.InsertLineBreak();

                            generator.SetStyle(StyleTypes.TableCaption);
                            generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);

                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write("SQL code");

                            generator.EndRow();
                            generator.SetStyle(StyleTypes.Table);

                            generator.InsertCell();
                            // The login's script lines are joined with newlines and rendered
                            // through GetSqlScript into one cell.
                            generator.InsertHtml(GetSqlScript(generator,
                                string.Join(Environment.NewLine, lsl.Script().Cast<string>().ToList()),
                                ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                            generator.EndRow();

                            generator.EndTable();

                            generator.InsertLineBreak();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates operators
        /// </summary>
        /// <param name="generator">Generator being used</param>
        private void GenerateOperators(DocumentGenerator generator)
        {
            // The operators section heading is written unconditionally.
            generator.InsertHtml("<h4>Operators</h4>");
            // Each operator in JobServer.Operators becomes its own property table, in collection
            // order.
            foreach (Operator o in Loader.JobServer.Operators)
            {
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                              new WidthDescription(50, true) },
                                     new WidthDescription(95, true));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The operator name is written as the h5 heading inside the Header style, and the
                // caption style comes back right after the first cell.
                generator.InsertHtml(string.Format("<h5>{0}</h5>", o.Name));
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                AddPropertyRow(generator, "Category name", o.CategoryName);
                AddPropertyRow(generator, "Email address", o.EmailAddress);
                // This Enabled property is labelled "Enabled", while the other sections use "Is
                // enabled" for their flag.
                AddPropertyRow(generator, "Enabled", o.Enabled.ToString());
                AddPropertyRow(generator, "ID", o.ID.ToString());
                AddPropertyRow(generator, "Last email date", o.LastEmailDate.ToString());
                AddPropertyRow(generator, "Last net send date", o.LastNetSendDate.ToString());
                AddPropertyRow(generator, "Last pager date", o.LastPagerDate.ToString());
                // The net send and pager addresses are passed as strings, while PagerDays and the
                // pager times below are turned into text with ToString.
                AddPropertyRow(generator, "Net send address", o.NetSendAddress);
                AddPropertyRow(generator, "Pager address", o.PagerAddress);
                AddPropertyRow(generator, "Pager days", o.PagerDays.ToString());
                // The pager end time comes before its start time in each of the three day groups,
                // so the table shows the rows in that order.
                AddPropertyRow(generator, "Saturday pager end time", o.SaturdayPagerEndTime.ToString());
                AddPropertyRow(generator, "Saturday pager start time", o.SaturdayPagerStartTime.ToString());
                AddPropertyRow(generator, "Sunday pager end time", o.SundayPagerEndTime.ToString());
                AddPropertyRow(generator, "Sunday pager start time", o.SundayPagerStartTime.ToString());
                AddPropertyRow(generator, "Weekday pager end time", o.WeekdayPagerEndTime.ToString());
                AddPropertyRow(generator, "Weekday pager start time", o.WeekdayPagerStartTime.ToString());

                generator.EndTable();

                // The operator's SQL table is added only when Script() returns at least one line.
                if (o.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");

                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    // The operator's script lines are joined with Environment.NewLine and rendered
                    // as inline-styled HTML in one cell.
                    generator.InsertHtml(GetSqlScript(generator,
                        string.Join(Environment.NewLine, o.Script().Cast<string>().ToList()),
                        ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                    generator.EndRow();

                    generator.EndTable();

                    generator.InsertLineBreak();
                }
            }
        }

        /// <summary>
        /// Generates permissions
        /// </summary>
        /// <param name="generator">Generator being used</param>
        /// <param name="name">Role name</param>
        private void GeneratePermissions(DocumentGenerator generator, string name)
        {
            // Every server role in Loader is checked against the given name. Roles that do not
            // match write nothing, so an unknown name produces no output at all.
            foreach (ServerRole r in Loader.Roles)
            {
                // Ordinal, case-sensitive equality picks the role whose permissions are listed.
                if (r.Name == name)
                {
                    // Each permission gets a three-row property table. Unlike most sections, there
                    // is no SQL table here.
                    foreach (ServerPermission sp in r.Permissions)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                                      new WidthDescription(50, true) },
                                             new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The permission's Name becomes the h5 heading for its table.
                        generator.InsertHtml(string.Format("<h5>{0}</h5>", sp.Name));
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        // Type, State and StateDescription are passed straight to AddPropertyRow
                        // with no conversion.
                        AddPropertyRow(generator, "Type", sp.Type);
                        AddPropertyRow(generator, "State", sp.State);
                        AddPropertyRow(generator, "State description", sp.StateDescription);

                        // The table is closed right after the three rows, with no line break
                        // before the next permission's table.
                        generator.EndTable();
                    }
                }
            }
        }

        /// <summary>
        /// Generates credentials
        /// </summary>
        /// <param name="generator">Generator being used</param>
        /// <param name="name">Login name</param>
        private void GenerateCredentials(DocumentGenerator generator, string name)
        {
            // All logins are scanned for the given name. Each match writes its credentials, and no
            // match writes nothing.
            foreach (Login l in Loader.Logins)
            {
                if (l.Name == name)
                {
                    // Every credential of the matching login gets its own property table, without
                    // a script section.
                    foreach (Credential c in l.Credentials)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                                      new WidthDescription(50, true) },
                                             new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The credential's Name is written as the h5 heading, inside the Header
                        // style.
                        generator.InsertHtml(string.Format("<h5>{0}</h5>", c.Name));
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        // The dates, ID and MappedClassType go through ToString, while Identity
                        // and ProviderName are written as stored.
                        AddPropertyRow(generator, "Create date", c.CreateDate.ToString());
                        AddPropertyRow(generator, "Date last modified", c.DateLastModified.ToString());
                        AddPropertyRow(generator, "ID", c.ID.ToString());
                        AddPropertyRow(generator, "Identity", c.Identity);
                        AddPropertyRow(generator, "Mapped class type", c.MappedClassType.ToString());
                        AddPropertyRow(generator, "Provider name", c.ProviderName);

                        generator.EndTable();
                    }
                }
            }
        }

        /// <summary>
        /// Generates roles
        /// </summary>
        /// <param name="generator">Generator being used</param>
        /// <param name="name">Login name</param>
        private void GenerateRoles(DocumentGenerator generator, string name)
        {
            // The logins are scanned for the given name, here to list the server roles attached to
            // that login and not its credentials.
            foreach (Login l in Loader.Logins)
            {
                if (l.Name == name)
                {
                    // Each role of the login gets a property table and, when it can be scripted, a
                    // SQL table.
                    foreach (ServerRole sr in l.Roles)
                    {
                        generator.SetStyle(StyleTypes.TableCaption);

                        generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                                      new WidthDescription(50, true) },
                                             new WidthDescription(95, true));

                        generator.SaveStyle();
                        generator.SetStyle(StyleTypes.Header);
                        // The role's name is used as the h5 heading for its table.
                        generator.InsertHtml(string.Format("<h5>{0}</h5>", sr.Name));
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("Property");
                        generator.InsertCell();
                        generator.Write("Value");
                        generator.EndRow();

                        generator.SetStyle(StyleTypes.Table);

                        AddPropertyRow(generator, "Date created", sr.DateCreated.ToString());
                        // The row is labelled "Date last modified" but reads the role's
                        // DateModified property.
                        AddPropertyRow(generator, "Date last modified", sr.DateModified.ToString());
                        AddPropertyRow(generator, "ID", sr.ID.ToString());
                        AddPropertyRow(generator, "Is fixed role", sr.IsFixedRole.ToString());
                        AddPropertyRow(generator, "Owner", sr.Owner);

                        generator.EndTable();

                        // A role adds a SQL table only when Script() returns at least one line.
                        if (sr.Script().Count > 0)
                        {
                            generator.InsertLineBreak();

                            generator.SetStyle(StyleTypes.TableCaption);
                            generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                            generator.SaveStyle();
                            generator.SetStyle(StyleTypes.Header);

                            generator.InsertCell();
                            generator.RestoreStyle();
                            generator.Write("SQL code");

                            generator.EndRow();
                            generator.SetStyle(StyleTypes.Table);

                            generator.InsertCell();
                            // The role's script lines are joined with newlines and rendered
                            // through GetSqlScript as inline-styled HTML into one cell.
                            generator.InsertHtml(GetSqlScript(generator,
                                string.Join(Environment.NewLine, sr.Script().Cast<string>().ToList()),
                                ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                            generator.EndRow();

                            generator.EndTable();

                            generator.InsertLineBreak();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generate proxy accounts
        /// </summary>
        /// <param name="generator">Generator being used</param>
        private void GenerateProxyAccounts(DocumentGenerator generator)
        {
            // The proxy accounts section heading is written even when there are no proxy accounts.
            generator.InsertHtml("<h4>Proxy accounts</h4>");
            // Each proxy account gets a property table only. No script is requested for it.
            foreach (ProxyAccount pa in Loader.JobServer.ProxyAccounts)
            {
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                              new WidthDescription(50, true) },
                                     new WidthDescription(95, true));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The proxy account name is the h5 heading, written while the Header style is
                // active.
                generator.InsertHtml(string.Format("<h5>{0}</h5>", pa.Name));
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                // The credential is shown through its ID, identity and name as three separate
                // rows. CredentialID is converted with ToString, and the other two are strings.
                AddPropertyRow(generator, "Credential ID", pa.CredentialID.ToString());
                AddPropertyRow(generator, "Credential identity", pa.CredentialIdentity);
                AddPropertyRow(generator, "Credential name", pa.CredentialName);
                AddPropertyRow(generator, "Description", pa.Description);
                AddPropertyRow(generator, "ID", pa.ID.ToString());
                AddPropertyRow(generator, "Is enabled", pa.IsEnabled.ToString());

                // Without a script section, each proxy account ends when its property table
                // closes.
                generator.EndTable();
            }
        }

        /// <summary>
        /// Generate shared schedules
        /// </summary>
        /// <param name="generator">Generator being used</param>
        private void GenerateSharedSchedules(DocumentGenerator generator)
        {
            // The shared schedules heading is written unconditionally.
            generator.InsertHtml("<h4>Shared schedules</h4>");
            // Each schedule in JobServer.SharedSchedules is rendered as a named property table,
            // followed by a SQL table when it can be scripted.
            foreach (JobSchedule ss in Loader.JobServer.SharedSchedules)
            {
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                              new WidthDescription(50, true) },
                                     new WidthDescription(95, true));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The schedule's name becomes the h5 heading for its table.
                generator.InsertHtml(string.Format("<h5>{0}</h5>", ss.Name));
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                // Every schedule property except the name is a non-string value turned into text
                // with ToString. The active window comes first, then the frequency settings.
                AddPropertyRow(generator, "Active end date", ss.ActiveEndDate.ToString());
                AddPropertyRow(generator, "Active end time of day", ss.ActiveEndTimeOfDay.ToString());
                AddPropertyRow(generator, "Active start date", ss.ActiveStartDate.ToString());
                AddPropertyRow(generator, "Active start time of day", ss.ActiveStartTimeOfDay.ToString());
                AddPropertyRow(generator, "Date created", ss.DateCreated.ToString());
                AddPropertyRow(generator, "Frequency interval", ss.FrequencyInterval.ToString());
                AddPropertyRow(generator, "Frequency recurrence factor", ss.FrequencyRecurrenceFactor.ToString());
                AddPropertyRow(generator, "Frequency relative intervals", ss.FrequencyRelativeIntervals.ToString());
                AddPropertyRow(generator, "Frequency sub day interval", ss.FrequencySubDayInterval.ToString());
                AddPropertyRow(generator, "Frequency sub day types", ss.FrequencySubDayTypes.ToString());
                AddPropertyRow(generator, "Frequency types", ss.FrequencyTypes.ToString());
                AddPropertyRow(generator, "ID", ss.ID.ToString());
                AddPropertyRow(generator, "Is enabled", ss.IsEnabled.ToString());
                // JobCount is shown as text, with no list of the jobs that use the schedule.
                AddPropertyRow(generator, "Job count", ss.JobCount.ToString());
                AddPropertyRow(generator, "Schedule uid", ss.ScheduleUid.ToString());

                generator.EndTable();

                // The SQL table for a schedule appears only when Script() returns at least one
                // line.
                if (ss.Script().Count > 0)
                {
                    generator.InsertLineBreak();

                    generator.SetStyle(StyleTypes.TableCaption);
                    generator.StartTable(new[] { new WidthDescription(100, true) }, new WidthDescription(95, true));

                    generator.SaveStyle();
                    generator.SetStyle(StyleTypes.Header);

                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");

                    generator.EndRow();
                    generator.SetStyle(StyleTypes.Table);

                    generator.InsertCell();
                    // The schedule's script lines are joined with Environment.NewLine and rendered
                    // into a single cell through GetSqlScript.
                    generator.InsertHtml(GetSqlScript(generator,
                        string.Join(Environment.NewLine, ss.Script().Cast<string>().ToList()),
                        ActiproSoftware.SyntaxEditor.HtmlExportType.InlineStyles));
                    generator.EndRow();

                    generator.EndTable();

                    generator.InsertLineBreak();
                }
            }
        }

        /// <summary>
        /// Generate target servers
        /// </summary>
        /// <param name="generator">Generator being used</param>
        private void GenerateTargetServers(DocumentGenerator generator)
        {
            // The target servers heading is written even when the collection is empty.
            generator.InsertHtml("<h4>Target servers</h4>");
            // Each target server gets a property table only. No script is requested for it.
            foreach (TargetServer ts in Loader.JobServer.TargetServers)
            {
                generator.SetStyle(StyleTypes.TableCaption);

                generator.StartTable(new WidthDescription[] { new WidthDescription(50, true),
                                                              new WidthDescription(50, true) },
                                     new WidthDescription(95, true));

                generator.SaveStyle();
                generator.SetStyle(StyleTypes.Header);
                // The target server's name is written as the h5 heading, in the Header style.
                generator.InsertHtml(string.Format("<h5>{0}</h5>", ts.Name));
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();

                generator.SetStyle(StyleTypes.Table);

                // Location is the only string property here. The dates, numbers and status values
                // are turned into text with ToString.
                AddPropertyRow(generator, "Enlist date", ts.EnlistDate.ToString());
                AddPropertyRow(generator, "ID", ts.ID.ToString());
                AddPropertyRow(generator, "Last poll date", ts.LastPollDate.ToString());
                AddPropertyRow(generator, "Local time", ts.LocalTime.ToString());
                AddPropertyRow(generator, "Location", ts.Location);
                AddPropertyRow(generator, "Pending istructions", ts.PendingInstructions.ToString());
                AddPropertyRow(generator, "Polling interval", ts.PollingInterval.ToString());
                AddPropertyRow(generator, "Status", ts.Status.ToString());
                AddPropertyRow(generator, "Time zone adjusment", ts.TimeZoneAdjustment.ToString());

                // Closing the table ends this server's output, and the next target server's table
                // begins directly after it.
                generator.EndTable();
            }
        }
        #endregion
    }
}
