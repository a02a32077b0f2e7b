/*
 * Writes the SQL Server part of a generated document: a server heading and overview table, then a
 * fixed sequence of sections, each written only when the loaded data exists and the settings or
 * object-type filter allow it. Generate drives everything through the shared DocumentGenerator,
 * which holds the current style and the open table. Every table therefore follows one call order:
 * SetStyle, StartTable, caption cells, EndRow, body rows, EndTable. AddPropertyRow supplies the
 * two-column body rows of the detail tables. The three availability group helpers each take a
 * group name and write nested h5 tables for that group's databases, listeners or replicas.
 * Progress is reported as 24 partial steps: one per section plus a final one.
 */
using System.Linq;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Logging;
using ServerLoader = SelsaRen.Common.ServerLoader.Loader;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
    /// <summary>
    /// SQL Server generator
    /// </summary>
    internal partial class SqlServerGenerator : Generator
    {
        /// <summary>
        /// Reads the loader through Server on every access, so it always follows the current Server
        /// value; while Server is unset, any use throws NullReferenceException.
        /// </summary>
        private global::SelsaRen.Common.ServerLoader.Loader Loader => Server.Loader;

        /// <summary>
        /// SQL Server
        /// </summary>
        public ServerLoaderDatasource Server { get; set; }

        /// <summary>
        /// Generates SQL server documentation
        /// </summary>
        /// <param name="generator">Document generator</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Called first, ahead of every Loader read in this method, including the name used by
            // the log line and heading just below.
            Server.InitializeDatasource(generator);
            Logger.Info("SQL server '{0}' generation started", Loader.Name);
            ServerLoggerInfo();

            // h1 marks the server and h2 its main parts; the sections further down use h3, h4 and
            // h5 for deeper levels.
            generator.InsertHtml("<h1>Server: " + Loader.Name + "</h1>");
            generator.InsertHtml("<h2>Server overview</h2>");

            generator.SetStyle(Helpers.StyleTypes.TableCaption);
            // Two equal columns of 50 inside a table of width 95; every two-column table in this
            // file uses the same widths.
            generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(50), new Helpers.WidthDescription(50) }, new Helpers.WidthDescription(95));
            // SaveStyle before InsertCell and RestoreStyle after it bracket the cell creation, so
            // the style active before the cell opened is back in place when the caption text is
            // written; every table here repeats this order.
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Name");
            generator.InsertCell();
            generator.Write("Server version");
            generator.EndRow();
            // The caption row has to be ended before the body style is set for the data row.
            generator.SetStyle(Helpers.StyleTypes.Table);

            generator.SaveStyle();
            generator.SetStyle(Helpers.StyleTypes.Table);
            generator.InsertCell();
            generator.RestoreStyle();
            // With NetName set, the name cell shows "NetName/ServiceName", so NetName HOST and
            // ServiceName SQL1 give HOST/SQL1; otherwise it shows only ServiceName, or an empty
            // string when Information itself is null, so the row is complete either way.
            if (!string.IsNullOrEmpty(Loader.Information?.NetName))
                generator.InsertHyperlink(Loader.Information.NetName + "/" + Loader.Information.ServiceName);
            else
                generator.InsertHyperlink(Loader.Information?.ServiceName ?? string.Empty);
            generator.InsertCell();
            // The version cell follows the same rule: Product P with VersionString 1.2 gives "P
            // 1.2", otherwise just VersionString, or empty when Information is null.
            if (!string.IsNullOrEmpty(Loader.Information?.Product))
                generator.InsertHyperlink(Loader.Information.Product + " " + Loader.Information.VersionString);
            else
                generator.InsertHyperlink(Loader.Information?.VersionString ?? string.Empty);

            generator.EndRow();
            // The overview table is closed before the progress steps start, because each section
            // opens its own tables.
            generator.EndTable();

            // Declares 24 progress steps, equal to the NextPartial calls below: four server-level
            // sections, nineteen object sections and one final call. The count and the calls must
            // stay equal for the reported total to match.
            Classes.StatusReporting.Progress.Status.InitPartial(24);

            #region Server information

            // Server-level sections need both the loaded data and the matching boolean flag on
            // Server; they are not tested against the object-type filter used further down.
            if (Loader.Information != null && Server.Information)
                DocumentInformation(generator);
            // NextPartial runs whether or not the section was written, so progress advances by
            // exactly one per section.
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented information");

            #endregion Server information

            #region Server settings

            // Settings follow the same rule as information: a null Settings object or a cleared
            // flag skips the section.
            if (Loader.Settings != null && Server.Settings)
                DocumentSettings(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented settings");

            #endregion Server settings

            #region Server configuration

            if (Loader.Configuration != null && Server.Configuration)
                DocumentConfiguration(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented configuration");

            #endregion Server configuration

            #region User settings

            // User options close the server-level part; everything after the next heading is
            // object documentation.
            if (Loader.UserOptions != null && Server.UserOptions)
                DocumentUserSettings(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented user options");

            #endregion User settings

            // All object sections below share this one heading and appear in the fixed order of
            // the checks that follow.
            generator.InsertHtml("<h2>Server objects</h2>");

            #region All SQL Server objects

            #region Audits

            // Collection sections need a non-null, non-empty collection and a filter that accepts
            // the object type; an empty list writes no heading at all. DocumentAudits then filters
            // individual audits by name as well.
            if (Loader.Audits != null && Loader.Audits.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.Audit))
                DocumentAudits(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented audits");

            #endregion Audits

            #region Availability groups

            // Availability groups pass the same null, empty and type test; the helpers further
            // down take a group name and write that group's nested details.
            if (Loader.AvailabilityGroups != null && Loader.AvailabilityGroups.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.AvailabilityGroup))
                DocumentAvailabilityGroups(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented availability groups");

            #endregion Availability groups

            #region Backup devices

            if (Loader.BackupDevices != null && Loader.BackupDevices.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.SqlServerEngineBackupDevice))
                DocumentBackupDevices(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented backup devices");

            #endregion Backup devices

            #region Credentials

            if (Loader.Credentials != null && Loader.Credentials.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.SqlServerEngineCredential))
                DocumentCredentials(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented credentials");

            #endregion Credentials

            #region Cryptographic providers

            if (Loader.CryptographicProviders != null && Loader.CryptographicProviders.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.CryptographicProvider))
                DocumentCryptographicProviders(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented cryptographic providers");

            #endregion Cryptographic providers

            #region Mail

            // Mail, the full text service, the service master key and the job server are single
            // objects, so only null is checked, not emptiness.
            if (Loader.Mail != null && generator.Filter.IsAnalyzedType(Internal.ObjectType.DatabaseMail))
                DocumentDatabaseMail(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented database mail");

            #endregion Mail

            #region Databases

            // As with every section, a failed test skips the section entirely but still counts its
            // progress step.
            if (Loader.Databases != null && Loader.Databases.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.Database))
                DocumentDatabases(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented databases");

            #endregion Databases

            #region EndPoints

            if (Loader.Endpoints != null && Loader.Endpoints.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.EndPoint))
                DocumentEndpoints(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented end points");

            #endregion EndPoints

            #region Full text service

            if (Loader.FullTextService != null && generator.Filter.IsAnalyzedType(Internal.ObjectType.FullTextService))
                DocumentFullTextService(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented full text service");

            #endregion Full text service

            #region Languages

            if (Loader.Languages != null && Loader.Languages.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.Language))
                DocumentLanguages(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented languages");

            #endregion Languages

            #region Linked servers

            if (Loader.LinkedServers != null && Loader.LinkedServers.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.SqlServerEngineLinkedServer))
                DocumentLinkedServers(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented linked servers");

            #endregion Linked servers

            #region Server audit specifications

            if (Loader.ServerAuditSpecifications != null && Loader.ServerAuditSpecifications.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.ServerAuditSpecification))
                DocumentServerAuditSpecifications(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented server audit specifications");

            #endregion Server audit specifications

            #region Logins

            if (Loader.Logins != null && Loader.Logins.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.SqlServerEngineLogin))
                DocumentServerLogins(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented logins");

            #endregion Logins

            #region Roles

            if (Loader.Roles != null && Loader.Roles.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.SqlServerEngineServerRole))
                DocumentServerRoles(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented roles");

            #endregion Roles

            #region Triggers

            if (Loader.Triggers != null && Loader.Triggers.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.Trigger))
                DocumentServerTriggers(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented server trigger");

            #endregion Triggers

            #region Service master key

            if (Loader.ServiceMasterKey != null && generator.Filter.IsAnalyzedType(Internal.ObjectType.ServiceMasterKey))
                DocumentServiceMasterKey(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented service master key");

            #endregion Service master key

            #region Jobs

            // The agent section is keyed on JobServer but filtered by the SqlAgent object type.
            if (Loader.JobServer != null && generator.Filter.IsAnalyzedType(Internal.ObjectType.SqlAgent))
                DocumentSqlAgent(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented sql agent");

            #endregion Jobs

            #region System data types

            if (Loader.SystemDataTypes != null && Loader.SystemDataTypes.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.SystemDataType))
                DocumentSystemDataTypes(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented system data types");

            #endregion System data types

            #region UserDefined messages

            if (Loader.UserDefinedMessages != null && Loader.UserDefinedMessages.Any() && generator.Filter.IsAnalyzedType(Internal.ObjectType.UserDefinedMessage))
                DocumentUserDefinedMessages(generator);
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented user defined messages");

            #endregion UserDefined messages

            #endregion All SQL Server objects

            // The last of the 24 steps, labelled with the server name.
            Classes.StatusReporting.Progress.Status.NextPartial(true, "Documented SQL Server: " + Loader.Name);
            Logger.Info("SQL server generation finished");
        }

        /// <summary>
        /// Writes one two-cell body row; the caller must already have an open table with the body
        /// style set. Values are written as given, so callers convert non-string properties with
        /// ToString first.
        /// </summary>
        private static void AddPropertyRow(DocumentGenerator generator, string property, string value)
        {
            generator.InsertCell();
            generator.Write(property);

            generator.InsertCell();
            generator.Write(value);

            generator.EndRow();
        }

        /// <summary> Documents all audits </summary>
        private void DocumentAudits(DocumentGenerator generator)
        {
            // h3 places the audits under the h2 "Server objects" heading.
            generator.InsertHtml("<h3>Audits</h3>");

            #region Audits table

            generator.SetStyle(Helpers.StyleTypes.TableCaption);
            // The summary table lists each audit's name and ID; full properties follow in separate
            // tables per audit.
            generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(50), new Helpers.WidthDescription(50) },
                                 new Helpers.WidthDescription(95));
            generator.SaveStyle();
            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Audit name");
            generator.InsertCell();
            generator.Write("ID");
            generator.EndRow();

            generator.SetStyle(Helpers.StyleTypes.Table);
            // audits is a deferred query. Both foreach loops below re-run it and call the name
            // filter again for every audit, so the summary and the detail tables list the same
            // audits only while the filter and Loader.Audits give the same answers on both passes.
            var audits = Loader.Audits.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, Internal.ObjectType.Audit, x.Name));
            foreach (var audit in audits)
            {
                generator.InsertCell();
                generator.InsertHyperlink(audit.Name);
                generator.InsertCell();
                // Concatenating with an empty string turns ID into a string for InsertHyperlink.
                generator.InsertHyperlink(audit.ID + "");
                generator.EndRow();
            }
            // The summary table is closed before the detail tables, each of which opens its own.
            generator.EndTable();

            #endregion Audits table

            // Second pass: one property table per audit, then its optional SQL script and its
            // server audit specifications.
            foreach (var audit in audits)
            {
                generator.SetStyle(Helpers.StyleTypes.TableCaption);
                generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(50), new Helpers.WidthDescription(50) },
                                     new Helpers.WidthDescription(95));
                generator.SaveStyle();
                generator.SetStyle(Helpers.StyleTypes.Header);
                // The h4 heading is inserted after StartTable while the Header style is active;
                // RestoreStyle then brings back the caption style for the Property/Value caption
                // cells.
                generator.InsertHtml("<h4>" + audit.Name + "</h4>");
                generator.InsertCell();
                generator.RestoreStyle();
                generator.Write("Property");
                generator.InsertCell();
                generator.Write("Value");
                generator.EndRow();
                generator.SetStyle(Helpers.StyleTypes.Table);

                // Non-string properties are converted with ToString, so the text shown is whatever
                // each type's default formatting produces.
                AddPropertyRow(generator, "Create date", audit.CreateDate.ToString());
                AddPropertyRow(generator, "Date last modified", audit.DateLastModified.ToString());
                AddPropertyRow(generator, "Destination type", audit.DestinationType.ToString());
                AddPropertyRow(generator, "Enabled", audit.Enabled.ToString());
                // FileName, FilePath and Filter go in unconverted because they are already
                // strings; their values reach Write unchanged.
                AddPropertyRow(generator, "File name", audit.FileName);
                AddPropertyRow(generator, "File path", audit.FilePath);
                AddPropertyRow(generator, "Filter", audit.Filter);
                AddPropertyRow(generator, "Guid", audit.Guid.ToString());
                AddPropertyRow(generator, "ID", audit.ID.ToString());
                AddPropertyRow(generator, "Maximum file size", audit.MaximumFileSize.ToString());
                AddPropertyRow(generator, "Maximum file size unit", audit.MaximumFileSizeUnit.ToString());
                AddPropertyRow(generator, "Maximum files", audit.MaximumFiles.ToString());
                AddPropertyRow(generator, "Maximum rollover files", audit.MaximumRolloverFiles.ToString());
                AddPropertyRow(generator, "On failure", audit.OnFailure.ToString());
                AddPropertyRow(generator, "Queue delay", audit.QueueDelay.ToString());
                AddPropertyRow(generator, "Reserve disk space", audit.ReserveDiskSpace.ToString());

                // The property table is closed before the optional script table, because each
                // StartTable pairs with its own EndTable.
                generator.EndTable();

                // Script() is called here for the count and again below for the text; no SQL table
                // is written when it returns no lines.
                if (audit.Script().Count > 0)
                {
                    generator.InsertLineBreak();
                    generator.SetStyle(Helpers.StyleTypes.TableCaption);
                    // A single full-width column holds the whole script.
                    generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(100) },
                                         new Helpers.WidthDescription(95));
                    generator.SaveStyle();
                    generator.SetStyle(Helpers.StyleTypes.Header);
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("SQL code");
                    generator.EndRow();
                    generator.SetStyle(Helpers.StyleTypes.Table);
                    generator.InsertCell();
                    // Cast<string> turns the script lines into strings for string.Join, and throws
                    // InvalidCastException if an element is not a string. The lines are joined
                    // with Environment.NewLine and GetSqlScript turns the result into HTML for the
                    // single cell.
                    generator.InsertHtml(Generator.GetSqlScript(generator, string.Join(System.Environment.NewLine, audit.Script().Cast<string>().ToList())));
                    generator.EndRow();
                    generator.EndTable();
                    // Line breaks before and after the script table keep it apart from
                    // neighbouring tables.
                    generator.InsertLineBreak();
                }

                // Called with this audit's ID after its own tables, so whatever it writes appears
                // under this audit's heading.
                DocumentServerAuditSpecification(generator, audit.ID);
            }
        }

        /// <summary> Documents availability databases </summary>
        private void DocumentAvailabilityGroupAvailabilityDatabases(DocumentGenerator generator, string name)
        {
            // Scans every group and compares names with case-sensitive ordinal equality. There is
            // no break, so two groups with the same name are both written, and a name with no
            // match writes nothing.
            foreach (var availabilityGroup in Loader.AvailabilityGroups)
            {
                if (availabilityGroup.Name != name)
                    continue;
                foreach (var availabilityDatabase in availabilityGroup.AvailabilityDatabases)
                {
                    generator.SetStyle(Helpers.StyleTypes.TableCaption);
                    generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(50), new Helpers.WidthDescription(50) },
                                         new Helpers.WidthDescription(95));
                    generator.SaveStyle();

                    generator.SetStyle(Helpers.StyleTypes.Header);
                    // h5 places each database one level below the h4 headings used for individual
                    // objects.
                    generator.InsertHtml("<h5>" + availabilityDatabase.Name + "</h5>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    generator.SetStyle(Helpers.StyleTypes.Table);

                    // Every value in this table is converted with ToString; the labels are fixed
                    // text written as they stand.
                    AddPropertyRow(generator, "Is failover ready", availabilityDatabase.IsFailoverReady.ToString());
                    AddPropertyRow(generator, "Is joined", availabilityDatabase.IsJoined.ToString());
                    AddPropertyRow(generator, "Is pending secondary suspend", availabilityDatabase.IsPendingSecondarySuspend.ToString());
                    AddPropertyRow(generator, "Is suspendend", availabilityDatabase.IsSuspended.ToString());
                    AddPropertyRow(generator, "Recovery LSN", availabilityDatabase.RecoveryLSN.ToString());
                    AddPropertyRow(generator, "Synchronization state", availabilityDatabase.SynchronizationState.ToString());
                    AddPropertyRow(generator, "Turncation LSN", availabilityDatabase.TruncationLSN.ToString());
                    AddPropertyRow(generator, "Unique id", availabilityDatabase.UniqueId.ToString());

                    // Each database's property table is closed before its optional script table
                    // opens.
                    generator.EndTable();

                    // Same script block as for audits: skipped when Script() yields no lines.
                    if (availabilityDatabase.Script().Count > 0)
                    {
                        generator.InsertLineBreak();
                        generator.SetStyle(Helpers.StyleTypes.TableCaption);
                        generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(100) },
                                             new Helpers.WidthDescription(95));
                        generator.SaveStyle();
                        generator.SetStyle(Helpers.StyleTypes.Header);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("SQL code");
                        generator.EndRow();
                        generator.SetStyle(Helpers.StyleTypes.Table);
                        generator.InsertCell();
                        generator.InsertHtml(Generator.GetSqlScript(generator, string.Join(System.Environment.NewLine, availabilityDatabase.Script().Cast<string>().ToList())));
                        generator.EndRow();
                        generator.EndTable();
                        generator.InsertLineBreak();
                    }
                }
            }
        }

        /// <summary> Documents availability group listeners </summary>
        private void DocumentAvailabilityGroupAvailabilityGroupListeners(DocumentGenerator generator, string name)
        {
            // Same name lookup as the database helper: every group is checked, and a name may
            // match more than once.
            foreach (var availabilityGroup in Loader.AvailabilityGroups)
            {
                if (availabilityGroup.Name != name)
                    continue;
                foreach (var availabilityGroupListener in availabilityGroup.AvailabilityGroupListeners)
                {
                    generator.SetStyle(Helpers.StyleTypes.TableCaption);
                    generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(50), new Helpers.WidthDescription(50) },
                                         new Helpers.WidthDescription(95));
                    generator.SaveStyle();
                    generator.SetStyle(Helpers.StyleTypes.Header);
                    generator.InsertHtml("<h5>" + availabilityGroupListener.Name + "</h5>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    generator.SetStyle(Helpers.StyleTypes.Table);

                    // ClusterIPConfiguration and UniqueId go in without ToString, unlike the other
                    // two values, because they are already strings here.
                    AddPropertyRow(generator, "Cluster IP confiuration", availabilityGroupListener.ClusterIPConfiguration);
                    AddPropertyRow(generator, "Is conformant", availabilityGroupListener.IsConformant.ToString());
                    AddPropertyRow(generator, "Port number", availabilityGroupListener.PortNumber.ToString());
                    AddPropertyRow(generator, "Unique id", availabilityGroupListener.UniqueId);

                    // The listener table is closed before the script table that may follow.
                    generator.EndTable();

                    // DocumentScript
                    if (availabilityGroupListener.Script().Count > 0)
                    {
                        generator.InsertLineBreak();
                        generator.SetStyle(Helpers.StyleTypes.TableCaption);
                        generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(100) },
                                             new Helpers.WidthDescription(95));
                        generator.SaveStyle();
                        generator.SetStyle(Helpers.StyleTypes.Header);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("SQL code");
                        generator.EndRow();
                        generator.SetStyle(Helpers.StyleTypes.Table);
                        generator.InsertCell();
                        generator.InsertHtml(Generator.GetSqlScript(generator, string.Join(System.Environment.NewLine, availabilityGroupListener.Script().Cast<string>().ToList())));
                        generator.EndRow();
                        generator.EndTable();
                        generator.InsertLineBreak();
                    }
                }
            }
        }

        /// <summary> Documents availability group replicas </summary>
        private void DocumentAvailabilityGroupAvailabilityReplicas(DocumentGenerator generator, string name)
        {
            // Same lookup again; each helper re-scans Loader.AvailabilityGroups, so documenting
            // databases, listeners and replicas for one group walks the list three times.
            foreach (var availabilityGroup in Loader.AvailabilityGroups)
            {
                if (availabilityGroup.Name != name)
                    continue;
                foreach (var availabilityReplica in availabilityGroup.AvailabilityReplicas)
                {
                    generator.SetStyle(Helpers.StyleTypes.TableCaption);
                    generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(50), new Helpers.WidthDescription(50) },
                                         new Helpers.WidthDescription(95));
                    generator.SaveStyle();
                    generator.SetStyle(Helpers.StyleTypes.Header);
                    generator.InsertHtml("<h5>" + availabilityReplica.Name + "</h5>");
                    generator.InsertCell();
                    generator.RestoreStyle();
                    generator.Write("Property");
                    generator.InsertCell();
                    generator.Write("Value");
                    generator.EndRow();
                    generator.SetStyle(Helpers.StyleTypes.Table);

                    // Twenty-three rows per replica, written in this fixed order whatever the
                    // replica's role or state.
                    AddPropertyRow(generator, "Availability mode", availabilityReplica.AvailabilityMode.ToString());
                    AddPropertyRow(generator, "Backup priority", availabilityReplica.BackupPriority.ToString());
                    AddPropertyRow(generator, "Connection mode in primary role", availabilityReplica.ConnectionModeInPrimaryRole.ToString());
                    AddPropertyRow(generator, "Connection modein secondary role", availabilityReplica.ConnectionModeInSecondaryRole.ToString());
                    AddPropertyRow(generator, "Connection state", availabilityReplica.ConnectionState.ToString());
                    AddPropertyRow(generator, "Create date", availabilityReplica.CreateDate.ToString());
                    AddPropertyRow(generator, "Date last modified", availabilityReplica.DateLastModified.ToString());
                    // EndpointUrl, LastConnectErrorDescription, Owner and
                    // ReadonlyRoutingConnectionUrl are strings and go in unconverted; all the
                    // other values pass through ToString.
                    AddPropertyRow(generator, "Endpoint url", availabilityReplica.EndpointUrl);
                    AddPropertyRow(generator, "Fail-over mode", availabilityReplica.FailoverMode.ToString());
                    AddPropertyRow(generator, "Join state", availabilityReplica.JoinState.ToString());
                    AddPropertyRow(generator, "Last connect error description", availabilityReplica.LastConnectErrorDescription);
                    AddPropertyRow(generator, "Last connect error number", availabilityReplica.LastConnectErrorNumber.ToString());
                    AddPropertyRow(generator, "Last connect error timestamp", availabilityReplica.LastConnectErrorTimestamp.ToString());
                    AddPropertyRow(generator, "Member state", availabilityReplica.MemberState.ToString());
                    AddPropertyRow(generator, "Operational state", availabilityReplica.OperationalState.ToString());
                    AddPropertyRow(generator, "Owner", availabilityReplica.Owner);
                    AddPropertyRow(generator, "Quorum vote conut", availabilityReplica.QuorumVoteCount.ToString());
                    AddPropertyRow(generator, "Readonly routing connection url", availabilityReplica.ReadonlyRoutingConnectionUrl);
                    AddPropertyRow(generator, "Role", availabilityReplica.Role.ToString());
                    AddPropertyRow(generator, "Unique id", availabilityReplica.UniqueId.ToString());
                    AddPropertyRow(generator, "Rollup recovery state", availabilityReplica.RollupRecoveryState.ToString());
                    AddPropertyRow(generator, "Rollup synchronization state", availabilityReplica.RollupSynchronizationState.ToString());
                    AddPropertyRow(generator, "DocConnectionInfo timeout", availabilityReplica.SessionTimeout.ToString());

                    // The property table is closed before the replica's script table opens.
                    generator.EndTable();

                    // Only replicas whose Script() returns lines get a SQL code table.
                    if (availabilityReplica.Script().Count > 0)
                    {
                        generator.InsertLineBreak();
                        generator.SetStyle(Helpers.StyleTypes.TableCaption);
                        generator.StartTable(new Helpers.WidthDescription[] { new Helpers.WidthDescription(100) },
                                             new Helpers.WidthDescription(95));
                        generator.SaveStyle();
                        generator.SetStyle(Helpers.StyleTypes.Header);
                        generator.InsertCell();
                        generator.RestoreStyle();
                        generator.Write("SQL code");
                        generator.EndRow();
                        generator.SetStyle(Helpers.StyleTypes.Table);
                        generator.InsertCell();
                        generator.InsertHtml(Generator.GetSqlScript(generator, string.Join(System.Environment.NewLine, availabilityReplica.Script().Cast<string>().ToList())));
                        generator.EndRow();
                        generator.EndTable();
                        // The trailing line break separates this script from the next replica's
                        // table.
                        generator.InsertLineBreak();
                    }
                }
            }
        }
    }
}
