/*
 * Writes the operators part of the document. It opens an "Operators" bookmarked heading, then
 * builds a name-sorted summary table of name and category. After that it inserts the server
 * overview, and finally writes a detail section for each operator through a single reused
 * OperatorGenerator. Partial progress is sized from the operator count before the detail loop
 * starts.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

namespace SelsaRen.Common.Documenter.ServerGenerators
{
	/// <summary>
	/// Generator for operators
	/// </summary>
	internal class OperatorsGenerator : BaseServerObjectsGenerator
	{
		#region Constructor

		/// <summary>
		/// Constructor of the generator
		/// </summary>
		/// <param name="context">Server context</param>
		public OperatorsGenerator(ServerContext context)
			: base(context)
		{
		}

		#endregion

		#region Methods
		internal override void Generate(DocumentGenerator generator)
		{
			generator.InsertHtml("<h3>Operators</h3>");

			// List of Operators
			generator.SetStyle(StyleTypes.Header);

			// The bookmark name "Operators" matches the link suffix that ServerObjectsGenerator
			// passes for the Operators row of its index table.
			generator.StartBookmark(context, "Operators");

			generator.WriteLine("List of Operators");

			generator.EndBookmark();

			TableDescription<ServerContext, ServerObject> tableDescription = new TableDescription<ServerContext, ServerObject>();

			tableDescription.Header = "Operators";
			tableDescription.OnEmptyList = "No server operators";
			tableDescription.TableWidth = new WidthDescription(95, true);
			tableDescription.CheckObject = null;
			tableDescription.ObjectNameForCounter = "operator(s)";
			tableDescription.Columns.Add(new TableColumnServerObjectNameGenerator());
			tableDescription.Columns.Add(new TableColumnDataGenerator<ServerContext, ServerObject>(new TableColumnDataGenerator<ServerContext, ServerObject>.GetStringDataSimple(DelegateHelper.GetOperatorCategory), "Category"));

			// Sorting a copy leaves the order of context.Operators untouched.
			List<ServerObject> operators = new List<ServerObject>(context.Operators);
			operators.Sort(new ServerObjectComparerByName());

			// Details are written for the list GenerateTable returns, not for the sorted input
			// list.
			List<ServerObject> operatorCollection = TableGenerator<ServerContext, ServerObject>.GenerateTable(generator, context, operators, tableDescription);

			Generator.InsertServerOverview(generator, context);

			OperatorGenerator generators = new OperatorGenerator(context);
			// The maximum must be set before the loop, because each OperatorGenerator.Generate
			// call advances partial progress once.
			generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, operatorCollection.Count, ObjectType.Operator));
			foreach (ServerObject item in operatorCollection)
			{
				// ServerObject has to be assigned before Generate, because the one generator
				// instance carries the current operator between iterations.
				generators.ServerObject = item;
				generators.Generate(generator);
			}
		}

		#endregion
	}
}
