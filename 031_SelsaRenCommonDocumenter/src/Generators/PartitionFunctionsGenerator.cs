using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
	class PartitionFunctionsGenerator : ObjectsGenerator
	{
		#region Constructors

		/// <summary>
		/// Main constructor that sets context
		/// </summary>
		/// <param name="context">Context data</param>
		public PartitionFunctionsGenerator(IDatabaseContext<IDatabaseDatasource> context)
			: base(context)
		{
		}

		#endregion
		#region Methods
		
		/// <summary>
		/// Generate documentation for the list of all partition functions
		/// </summary>
		/// <param name="generator">Document generator</param>
		internal override void Generate(DocumentGenerator generator)
		{
			// Console progress lines are written only in batch mode; interactive runs report
			// through the progress bar.
			if (ConsoleHelper.IsBatchMode)
				ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingPartitionFunc, Database.Name));
			

			//set the header format
			generator.SetStyle(StyleTypes.Header);

			//mark location for partition function list
			generator.StartBookmark(Context, "PartitionFunctions");
			
			//set the title
			generator.WriteLine("List of Partition functions");
			//mark end of location for partition function list
			generator.EndBookmark();

			// Create structure for drawing the list
			var tableStructure = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
			// the header of the list
			tableStructure.Header = "Partition Functions";
			// the message for empty list
			tableStructure.OnEmptyList = "No partition functions exist";
			// The second argument marks 95 as a different kind of width than the plain widths used
			// for columns.
			tableStructure.TableWidth = new WidthDescription(95, true);
			//always generate list
			tableStructure.CheckObject = null;
			// type name for the counter message
			tableStructure.ObjectNameForCounter = "partition function(s)";
			// add columns to be drawn
			tableStructure.Columns.Add(new TableColumnObjectNameGenerator());
			// Default constructors are used here, so captions and widths come from each column
			// generator's defaults.
			tableStructure.Columns.Add(new TableColumnDescriptionGenerator());
			tableStructure.Columns.Add(new TableColumnCreationDateGenerator());

			// we always need this list ordered alphabetically
			Database.PartitionFunctions.Sort(delegate(SqlObject a, SqlObject b) { return a.Name.CompareTo(b.Name); });

			// and finally, draw the list :)
			var rtfDict = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(
				generator, this.Context, Database.PartitionFunctions, tableStructure);
			//set the increment for progress bar
			generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options,
				rtfDict.Count, ObjectType.PartitionFunction));

			// One generator is reused for every function; its PartitionFunction must be set before
			// each Generate call because DictKey and all output read it.
			var partitionFunctionGenerator = new PartitionFunctionGenerator(Context);
			// Only the objects returned by GenerateTable get their own sections, and the progress
			// maximum above is computed from that same count, so the two stay in step.
			foreach (Sql2005PartitionFunction partitionFunction in rtfDict)
			{
				if (ConsoleHelper.IsBatchMode)
					ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, partitionFunction.Owner, partitionFunction.Name));
				
				// Assigned immediately before Generate so the bookmark, title and DictKey lookup
				// all refer to this function.
				partitionFunctionGenerator.PartitionFunction = partitionFunction;
				partitionFunctionGenerator.Generate(generator);
			}

			
		}
		#endregion
	}
}
