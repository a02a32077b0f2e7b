/*
 * Documents a list of database functions. It writes a bookmarked heading and a summary table
 * giving each function's owner, description, type, flags and creation date. In database-wide mode
 * it then adds a detailed section for each function, produced by FunctionGenerator. The first
 * constructor takes the database's own function list and turns the detail sections on. The second
 * takes a prepared list and a bookmark suffix and writes only the summary table. The list is
 * sorted in place by name before the table is built, so the caller's list is reordered.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Generators
{

    internal class FunctionsGenerator : ObjectsGenerator
    {
        #region Fields

        /// <summary>
        /// True only when the database-wide constructor is used; it controls the per-function
        /// detail pass and its progress setup.
        /// </summary>
        private readonly bool generateContents;
        /// <summary>
        /// Bookmark name for the heading, so callers passing their own list can link to a separate
        /// anchor.
        /// </summary>
        private readonly string linkSuffix;
        private readonly List<SqlObject> objectList;

        #endregion Fields

        #region Constructors

        public FunctionsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
            // Holds the database's list itself rather than a copy, so the sort in Generate also
            // reorders it for anyone who reads it later.
            objectList = context.Database.Functions;
            linkSuffix = "Functions";
            generateContents = true;
        }

        public FunctionsGenerator(IDatabaseContext<IDatabaseDatasource> context,
            List<SqlObject> objectList, string linkSuffix)
            : base(context)
        {
            this.objectList = objectList;
            this.linkSuffix = linkSuffix;
            generateContents = false;
        }

        #endregion Constructors

        #region Internal methods

        internal override void Generate(DocumentGenerator generator)
        {
            // Progress text goes to the console only in batch mode.
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingFunctions, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            // The heading bookmark uses linkSuffix, which is "Functions" for the database-wide
            // list and the caller's value otherwise.
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of functions");
            generator.EndBookmark();

            var tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            tableDesc.TableWidth = new WidthDescription(95.0d, true);
            tableDesc.Header = "Functions";
            tableDesc.ObjectNameForCounter = "Function(s)";
            tableDesc.OnEmptyList = "No functions exist";

            tableDesc.Columns.Add(new TableColumnObjectNameGenerator("Name", new WidthDescription(120d), false));
            tableDesc.Columns.Add(new TableColumnOwnerGenerator(Database, new WidthDescription(60d)));
            tableDesc.Columns.Add(new TableColumnDescriptionGenerator
                ("Description", new WidthDescription(170d)));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>
                (new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                .GetStringDataSimple(DelegateHelper.GetFunctionType), "Type", new WidthDescription(50d)));
            tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>
                (new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue
                (DelegateHelper.GetSchemaBound), "Schema bound", StyleTypes.VerticalMiddle, new WidthDescription(80d)));
            tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>
                (new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue
                (DelegateHelper.GetDeterministic), "Deterministic", StyleTypes.VerticalMiddle, new WidthDescription(100d)));
            tableDesc.Columns.Add(new TableColumnYesNoGenerator<SqlObject>
                (new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>,
                SqlObject>.GetBooleanValue(DelegateHelper.GetEncrypted), "Encrypted", StyleTypes.VerticalMiddle, new WidthDescription(80d)));
            tableDesc.Columns.Add(new TableColumnCreationDateGenerator
                ("Creation date", new WidthDescription(80d)));

            // Sorts by Name using string.CompareTo, which compares by the current culture; the
            // table rows and the detail sections then appear in this order.
            objectList.Sort(
                delegate (SqlObject a, SqlObject b)
                {
                    return a.Name.CompareTo(b.Name);
                });

            // GenerateTable returns the objects it placed in the table, and the detail pass
            // iterates that result rather than objectList.
            var objects = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                .GenerateTable(generator, Context, objectList, tableDesc);

            if (generateContents)
            {
                // Sets the progress range from the number of functions in the table, before any
                // detail section is written.
                generator.SetPartialProgressMax(GeneralHelper
                    .GetCountProgressStepForCollection(generator.Options, objects.Count, ObjectType.Function));

                // One FunctionGenerator is reused for every function; its Function property is
                // reassigned before each Generate call.
                var functionGenerator = new FunctionGenerator(Context);

                // The foreach casts each element to SqlFunction, so an object of any other type in
                // the list throws InvalidCastException here.
                foreach (SqlFunction item in objects)
                {
                    if (ConsoleHelper.IsBatchMode)
                    {
                        ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, item.Owner, item.Name));
                    }

                    functionGenerator.Function = item;
                    functionGenerator.Generate(generator);
                }
            }
        }

        #endregion Internal methods
    }
}
