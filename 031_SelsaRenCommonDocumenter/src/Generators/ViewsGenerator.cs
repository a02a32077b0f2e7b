using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.DocumenterOptions;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
	/// <summary>
	/// Generates Views
	/// </summary>
	internal class ViewsGenerator : ObjectsGenerator
	{
		/// <summary>
		/// Set only by the constructor; false means only the views list is written, with no
		/// detailed view sections.
		/// </summary>
		private readonly bool generateContents;
		private readonly string linkSuffix;
		private readonly List<SqlObject> objectList;

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewsGenerator"/> class.
		/// </summary>
		/// <param name="context">The datasource context.</param>
		public ViewsGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
		{
			// The full view collection of the database is sorted in place later, so its order
			// changes for every reader.
			objectList = context.Database.Views;
			linkSuffix = "Views";
			generateContents = true;
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="ViewsGenerator"/> class.
		/// This generator generates information for passed item but doesn't generate object contents.
		/// </summary>
		/// <param name="context">The datasource context.</param>
		/// <param name="objectList">The list of objects where views must be placed.</param>
		/// <param name="linkSuffix">The suffix which is added to the link bookmark.</param>
		public ViewsGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix) : base(context)
		{
			// The caller's list is stored by reference and sorted in place by Generate.
			this.objectList = objectList;
			this.linkSuffix = linkSuffix;
			generateContents = false;
		}

		/// <summary>
		/// Generates information related to Views
		/// </summary>
		/// <param name="generator">The <see cref="T:SelsaRen.Common.Documenter.DocumentGenerator"></see>.</param>
		internal override void Generate(DocumentGenerator generator)
		{
			//Generates information about Views
			if (ConsoleHelper.IsBatchMode)
			{
				ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingViews, Database.Name));
			}
			generator.SetStyle(StyleTypes.Header);
			// The bookmark name is the link suffix, so callers of the second constructor choose
			// the target that their links use.
			generator.StartBookmark(Context, linkSuffix);
			generator.WriteLine("List of views");
			generator.EndBookmark();
			TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> description =
				new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
			description.Header = "Views";
			description.TableWidth = new WidthDescription(95d, true);
			description.ObjectNameForCounter = "view(s)";
			description.OnEmptyList = "No views exist";
			description.Columns.Add(new TableColumnObjectNameGenerator());
			description.Columns.Add(new TableColumnOwnerGenerator(Database));
			// Fixed widths: description 200, Schema bound 115, Encrypted 85; the remainder goes to
			// the other columns within the 95 table width.
			description.Columns.Add(new TableColumnDescriptionGenerator("Description", new WidthDescription(200)));
			description.Columns.Add(
				new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetSchemaBound, "Schema bound",
				                                         StyleTypes.VerticalMiddle, new WidthDescription(115)));
			description.Columns.Add(
				new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetEncrypted, "Encrypted", StyleTypes.VerticalMiddle, new WidthDescription(85)));
			description.Columns.Add(new TableColumnCreationDateGenerator());
			// Sorts by Name with the current culture before the table is built, so the list and
			// detail order match.
			objectList.Sort((a, b) => a.Name.CompareTo(b.Name));
			var viewList = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, objectList,
			                                                      description);
			// Progress max is set only when details follow, as only those advance the partial bar.
			if (generateContents)
			{
				generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, viewList.Count, ObjectType.View));
				// One ViewGenerator is reused, and SetView must run before each Generate.
				ViewGenerator viewGenerator = new ViewGenerator(Context);
				foreach (SqlView view in viewList)
				{
					if (ConsoleHelper.IsBatchMode)
					{
						ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, view.Owner, view.Name));
					}
					viewGenerator.SetView(view);
					viewGenerator.Generate(generator);
				}
			}
		}
	}
}
