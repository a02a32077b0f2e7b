/*
 * Writes the data sources section of a database document: a heading, a summary table with one row
 * per data source of the context database, then a separate property table for each data source.
 * Generate loads server metadata into the static m_serverMetadata field, and
 * GenerateDataSourcesProperties reads that field, so Generate has to run first. The summary rows
 * come from Context.Database, while the property tables come from the server metadata databases
 * matched by name. Each table saves the caption style right after it starts and restores it after
 * its first header cell is inserted.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Database.DataSource;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
internal class DataSourcesGenerator : ObjectsGenerator
{
	/// <summary>
	/// Static, so it is shared by every instance and replaced on each Generate call;
	/// GenerateDataSourcesProperties reads it later in the same call.
	/// </summary>
	public static ServerMetadata m_serverMetadata;

	public DataSourcesGenerator(SsasDatabaseContext context) : base(context)
	{
	}

	internal override void Generate(DocumentGenerator generator)
	{
		Logger.Info("Data sources generation started");

		// Must happen before GenerateDataSourcesProperties runs below, because that method loops
		// over this metadata's databases.
		m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

		generator.SetStyle(StyleTypes.Header);
		generator.InsertHtml(" ");
		generator.InsertHtml("<h3>Data sources</h3>");

		generator.SetStyle(StyleTypes.TableCaption);
		// Four column widths (30 + 30 + 20 + 20 = 100) line up with the four header cells written
		// below, and 95 is the width given for the table itself.
		generator.StartTable(new[]
		{
			new WidthDescription(30, true),
			new WidthDescription(30, true),
			new WidthDescription(20, true),
			new WidthDescription(20, true)
		}, new WidthDescription(95, true));
		generator.SaveStyle();

		generator.InsertCell();
		generator.RestoreStyle();
		generator.Write("Name");

		generator.InsertCell();
		generator.Write("Impersonation type");

		generator.InsertCell();
		generator.Write("Last schema update");

		generator.InsertCell();
		generator.Write("Date created");
		generator.EndRow();

		generator.SetStyle(StyleTypes.Table);

		// One row per data source, with all four cells inserted as hyperlinks; an empty collection
		// leaves only the header row.
		foreach (DataSourceMetadata dataSource in Context.Database.DataSources)
		{
			generator.SaveStyle();

			generator.SetStyle(StyleTypes.Table);
			generator.InsertCell();
			generator.RestoreStyle();
			generator.InsertHyperlink(dataSource.Name);

			generator.InsertCell();
			generator.InsertHyperlink(dataSource.ImpersonationInfo.ImpersonationMode.ToString());

			generator.InsertCell();
			// ToLongDateString drops the time of day and formats the date with the current
			// culture.
			generator.InsertHyperlink(dataSource.LastSchemaUpdate.ToLongDateString());

			generator.InsertCell();
			generator.InsertHyperlink(dataSource.CreatedTimestamp.ToLongDateString());

			generator.EndRow();
		}

		generator.EndTable();
		
		// Only the database name is passed, and it is matched against server metadata rather than
		// Context.Database.
		GenerateDataSourcesProperties(generator, Context.Database.Name);

		Logger.Info("Data sources generation finished");
	}

	/// <summary>
	/// Writes a two-cell property/value row. The caller must already have opened a two-column
	/// table.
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
	/// Every data source of each database whose name equals dbName, case-sensitively, gets its own
	/// table opened here after its heading. If no database matches, no table is written.
	/// </summary>
	private void GenerateDataSourcesProperties(DocumentGenerator generator, string dbName)
	{
		generator.SetStyle(StyleTypes.TableCaption);
		// This saved caption style is what the RestoreStyle after each table's first header cell
		// brings back.
		generator.SaveStyle();

		foreach (DatabaseMetadata db in m_serverMetadata.Databases)
		{
			if (db.Name == dbName)
			{
				foreach (DataSourceMetadata dataSource in db.DataSources)
				{
					// The heading and the name line are written before the data source's own
					// table is opened.
					generator.SetStyle(StyleTypes.SecondaryHeader);
					generator.InsertHtml("<h4>" + dataSource.Name + "</h4>");

					generator.WriteLine(dataSource.Name);

					generator.SetStyle(StyleTypes.TableCaption);
					generator.StartTable(new[]
					{
						new WidthDescription(50, true),
						new WidthDescription(50, true)
					}, new WidthDescription(95, true));

					generator.InsertCell();
					generator.RestoreStyle();
					generator.Write("Property");

					generator.InsertCell();
					generator.Write("Value");
					generator.EndRow();

					// Saving again here gives the next data source's table a style to restore
					// after its first header cell.
					generator.SaveStyle();

					generator.SetStyle(StyleTypes.Table);
					// The connection string is written into the document unchanged.
					AddPropertyRow(generator, "Connection string", dataSource.ConnectionString);
					AddPropertyRow(generator, "Connection string security", dataSource.ConnectionStringSecurity.ToString());
					AddPropertyRow(generator, "Date created", dataSource.CreatedTimestamp.ToLongDateString());
					AddPropertyRow(generator, "Impersonation type", dataSource.ImpersonationInfo.ImpersonationMode.ToString());
					AddPropertyRow(generator, "Is loaded", dataSource.IsLoaded.ToString());
					AddPropertyRow(generator, "Isolation", dataSource.Isolation.ToString());
					AddPropertyRow(generator, "Last schema update", dataSource.LastSchemaUpdate.ToLongDateString());
					AddPropertyRow(generator, "Maximum active connections", dataSource.MaxActiveConnections.ToString());
					AddPropertyRow(generator, "Timeout", dataSource.Timeout.ToString());
					generator.EndTable();
				}
			}
		}
	}
}
}
