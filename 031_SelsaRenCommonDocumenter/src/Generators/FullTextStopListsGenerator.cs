using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// The list of full-text stop lists and a section for each (on the pattern of
    /// SearchListsGenerator).
    /// </summary>
    internal class FullTextStopListsGenerator : ObjectsGenerator
    {
        internal FullTextStopListsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, "FullTextStopLists");
            generator.WriteLine("List of full text stop lists");
            generator.EndBookmark();

            var tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>
            {
                Header = "Full text stop lists",
                OnEmptyList = "No full text stop lists exist",
                TableWidth = new WidthDescription(95, true),
                CheckObject = null,
                ObjectNameForCounter = "Full text stop list(s)"
            };
            tableDescription.Columns.Add(new TableColumnObjectNameGenerator());
            tableDescription.Columns.Add(new TableColumnDescriptionGenerator());

            Database.FullTextStopLists.Sort((a, b) => a.Name.CompareTo(b.Name));
            List<SqlObject> stopLists = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.FullTextStopLists, tableDescription);

            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, stopLists.Count, ObjectType.FullTextStopList));
            var stopListGenerator = new FullTextStopListGenerator(Context);
            foreach (Sql2008FullTextStopList stopList in stopLists)
            {
                stopListGenerator.StopList = stopList;
                stopListGenerator.Generate(generator);
            }
        }
    }

    /// <summary>
    /// One full-text stop list's section: title, description, properties, its stop words, extended properties and
    /// script. StopList is set before each Generate call.
    /// </summary>
    internal class FullTextStopListGenerator : ObjectGenerator
    {
        public FullTextStopListGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        public Sql2008FullTextStopList StopList { get; set; }

        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.FullTextStopList, StopList, Context); }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.StartBookmark(Context, StopList);
            GenerateTitle(generator, StopList, "Full text stop list",
                          GeneralHelper.GetFullObjectName(Database, StopList, generator.Options));
            generator.EndBookmark();

            GenerateDescription(generator, StopList, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Full text stop list properties");
                var propertyTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetName, Resources.NAME_COLUMN_CAPTION));
                propertyTable.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
                propertyTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, StopList, propertyTable);

                var stopWords = new List<SqlSubObject>();
                foreach (SqlSubObject stopWord in StopList.StopWords)
                    stopWords.Add(stopWord);
                var stopWordTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>
                {
                    Header = "Stop words",
                    OnEmptyList = "No stop words exist",
                    ObjectNameForCounter = "stop word(s)"
                };
                stopWordTable.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetFulltextStopword, "Stop word"));
                stopWordTable.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetFulltextLanguageId, "Language id"));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, stopWords, stopWordTable);
            }
            generator.SetPartialProgressInc();
            GenerateExtendedProperties(generator, StopList);
            GenerateSqlScript(generator, StopList);
        }
    }
}
