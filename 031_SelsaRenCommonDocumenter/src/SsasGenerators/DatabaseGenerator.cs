/*
 * Writes the top-level documentation for one SSAS database: a title, an object index with counts,
 * a database property table, and then one section per object kind, produced by child generators.
 * Generate loads server metadata into the static m_serverMetadata field, and
 * GenerateDatabaseObjectProperties reads it to choose the Tabular or the Multidimensional set of
 * child generators. The static Get* methods turn SsasDatabaseDatasource properties into strings
 * and are registered as column delegates in a TableDescription, which TableGenerator renders as a
 * property table. Child sections are written only after the index and the properties, in a fixed
 * order within each mode.
 */
using System;
using System.Globalization;
using System.Linq;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Logging;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server;
using SSASLoader.MetadataModels.Server.Database.DataSource;

namespace SelsaRen.Common.Documenter.SsasGenerators
{
internal class DatabaseGenerator : ObjectsGenerator
{
	/// <summary>
	/// A separate static from the one in DataSourcesGenerator, though both are refreshed from the
	/// same SsasServerConnection call.
	/// </summary>
	public static ServerMetadata m_serverMetadata;

	public DatabaseGenerator(SsasDatabaseContext context) : base(context)
	{
	}

	internal override void Generate(DocumentGenerator generator)
	{
		Logger.Info("SSAS database '{0}' generation started", Database.Name);

		// Must come before GenerateDatabaseObjectProperties, which branches on this metadata's
		// ServerMode.
		m_serverMetadata = SsasServerConnection.GetSsasServerMetadata();

		generator.SetStyle(StyleTypes.Header);
		// The database name is substituted into the Resources.DATABASE_NAME format string to build
		// the title.
		generator.InsertHtml("<h2>" + string.Format(Resources.DATABASE_NAME, Database.Name) + "</h2>");

		generator.SetStyle(StyleTypes.SecondaryHeader);
		generator.WriteLine("Database object index");
		
		generator.SetStyle(StyleTypes.TableCaption);
		generator.StartTable(new[]
		{
			new WidthDescription(260),
			null,
			new WidthDescription(50, true)
		}, new WidthDescription(95, true));
		generator.SaveStyle();
		
		generator.SetStyle(StyleTypes.Table);
		generator.InsertCell();
		generator.RestoreStyle();
		generator.Write("Objects");

		generator.InsertCell();
		generator.Write("Total");

		generator.EndRow();

		generator.SetStyle(StyleTypes.Table);
		// The index uses Tabular labels: data sources are counted as "Connections" and dimensions
		// as "Tables".
		AddObjectsRow(generator, "Connections", Database.DataSources.Count);
		AddObjectsRow(generator, "Tables", Database.Dimensions.Count);
		// Perspectives are counted across all cubes, so cubes with 3 and 1 perspectives give a
		// total of 4.
		AddObjectsRow(generator, "Perspectives", Context.Database.Cubes.SelectMany(cube => cube.Perspectives).Count());
		AddObjectsRow(generator, "Roles", Database.Roles.Count);

		generator.EndTable();
		generator.WriteLine(" ");
		
		// The overview table is written before the per-object sections, so it appears above them
		// in the document.
		GenerateProperties(generator);
		GenerateDatabaseObjectProperties(generator);

		Logger.Info("SSAS database generation finished");
	}

	/// <summary>
	/// The invariant culture keeps the timestamp format the same whatever the machine's locale.
	/// </summary>
	internal static string GetCreatedTimestamp(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.CreatedTimestamp.ToString(CultureInfo.InvariantCulture);
	}

	internal static string GetEstimatedSize(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.EstimatedSize.ToString();
	}

	internal static string GetLanguage(SsasDatabaseDatasource databaseProperties)
	{
		// Returns the English name of the language object rather than a localized one.
		return databaseProperties.Language.EnglishName;
	}

	internal static string GetLastProcessed(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.LastProcessed.ToString(CultureInfo.InvariantCulture);
	}

	internal static string GetLastSchemaUpdate(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.LastSchemaUpdate.ToString(CultureInfo.InvariantCulture);
	}

	internal static string GetProcessingPriority(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.ProcessingPriority.ToString();
	}

	internal static string GetScriptingLanguage(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.ScriptingLanguage;
	}

	internal static string GetState(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.State.ToString();
	}

	internal static string GetVersion(SsasDatabaseDatasource databaseProperties)
	{
		return databaseProperties.Version;
	}

	/// <summary>
	/// Adds one index row: the list name as a hyperlink and its count formatted with the invariant
	/// culture. The style current on entry is saved and then restored right after the first cell is
	/// inserted.
	/// </summary>
	private static void AddObjectsRow(DocumentGenerator generator, string listName, int count)
	{
		generator.SaveStyle();

		generator.SetStyle(StyleTypes.Table);
		generator.InsertCell();
		generator.RestoreStyle();
		generator.InsertHyperlink(listName);

		generator.InsertCell();
		generator.Write(count.ToString(CultureInfo.InvariantCulture));

		generator.EndRow();
	}

