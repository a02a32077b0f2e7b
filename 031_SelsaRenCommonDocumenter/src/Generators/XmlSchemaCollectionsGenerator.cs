/*
 * Writes the list table of XML schema collections and, when built for a whole database, a detail
 * section for each listed collection. The first constructor takes the database's own collection
 * list and turns detail output on. The second takes any list and link suffix and produces only the
 * table. Generate sorts the list by name, passes it to TableGenerator, and hands the returned list
 * to one reused XmlSchemaCollectionGenerator.
 */
namespace SelsaRen.Common.Documenter.Generators
{
	using System.Collections.Generic;
	using System.Windows.Forms;
	using Scripting = SelsaRen.Common.Scripting;
	using SelsaRen.Common.Documenter.Contexts;
	using SelsaRen.Common.Documenter.Helpers;
	using SelsaRen.Common.Documenter.Internal;
	using SelsaRen.Common.Documenter.Internal.DataSources;
	using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

	internal class XmlSchemaCollectionsGenerator : ObjectsGenerator
	{
		private readonly bool generateContents;
		private readonly string linkSuffix;
		private readonly List<Scripting.SqlObject> objectList;

		public XmlSchemaCollectionsGenerator(IDatabaseContext<IDatabaseDatasource> context)
			: base(context)
		{
			objectList = context.Database.XmlSchemaCollections;
			linkSuffix = $"XMLSchemaCollections";
			generateContents = true;
		}

		public XmlSchemaCollectionsGenerator(IDatabaseContext<IDatabaseDatasource> context, List<Scripting.SqlObject> objectList, string linkSuffix)
			: base(context)
		{
			this.objectList = objectList;
			this.linkSuffix = linkSuffix;

			generateContents = false;
		}

		internal override void Generate(DocumentGenerator generator)
		{
			// Verbose console lines are written only in batch mode.
			if (ConsoleHelper.IsBatchMode)
			{
				ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingXmlSchema, Database.Name));
			}

			generator.SetStyle(StyleTypes.Header);
			generator.StartBookmark(Context, linkSuffix);
			generator.WriteLine("List of XML schema collections");
			generator.EndBookmark();

			TableDescription<IDatabaseContext<IDatabaseDatasource>, Scripting.SqlObject> xmlSchemaTable = new()
			{
				Header = "XML schema collections",
				TableWidth = new WidthDescription(95d, true),
				ObjectNameForCounter = $"XML schema collection(s)",
				OnEmptyList = "No xml schema collections exist"
			};

			xmlSchemaTable.Columns.Add(new TableColumnObjectNameGenerator());
			xmlSchemaTable.Columns.Add(new TableColumnOwnerGenerator(Context.Database));
			xmlSchemaTable.Columns.Add(new TableColumnDescriptionGenerator());

			// Sorts in place, so the caller's or the database's list is reordered;
			// string.CompareTo compares using the current culture.
			objectList.Sort(delegate (Scripting.SqlObject a, Scripting.SqlObject b)
			{
				return a.Name.CompareTo(b.Name);
			});

			// Detail sections and the progress maximum use this returned list, not objectList.
			List<Scripting.SqlObject> realObjectList = TableGenerator<IDatabaseContext<IDatabaseDatasource>, Scripting.SqlObject>.GenerateTable(generator, Context, objectList, xmlSchemaTable);

			if (generateContents)
			{
				generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, realObjectList.Count, ObjectType.XMLSchemaCollection));

				// One generator instance is reused; its SchemaCollection is swapped before each
				// Generate call.
				XmlSchemaCollectionGenerator generate = new(Context);

				// foreach casts each item, so every returned object must be a
				// Sql2005XmlSchemaCollection.
				foreach (Scripting.Sql2005XmlSchemaCollection schemaCollection in realObjectList)
				{
					if (ConsoleHelper.IsBatchMode)
					{
						ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, schemaCollection.Owner, schemaCollection.Name));
					}

					generate.SchemaCollection = schemaCollection;
					generate.Generate(generator);
				}

			}
		}
	}
}
