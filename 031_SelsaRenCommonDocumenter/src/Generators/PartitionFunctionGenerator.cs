/*
 * Writes the section for a single partition function: a bookmarked title, a description, an
 * optional properties table, and then dependencies, extended properties and script. Generate reads
 * only the partitionFunction field, so the caller sets PartitionFunction first and may then reuse
 * one instance for each function in turn. The per-object option switches are looked up through
 * DictKey.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
	/// <summary>
	/// Derives from ObjectGenerator, not ObjectsGenerator, so any extended-properties output comes
	/// from the base ObjectGenerator.
	/// </summary>
	class PartitionFunctionGenerator : ObjectGenerator
	{
		#region Fields
		//partition function
		private Sql2005PartitionFunction partitionFunction;
		#endregion

		#region Constructors
		/// <summary>
		/// Use this constructor to save context in variable and avoid larger methods arguments list
		/// </summary>
		/// <param name="context">Context data</param>
		public PartitionFunctionGenerator(IDatabaseContext<IDatabaseDatasource> context)
			: base(context)
		{
		}
		#endregion

		#region Properties
		internal string DictKey
		{
			get
			{
				// Computed on every read from the object type, the current function and the
				// context, so the key follows whichever function was assigned last.
				return DictKeyProvider.GetObjectKey(ObjectType.PartitionFunction, partitionFunction, Context);
			}
		}

		/// <summary>
		/// Set partition function
		/// </summary>
		public Sql2005PartitionFunction PartitionFunction
		{
			// Write-only; Generate uses this field throughout, so assign it before each call.
			set { partitionFunction = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Generate documentation for the current partition function
		/// </summary>
		/// <param name="generator">Document generator</param>
		internal override void Generate(DocumentGenerator generator)
		{
			// The bookmark wraps only the title, which gives links to this function a target at
			// its heading.
			generator.StartBookmark(Context, partitionFunction);
			GenerateTitle(generator, partitionFunction, "Partition function",
				GeneralHelper.GetFullObjectName(Database, partitionFunction, generator.Options));
			generator.EndBookmark();

			// description
			ObjectGenerator.GenerateDescription(generator, partitionFunction,
				generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

			// properties
			if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
			{
				// generate header at the beginning of the section 
				generator.SetStyle(StyleTypes.SecondaryHeader);
				// The secondary-header style set just above applies to this caption line.
				generator.WriteLine("Partition function properties ");
				// Create structure for drawing a table
				var tableStructure = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
				// Rows come out in the order the columns are added: creation date, range,
				// parameter type, collation and ID, each read through DelegateHelper.
				tableStructure.Columns.Add(new TableColumnDataGenerator<SqlObject>(
				new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetCreationDate),
				Resources.COLUMN_CREATION_DATE));
				tableStructure.Columns.Add(new TableColumnDataGenerator<SqlObject>(
				new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
							DelegateHelper.GetRangeOfPartitionFunction), "Range"));
				tableStructure.Columns.Add(new TableColumnDataGenerator<SqlObject>(
				new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
							DelegateHelper.GetParameterTypeOfPartitionFunction), "Parameter type"));
				tableStructure.Columns.Add(new TableColumnDataGenerator<SqlObject>(
				new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
							DelegateHelper.GetCollationOfPartitionFunction), "Collation"));
				tableStructure.Columns.Add(new TableColumnDataGenerator<SqlObject>(
				new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(
							DelegateHelper.GetId), Resources.COLUMN_ID));

				// and finally, draw the table :)
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, partitionFunction, tableStructure);
			}
			// This sits outside the properties check, so the progress bar advances once per
			// function whether or not the table was written.
			generator.SetPartialProgressInc();

			// dependencies
			GenerateDependencies(generator, partitionFunction);

			// extended properties
			GenerateExtendedProperties(generator, partitionFunction);

			// script
			GenerateSqlScript(generator, partitionFunction);
		}
		#endregion
	}
}