	private void GenerateDatabaseObjectProperties(DocumentGenerator generator)
	{
		// Any ServerMode other than Tabular or Multidimensional matches neither branch, so no
		// object sections are written.
		if (m_serverMetadata.ServerMode == ServerModeMetadata.Tabular)
		{
			Logger.Info("SSAS database mode: Tabular");

			// Each section needs both its option switched on and at least one object of that kind;
			// otherwise it is skipped without advancing progress.
			if (generator.Options.SsasOptions.Connections && Database.DataSources.Count > 0)
			{
				// The object name is lowercased for the progress text, so "Connections" appears as
				// "connections" alongside the database and server names.
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Connections".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new ConnectionsGenerator(Context), generator);
				generator.SetFullProgressInc();
			}

			if (generator.Options.SsasOptions.Tables && Database.Dimensions.Count > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Tables".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new TablesGenerator(Context), generator);
				generator.SetFullProgressInc();
			}

			// Sums the perspective counts over all cubes, so cubes with 2 and 0 perspectives give
			// 2 and the section is generated.
			if (generator.Options.SsasOptions.Perspectives && Database.Cubes.Select(cube => cube.Perspectives.Count).Aggregate(0, (current, i) => current + i) > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Perspectives".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new PerspectivesGenerator(Context), generator);
				generator.SetFullProgressInc();
			}

			if (generator.Options.SsasOptions.Roles && Database.Roles.Count > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Roles".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new RolesGenerator(Context), generator);
				generator.SetFullProgressInc();
			}
		}
		else if (m_serverMetadata.ServerMode == ServerModeMetadata.Multidimensional)
		{
			Logger.Info("SSAS database mode: Multidimensional");

			// DataSourcesGenerator fetches server metadata again and lists data sources through
			// its own static field.
			if (generator.Options.SsasOptions.DataSources && Database.DataSources.Count > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Data sources".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new DataSourcesGenerator(Context), generator);
				generator.SetFullProgressInc();
			}

			if (generator.Options.SsasOptions.DataSourceViews && Database.DataSourceViews.Count > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Data source views".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new DataSourceViewsGenerator(Context), generator);
				generator.SetFullProgressInc();
			}

			if (generator.Options.SsasOptions.Cubes && Database.Cubes.Count > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Cubes".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new CubesGenerator(Context), generator);
				generator.SetFullProgressInc();
			}

			if (generator.Options.SsasOptions.Dimensions && Database.Dimensions.Count > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Dimensions".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new DimensionsGenerator(Context), generator);
				generator.SetFullProgressInc();
			}
			// Mining structures come last in the Multidimensional branch, so they follow the
			// dimensions in the document.
			if (generator.Options.SsasOptions.MiningStructures && Database.MiningStructures.Count > 0)
			{
				generator.SetFullProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECTS, "Mining structures".ToLower(), Context.Database.Name, Context.Server);
				GenerateDocumentation(new MiningStructuresGenerator(Context), generator);
				generator.SetFullProgressInc();
			}
		}
	}
	
	/// <summary>
	/// Runs any child generator through the base Generator type, so both branches share one call
	/// path.
	/// </summary>
	private static void GenerateDocumentation(Generator objectsGenerator, DocumentGenerator generator)
	{
		objectsGenerator.Generate(generator);
	}

	private void GenerateProperties(DocumentGenerator generator)
	{
		generator.SetStyle(StyleTypes.Header);
		generator.WriteLine(Database.Name);

		generator.SetStyle(StyleTypes.SecondaryHeader);
		generator.WriteLine("Database overview");
		
		// Columns are added in display order. Each one pairs a getter delegate with its label.
		var dataDescription = new TableDescription<SsasServerContext, SsasDatabaseDatasource>();

		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetCreatedTimestamp), "Created timestamp"));
		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetEstimatedSize), "Estimated size (Bytes)"));
		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetLanguage), "Language"));
		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetLastProcessed), "Last processed"));
		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetLastSchemaUpdate), "Last schema update"));
		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetProcessingPriority), "Processing priority"));
		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetState), "State"));
		dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetScriptingLanguage), "Scripting language"));
		// The Version column is added only when the static
		// SsasDatabaseDatasource.m_databaseMetadata has a scripting language exactly equal to
		// "TMSL" (case-sensitive), so for other values the table has eight columns instead of
		// nine.
		if (SsasDatabaseDatasource.m_databaseMetadata.ScriptingLanguage == "TMSL")
		{
			dataDescription.Columns
			.Add(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>(new TableColumnDataGenerator<SsasServerContext, SsasDatabaseDatasource>.GetStringDataSimple(GetVersion), "Version"));
		}

		// Renders the property table from Database, using a new server context built from
		// Context.Server.
		TableGenerator<SsasServerContext, SsasDatabaseDatasource>.GeneratePropertyTable(generator, new SsasServerContext(Context.Server), Database, dataDescription);
		// The blank line separates the overview table from the object sections that follow.
		generator.WriteLine(" ");
	}
}
}
