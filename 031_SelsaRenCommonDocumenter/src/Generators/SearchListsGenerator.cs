/*
 * Documents every search property list in the current database. It writes a bookmarked header,
 * then a one-column table of list names, sorted by name. Then it runs a single
 * SearchPropertyListGenerator once for each list that the table step returns for detailed
 * documentation.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System;
using SelsaRen.Common.Documenter.Internal.FormatItems;


namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generator of search property lists
    /// </summary>
    class SearchListsGenerator : ObjectsGenerator
    {
        #region Constructors

        internal SearchListsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }
        #endregion

        #region Methods

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);

            generator.StartBookmark(Context, "SearchPropertyLists");
            generator.WriteLine("List of search property lists");
            generator.EndBookmark();

            var tableDescription = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>
            {
                Header = "Search property lists",
                OnEmptyList = "No search property lists exist",
                TableWidth = new WidthDescription(95, true),
                CheckObject = null,
                ObjectNameForCounter = "Search property list(s)"
            };
            tableDescription.Columns.Add(new TableColumnObjectNameGenerator());

            // Sorts the database's own list in place. The order therefore persists for any later
            // reader of Database.SearchPropertyLists, and it also fixes the order of the detail
            // sections below.
            Database.SearchPropertyLists.Sort((a, b) => (a.Name.CompareTo(b.Name)));
            var objectsToDocument = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, Database.SearchPropertyLists, tableDescription);


            // One instance is reused for every list, so its target list must be reassigned before
            // each Generate call.
            var generetator = new SearchPropertyListGenerator(Context);

            // The progress maximum is set from the number of lists to document. Each
            // SearchPropertyListGenerator.Generate call then advances it once.
            generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(
                generator.Options, objectsToDocument.Count, ObjectType.SearchPropertyList));
            foreach (Sql2012SearchPropertyList searchPropertyList in objectsToDocument)
            {
                generetator.SearchPropertyList = searchPropertyList;
                generetator.Generate(generator);
            }
        }
        #endregion
    }
}
