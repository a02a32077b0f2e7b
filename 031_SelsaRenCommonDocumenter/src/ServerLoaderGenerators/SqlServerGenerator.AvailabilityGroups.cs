/*
 * Renders documentation sections for server-level SQL Server objects: availability groups with
 * their database replica states, backup devices, server configuration, credentials and
 * cryptographic providers. Each section is written through the DocumentGenerator. It starts with a
 * summary table of the objects taken from Loader. Then, for each object, it writes a
 * Property/Value table built with AddPropertyRow. Where the object's Script() yields lines, it
 * also writes a one-column "SQL code" table whose body comes from GetSqlScript. Every table
 * follows the same call order: set TableCaption style, StartTable, SaveStyle, write header cells,
 * RestoreStyle, EndRow, switch to Table style for data rows, then EndTable. Availability groups,
 * backup devices, credentials and cryptographic providers are first narrowed with
 * generator.Filter.IsFilteredServerEngineObject; configuration properties are not.
 */
using ActiproSoftware.SyntaxEditor;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Properties;
using SelsaRen.Common.ServerLoader;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace SelsaRen.Common.Documenter.ServerLoaderGenerators
{
	/// <summary>
	/// Generates SQL Server SQL listing
	/// </summary>
	partial class SqlServerGenerator : Generator
	{
		/// <summary>
		/// Writes one Property/Value table, plus an optional SQL table, for each database replica
		/// state of every availability group whose Name equals name. The comparison uses string ==,
		/// so it is ordinal and case-sensitive. No filter is applied here; the caller passes only
		/// names of groups that already passed the filter. If no group matches, nothing is written.
		/// If two groups share the name, both groups' states are written.
		/// </summary>
		private void DocumentAvailabilityGroupDatabaseReplicaStates(DocumentGenerator generator, string name)
		{
			// The full loader list is scanned instead of a lookup, so the cost grows with the
			// number of groups for each call.
			foreach (AvailabilityGroup availabilityGroup in Loader.AvailabilityGroups)
			{
				if (availabilityGroup.Name == name)
				{
					foreach (DatabaseReplicaState databaseReplicaState in availabilityGroup.DatabaseReplicaStates)
					{
						generator.SetStyle(StyleTypes.TableCaption);
						// Two columns of width 50 inside a table width of 95, the same layout the
						// other property tables use.
						generator.StartTable(new WidthDescription[]
						{
						new WidthDescription(50, true),
						new WidthDescription(50, true)
						}, new WidthDescription(95, true));
						// Saves the TableCaption style so that RestoreStyle below can bring it
						// back after the Header style is used for the heading.
						generator.SaveStyle();

						generator.SetStyle(StyleTypes.Header);
						// The h5 heading is inserted inside the just-started table, under Header
						// style, before the first cell is opened. This places it one level below
						// the h4 group heading.
						generator.InsertHtml("<h5>" + databaseReplicaState.Name + "</h5>");
						generator.InsertCell();
						// Restores TableCaption, so "Property" and "Value" are written in caption
						// style and not in Header style.
						generator.RestoreStyle();
						generator.Write("Property");
						generator.InsertCell();
						generator.Write("Value");
						generator.EndRow();

						// Every row added by AddPropertyRow from here on is written in Table style
						// until EndTable.
						generator.SetStyle(StyleTypes.Table);

						// Each value is converted with its own ToString, so enum, number and date
						// properties appear in their default text form.
						AddPropertyRow(generator, "Availability database name", databaseReplicaState.AvailabilityDatabaseName);
						AddPropertyRow(generator, "Availability database ID", databaseReplicaState.AvailabilityDateabaseId.ToString());
						AddPropertyRow(generator, "Availability group ID", databaseReplicaState.AvailabilityGroupId.ToString());
						AddPropertyRow(generator, "Availability group name", databaseReplicaState.AvailabilityGroupName);
						AddPropertyRow(generator, "Availability replica ID", databaseReplicaState.AvailabilityReplicaId.ToString());
						AddPropertyRow(generator, "Availability replica server name", databaseReplicaState.AvailabilityReplicaServerName);
						AddPropertyRow(generator, "Database ID", databaseReplicaState.DatabaseId.ToString());
						AddPropertyRow(generator, "End of log LSN", databaseReplicaState.EndOfLogLSN.ToString());
						AddPropertyRow(generator, "Estimated data loss", databaseReplicaState.EstimatedDataLoss.ToString());
						AddPropertyRow(generator, "Estimated recovery time", databaseReplicaState.EstimatedRecoveryTime.ToString());
						AddPropertyRow(generator, "File stream send rate", databaseReplicaState.FileStreamSendRate.ToString());
						AddPropertyRow(generator, "Is failover ready", databaseReplicaState.IsFailoverReady.ToString());
						AddPropertyRow(generator, "Is joined", databaseReplicaState.IsJoined.ToString());
						AddPropertyRow(generator, "Is local", databaseReplicaState.IsLocal.ToString());
						AddPropertyRow(generator, "Is suspended", databaseReplicaState.IsSuspended.ToString());
						AddPropertyRow(generator, "Last commit LSN", databaseReplicaState.LastCommitLSN.ToString());
						AddPropertyRow(generator, "Last commit time", databaseReplicaState.LastCommitTime.ToString());
						AddPropertyRow(generator, "Last hardened LSN", databaseReplicaState.LastHardenedLSN.ToString());
						AddPropertyRow(generator, "Last hardened time", databaseReplicaState.LastHardenedTime.ToString());
						AddPropertyRow(generator, "Last received LSN", databaseReplicaState.LastReceivedLSN.ToString());
						AddPropertyRow(generator, "Last received time", databaseReplicaState.LastReceivedTime.ToString());
						AddPropertyRow(generator, "Last redone LSN", databaseReplicaState.LastRedoneLSN.ToString());
						AddPropertyRow(generator, "Last redone time", databaseReplicaState.LastRedoneTime.ToString());
						AddPropertyRow(generator, "Last sent LSN", databaseReplicaState.LastSentLSN.ToString());
						AddPropertyRow(generator, "Last sent time", databaseReplicaState.LastSentTime.ToString());
						AddPropertyRow(generator, "Log send queue size", databaseReplicaState.LogSendQueueSize.ToString());
						AddPropertyRow(generator, "Log send rate", databaseReplicaState.LogSendRate.ToString());
						AddPropertyRow(generator, "Recovery LSN", databaseReplicaState.RecoveryLSN.ToString());
						AddPropertyRow(generator, "Redo queue size", databaseReplicaState.RedoQueueSize.ToString());
						AddPropertyRow(generator, "Redo rate", databaseReplicaState.RedoRate.ToString());
						AddPropertyRow(generator, "Replica avalability mode", databaseReplicaState.ReplicaAvailabilityMode.ToString());
						AddPropertyRow(generator, "Replica role", databaseReplicaState.ReplicaRole.ToString());
						AddPropertyRow(generator, "Suspend reason", databaseReplicaState.SuspendReason.ToString());
						AddPropertyRow(generator, "Synchronization performance", databaseReplicaState.SynchronizationPerformance.ToString());
						AddPropertyRow(generator, "Synchronization state", databaseReplicaState.SynchronizationState.ToString());
						AddPropertyRow(generator, "Turncation LSN", databaseReplicaState.TruncationLSN.ToString());

						// The property table is closed before the SQL section, so the two appear
						// as separate tables.
						generator.EndTable();

						// Cast<string> throws InvalidCastException if any scripted item is not a
						// string. ToList materialises the script once so its Count can be checked.
						IList<string> sqlCode = databaseReplicaState.Script().Cast<string>().ToList();

						// When Script() yields no lines, the whole SQL section, including its line
						// breaks, is skipped.
						if (sqlCode.Count > 0)
						{
							generator.InsertLineBreak();
							generator.SetStyle(StyleTypes.TableCaption);
							// A single column of width 100 holds the whole script.
							generator.StartTable(new WidthDescription[]
							{
							new WidthDescription(100, true)
							}, new WidthDescription(95, true));

							generator.SaveStyle();
							generator.SetStyle(StyleTypes.Header);
							generator.InsertCell();
							// Same Save/Header/Restore sequence as the property table, with an
							// empty header cell opened under Header style before the caption text
							// is written.
							generator.RestoreStyle();
							generator.Write("SQL code");
							generator.EndRow();
							generator.SetStyle(StyleTypes.Table);

							generator.InsertCell();
							// The script lines are joined with Environment.NewLine into one text.
							// GetSqlScript turns that text into HTML, which fills the single body
							// cell.
							generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, sqlCode.Cast<string>().ToList())));
							generator.EndRow();
							generator.EndTable();
							generator.InsertLineBreak();
						}
					}
				}
			}
		}

		/// <summary>
		/// Writes the "Availability groups" section. First comes a Name/ID summary of the filtered
		/// groups. Then, for each group, come an h4 property table, its SQL script if any, and the
		/// child sections for databases, listeners, replicas and database replica states, in that
		/// order.
		/// </summary>
		private void DocumentAvailabilityGroups(DocumentGenerator generator)
		{
			generator.InsertHtml("<h3>Availability groups</h3>");

			generator.SetStyle(StyleTypes.TableCaption);
			generator.StartTable(new WidthDescription[]
			{
			new WidthDescription(50, true),
			new WidthDescription(50, true)
			}, new WidthDescription(95, true));
			generator.SaveStyle();
			// The first header cell is opened between SaveStyle and RestoreStyle with no style
			// change in between, so it keeps the TableCaption style.
			generator.InsertCell();
			generator.RestoreStyle();
			generator.Write("Name");
			generator.InsertCell();
			generator.Write("ID");
			generator.EndRow();
			generator.SetStyle(StyleTypes.Table);

			// dataSource is a deferred LINQ query. It is evaluated again in each of the two
			// foreach loops below, so the filter is called twice for every group.
			IEnumerable<AvailabilityGroup> dataSource = Loader.AvailabilityGroups.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.AvailabilityGroup, x.Name));
			foreach (AvailabilityGroup availabilityGroup in dataSource)
			{
				generator.InsertCell();
				// Both the name and the ID are written as hyperlinks. The ID is converted to text
				// first.
				generator.InsertHyperlink(availabilityGroup.Name);
				generator.InsertCell();
				generator.InsertHyperlink(availabilityGroup.ID.ToString());
				generator.EndRow();
			}

			generator.EndTable();

			// This second pass writes the detail blocks in the same order as the summary rows
			// above.
			foreach (AvailabilityGroup availabilityGroup in dataSource)
			{
				generator.SetStyle(StyleTypes.TableCaption);
				generator.StartTable(new WidthDescription[]
				{
				new WidthDescription(50, true),
				new WidthDescription(50, true)
				}, new WidthDescription(95, true));


				generator.SaveStyle();

				generator.SetStyle(StyleTypes.Header);
				// The h4 heading carries the group name and is written under Header style inside
				// the table, like the h5 headings of the replica states.
				generator.InsertHtml("<h4>" + availabilityGroup.Name + "</h4>");
				generator.InsertCell();
				generator.RestoreStyle();
				generator.Write("Property");
				generator.InsertCell();
				generator.Write("Value");
				generator.EndRow();

				generator.SetStyle(StyleTypes.Table);

				// Seven group-level properties are listed, in a fixed order that is not
				// alphabetical.
				AddPropertyRow(generator, "Automated backup preference", availabilityGroup.AutomatedBackupPreference.ToString());
				AddPropertyRow(generator, "Failure condition level", availabilityGroup.FailureConditionLevel.ToString());
				AddPropertyRow(generator, "Health check timeout", availabilityGroup.HealthCheckTimeout.ToString());
				AddPropertyRow(generator, "ID", availabilityGroup.ID.ToString());
				AddPropertyRow(generator, "Lokal replica role", availabilityGroup.LocalReplicaRole.ToString());
				// PrimaryReplicaServerName is passed as it is, without ToString, because it is
				// already a string.
				AddPropertyRow(generator, "Primary replica server name", availabilityGroup.PrimaryReplicaServerName);
				AddPropertyRow(generator, "Unique id", availabilityGroup.UniqueId.ToString());

				generator.EndTable();

				// Same script handling as for replica states: Cast throws on any item that is not
				// a string, and an empty list skips the SQL table.
				IList<string> sqlCode = availabilityGroup.Script().Cast<string>().ToList();

				if (sqlCode.Count > 0)
				{
					generator.InsertLineBreak();
					generator.SetStyle(StyleTypes.TableCaption);
					generator.StartTable(new WidthDescription[]
					{
					new WidthDescription(100, true)
					}, new WidthDescription(95, true));

					generator.SaveStyle();
					generator.SetStyle(StyleTypes.Header);
					generator.InsertCell();
					generator.RestoreStyle();
					generator.Write("SQL code");
					generator.EndRow();
					generator.SetStyle(StyleTypes.Table);

					generator.InsertCell();
					generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, sqlCode.Cast<string>().ToList())));
					generator.EndRow();
					generator.EndTable();
					generator.InsertLineBreak();
				}

				// Each of these four checks looks across all loaded groups, not only the current
				// one. For example, if only group A has listeners, the listener method is still
				// called for group B; the callee then selects by name. When no group has a given
				// child kind, that call is skipped for every group.
				if (Loader.AvailabilityGroups.SelectMany(x => x.AvailabilityDatabases).Any())
					DocumentAvailabilityGroupAvailabilityDatabases(generator, availabilityGroup.Name);

				if (Loader.AvailabilityGroups.SelectMany(x => x.AvailabilityGroupListeners).Any())
					DocumentAvailabilityGroupAvailabilityGroupListeners(generator, availabilityGroup.Name);

				if (Loader.AvailabilityGroups.SelectMany(x => x.AvailabilityReplicas).Any())
					DocumentAvailabilityGroupAvailabilityReplicas(generator, availabilityGroup.Name);

				// Replica states are written last, after databases, listeners and replicas, so
				// their h5 tables follow the other child sections.
				if (Loader.AvailabilityGroups.SelectMany(x => x.DatabaseReplicaStates).Any())
					DocumentAvailabilityGroupDatabaseReplicaStates(generator, availabilityGroup.Name);
			}
		}

		/// <summary>
		/// Writes the "Backup devices" section. It has a Name/Physical location summary, then a
		/// three-row property table and optional SQL for each filtered device.
		/// </summary>
		private void DocumentBackupDevices(DocumentGenerator generator)
		{
			generator.InsertHtml("<h3>Backup devices</h3>");

			generator.SetStyle(StyleTypes.TableCaption);
			generator.StartTable(new WidthDescription[]
			{
			new WidthDescription(50, true),
			new WidthDescription(50, true)
			}, new WidthDescription(95, true));
			generator.SaveStyle();
			generator.InsertCell();
			generator.RestoreStyle();
			generator.Write("Name");
			generator.InsertCell();
			generator.Write("Physical location");
			generator.EndRow();
			generator.SetStyle(StyleTypes.Table);

			// The filter is queried with ObjectType.SqlServerEngineBackupDevice. Like the other
			// sections, the query is deferred and runs once per loop.
			IEnumerable<BackupDevice> dataSource = Loader.BackupDevices.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.SqlServerEngineBackupDevice, x.Name));
			foreach (BackupDevice backupDevice in dataSource)
			{
				generator.InsertCell();
				generator.InsertHyperlink(backupDevice.Name);
				generator.InsertCell();
				// PhysicalLocation is written as a hyperlink without conversion, since it is
				// already text.
				generator.InsertHyperlink(backupDevice.PhysicalLocation);
				generator.EndRow();
			}

			generator.EndTable();

			foreach (BackupDevice backupDevice in dataSource)
			{
				generator.SetStyle(StyleTypes.TableCaption);
				generator.StartTable(new WidthDescription[]
				{
				new WidthDescription(50, true),
				new WidthDescription(50, true)
				}, new WidthDescription(95, true));


				generator.SaveStyle();
				generator.SetStyle(StyleTypes.Header);
				generator.InsertHtml("<h4>" + backupDevice.Name + "</h4>");
				generator.InsertCell();
				generator.RestoreStyle();
				generator.Write("Property");
				generator.InsertCell();
				generator.Write("Value");
				generator.EndRow();
				generator.SetStyle(StyleTypes.Table);

				// BackupDeviceType and SkipTapeLabel are converted with ToString; PhysicalLocation
				// is repeated here from the summary row.
				AddPropertyRow(generator, "Backup device type", backupDevice.BackupDeviceType.ToString());
				AddPropertyRow(generator, "Physical location", backupDevice.PhysicalLocation);
				AddPropertyRow(generator, "Skip tape label", backupDevice.SkipTapeLabel.ToString());

				generator.EndTable();

				// Cast throws if a scripted item is not a string. An empty script writes no SQL
				// table and no extra line breaks.
				IList<string> sqlCode = backupDevice.Script().Cast<string>().ToList();

				if (sqlCode.Count > 0)
				{
					generator.InsertLineBreak();
					generator.SetStyle(StyleTypes.TableCaption);
					generator.StartTable(new WidthDescription[]
					{
					new WidthDescription(100, true)
					}, new WidthDescription(95, true));

					generator.SaveStyle();
					generator.SetStyle(StyleTypes.Header);
					generator.InsertCell();
					generator.RestoreStyle();
					generator.Write("SQL code");
					generator.EndRow();
					generator.SetStyle(StyleTypes.Table);

					generator.InsertCell();
					generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, sqlCode.Cast<string>().ToList())));
					generator.EndRow();
					generator.EndTable();
					generator.InsertLineBreak();
				}
			}
		}

		/// <summary>
		/// Writes a single table of server configuration values, sorted by property name. Unlike
		/// the other sections, it has no per-item detail tables, no SQL script and no filter.
		/// </summary>
		private void DocumentConfiguration(DocumentGenerator generator)
		{
			// When the property collection is null or empty, the method returns before writing
			// anything, so not even the heading appears.
			if (Loader.Configuration.Properties == null || Loader.Configuration.Properties.Count == 0)
				return;

			//Setting up the doc style
			generator.InsertHtml("<h3>Server configuration</h3>");
			generator.SetStyle(StyleTypes.TableCaption);
			generator.StartTable(new WidthDescription[]
			{
			new WidthDescription(50, true),
			new WidthDescription(50, true)
			}, new WidthDescription(95, true));
			generator.SaveStyle();
			generator.InsertCell();
			generator.RestoreStyle();
			generator.Write("Property name");
			generator.InsertCell();
			generator.Write("Value");
			generator.EndRow();
			generator.SetStyle(StyleTypes.Table);

			//Sort by name
			foreach (SqlProperty property in Loader.Configuration.Properties.OrderBy(sp => sp.Name))
			{
				// Properties whose Value is not a ConfigProperty are skipped without any output.
				var configProperty = property.Value as ConfigProperty;
				if (configProperty != null)
				{
					var displayName = configProperty.DisplayName;
					// The run value is shown, converted with ToString. No other value of the
					// ConfigProperty is written.
					var value = configProperty.RunValue.ToString();

					generator.InsertCell();
					// The display name and the value are both inserted as hyperlinks, matching the
					// summary rows of the other sections.
					generator.InsertHyperlink(displayName);
					generator.InsertCell();
					generator.InsertHyperlink(value);
					generator.EndRow();
				}
			}

			generator.EndTable();
		}

		/// <summary>
		/// Writes the "Credentials" section: a Name/Identity summary, then a six-row property table
		/// for each filtered credential. Unlike the other sections, it writes no SQL script.
		/// </summary>
		private void DocumentCredentials(DocumentGenerator generator)
		{
			//Setting up the doc style
			generator.InsertHtml("<h3>Credentials</h3>");

			generator.SetStyle(StyleTypes.TableCaption);
			generator.StartTable(new WidthDescription[]
			{
			new WidthDescription(50, true),
			new WidthDescription(50, true)
			}, new WidthDescription(95, true));
			generator.SaveStyle();
			generator.InsertCell();
			generator.RestoreStyle();
			generator.Write("Name");
			generator.InsertCell();
			generator.Write("Identity");
			generator.EndRow();
			generator.SetStyle(StyleTypes.Table);

			// Deferred query filtered with ObjectType.SqlServerEngineCredential. It is enumerated
			// by both loops below, so the filter runs twice per credential.
			var credentials = Loader.Credentials.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.SqlServerEngineCredential, x.Name));
			foreach (var credential in credentials)
			{
				generator.InsertCell();
				generator.InsertHyperlink(credential.Name);
				generator.InsertCell();
				// Identity is written directly as hyperlink text.
				generator.InsertHyperlink(credential.Identity);
				generator.EndRow();
			}

			generator.EndTable();

			foreach (var credential in credentials)
			{
				generator.SetStyle(StyleTypes.TableCaption);
				generator.StartTable(new WidthDescription[]
				{
				new WidthDescription(50, true),
				new WidthDescription(50, true)
				}, new WidthDescription(95, true));


				generator.SaveStyle();
				generator.SetStyle(StyleTypes.Header);
				generator.InsertHtml("<h4>" + credential.Name + "</h4>");
				generator.InsertCell();
				generator.RestoreStyle();
				generator.Write("Property");
				generator.InsertCell();
				generator.Write("Value");
				generator.EndRow();
				generator.SetStyle(StyleTypes.Table);

				// CreateDate appears under the label "Date created". Both dates are formatted by
				// their own ToString.
				AddPropertyRow(generator, "Date created", credential.CreateDate.ToString());
				AddPropertyRow(generator, "Date last modified", credential.DateLastModified.ToString());
				AddPropertyRow(generator, "ID", credential.ID.ToString());
				AddPropertyRow(generator, "Identity", credential.Identity);
				AddPropertyRow(generator, "Mapped class type", credential.MappedClassType.ToString());
				// ProviderName is passed without conversion. It is the last row before the table
				// is closed.
				AddPropertyRow(generator, "Provider name", credential.ProviderName);

				generator.EndTable();
			}
		}

		/// <summary>
		/// Writes the "Cryptographic providers" section. It has a Name/ID summary, then a
		/// fourteen-row property table and optional SQL script for each filtered provider.
		/// </summary>
		private void DocumentCryptographicProviders(DocumentGenerator generator)
		{
			//Setting up the doc style
			generator.InsertHtml("<h3>Cryptographic providers</h3>");

			generator.SetStyle(StyleTypes.TableCaption);
			generator.StartTable(new WidthDescription[]
			{
			new WidthDescription(50, true),
			new WidthDescription(50, true)
			}, new WidthDescription(95, true));
			generator.SaveStyle();
			generator.InsertCell();
			generator.RestoreStyle();
			generator.Write("Name");
			generator.InsertCell();
			generator.Write("ID");
			generator.EndRow();
			generator.SetStyle(StyleTypes.Table);

			// Filtered with ObjectType.CryptographicProvider. The query is deferred and
			// re-evaluated by each loop.
			var cryptographicProviders = Loader.CryptographicProviders.Where(x => generator.Filter.IsFilteredServerEngineObject(Server, ObjectType.CryptographicProvider, x.Name));
			foreach (CryptographicProvider cryptographicProvider in cryptographicProviders)
			{
				generator.InsertCell();
				generator.InsertHyperlink(cryptographicProvider.Name);
				generator.InsertCell();
				// The ID is converted to text and inserted as a hyperlink beside the name.
				generator.InsertHyperlink(cryptographicProvider.ID.ToString());
				generator.EndRow();
			}

			generator.EndTable();

			foreach (var cryptographicProvider in cryptographicProviders)
			{
				generator.SetStyle(StyleTypes.TableCaption);
				generator.StartTable(new WidthDescription[]
				{
				new WidthDescription(50, true),
				new WidthDescription(50, true)
				}, new WidthDescription(95, true));


				generator.SaveStyle();
				generator.SetStyle(StyleTypes.Header);
				generator.InsertHtml("<h4>" + cryptographicProvider.Name + "</h4>");
				generator.InsertCell();
				generator.RestoreStyle();
				generator.Write("Property");
				generator.InsertCell();
				generator.Write("Value");
				generator.EndRow();
				generator.SetStyle(StyleTypes.Table);

				// The key capability rows come in asymmetric-then-symmetric groups, each in the
				// order exportable, importable, persistable, supported, with the other provider
				// details in between.
				AddPropertyRow(generator, "Asymmetric key exportable", cryptographicProvider.AsymmetricKeyExportable.ToString());
				AddPropertyRow(generator, "Asymmetric key importable", cryptographicProvider.AsymmetricKeyImportable.ToString());
				AddPropertyRow(generator, "Asymmetric key persistable", cryptographicProvider.AsymmetricKeyPersistable.ToString());
				AddPropertyRow(generator, "Asymmetric key supported", cryptographicProvider.AsymmetricKeySupported.ToString());
				// DllPath is written as it is; every other value in this table goes through
				// ToString.
				AddPropertyRow(generator, "Dll path", cryptographicProvider.DllPath);
				AddPropertyRow(generator, "Enabled", cryptographicProvider.Enabled.ToString());
				AddPropertyRow(generator, "ID", cryptographicProvider.ID.ToString());
				AddPropertyRow(generator, "Provider guid", cryptographicProvider.ProviderGuid.ToString());
				AddPropertyRow(generator, "Sql cryptographic version", cryptographicProvider.SqlCryptographicVersion.ToString());
				AddPropertyRow(generator, "Symmetric key exportable", cryptographicProvider.SymmetricKeyExportable.ToString());
				AddPropertyRow(generator, "Symmetric key importable", cryptographicProvider.SymmetricKeyImportable.ToString());
				AddPropertyRow(generator, "Symmetric key persistable", cryptographicProvider.SymmetricKeyPersistable.ToString());
				AddPropertyRow(generator, "Symmetric key supported", cryptographicProvider.SymmetricKeySupported.ToString());
				AddPropertyRow(generator, "Version", cryptographicProvider.Version.ToString());

				generator.EndTable();

				// Cast throws on any non-string script item. With no lines, the provider's block
				// ends after its property table.
				IList<string> sqlCode = cryptographicProvider.Script().Cast<string>().ToList();

				if (sqlCode.Count > 0)
				{
					generator.InsertLineBreak();
					generator.SetStyle(StyleTypes.TableCaption);
					generator.StartTable(new WidthDescription[]
					{
					new WidthDescription(100, true)
					}, new WidthDescription(95, true));

					generator.SaveStyle();
					generator.SetStyle(StyleTypes.Header);
					generator.InsertCell();
					generator.RestoreStyle();
					generator.Write("SQL code");
					generator.EndRow();
					generator.SetStyle(StyleTypes.Table);

					generator.InsertCell();
					// The provider's script lines are joined with Environment.NewLine and rendered
					// through GetSqlScript into the single body cell.
					generator.InsertHtml(GetSqlScript(generator, string.Join(Environment.NewLine, sqlCode.Cast<string>().ToList())));
					generator.EndRow();
					generator.EndTable();
					// The closing line break separates this provider's SQL table from the next
					// provider's property table.
					generator.InsertLineBreak();
				}
			}
		}
	}
}
