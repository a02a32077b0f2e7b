/*
 * Writes a bookmarked "List of fulltext catalogs" header and a table of catalog names and, when
 * built with the context-only constructor, follows it with a full section for each listed catalog.
 * That constructor takes the catalogs of the context's database and turns per-catalog sections on;
 * the other takes a caller's list and bookmark suffix and writes only the table. Per-catalog
 * sections reuse one FullTextCatalogGenerator, assigning each catalog before calling its Generate.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen;
using SelsaRen.Common.Documenter.Internal.DataSources;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Class for generation summary information for all fulltext catalogs
    /// </summary>
    internal class FullTextCatalogsGenerator : ObjectsGenerator
    {
        #region Fields

        /// <summary>
        /// True only for the context-only constructor; decides whether per-catalog sections follow
        /// the table.
        /// </summary>
        private readonly bool generateContents;
        private readonly string linkSuffix;
        private readonly List<SqlObject> objectList;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public FullTextCatalogsGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
            objectList = context.Database.FullTextCatalogs;
            linkSuffix = "FullTextCatalogs";
            generateContents = true;
        }

        /// <summary>
        /// The caller picks both the catalogs and the bookmark suffix; only the summary table is
        /// produced.
        /// </summary>
        public FullTextCatalogsGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix) : base(context)
        {
            this.objectList = objectList;
            this.linkSuffix = linkSuffix;
            generateContents = false;
        }

        #endregion

        /// <summary>
        /// Generate documentation for fulltext catalogs
        /// </summary>
        /// <param name="generator">Document generator</param>
        internal override void Generate(DocumentGenerator generator)
        {
            #region Console writeline

            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(String.Format(Resources.DocumentingFullTextCatalog, Database.Name));
            
            #endregion

            #region Bookmark + Title

            generator.SetStyle(StyleTypes.Header);

            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of fulltext catalogs");
            generator.EndBookmark();

            #endregion

            #region Generate table

            // OnEmptyList gives the text used when there are no catalogs, and ObjectNameForCounter
            // labels the catalog count.
            var td = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                         {
                             Header = "Fulltext catalogs",
                             OnEmptyList = "No fulltext catalogs exist",
                             TableWidth = new WidthDescription(95, true),
                             CheckObject = null,
                             ObjectNameForCounter = "fulltext catalog(s)"
                         };
            
            td.Columns.Add(new TableColumnObjectNameGenerator());
            

            // Sorts objectList in place by Name using string.CompareTo, a culture-sensitive
            // comparison, so the list held by the caller or database is reordered as well.
            objectList.Sort((a, b) => a.Name.CompareTo(b.Name));

            // The loop below walks the list returned by GenerateTable, not objectList, so only
            // catalogs in that result get their own section.
            List<SqlObject> ftcList = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, objectList, td);

            #endregion

            if (generateContents)
            {
                // The progress maximum is set from the returned count before any catalog section
                // advances progress.
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, ftcList.Count, ObjectType.FullTextCatalog));
                var fullTextCatalogGenerator = new FullTextCatalogGenerator(Context);
                // The foreach casts each SqlObject to SqlFulltextCatalog, so an element of any
                // other type throws InvalidCastException.
                foreach (SqlFulltextCatalog fullTextCatalog in ftcList)
                {
                    if (ConsoleHelper.IsBatchMode)
                        ConsoleHelper.WriteVerboseLn(String.Format(Resources.Documenting, fullTextCatalog.Owner, fullTextCatalog.Name));
                    // Must precede Generate, because the reused generator takes its catalog and
                    // option key only from this setter.
                    fullTextCatalogGenerator.FullTextCatalog = fullTextCatalog;
                    fullTextCatalogGenerator.Generate(generator);
                }
            }
        }
    }
}
