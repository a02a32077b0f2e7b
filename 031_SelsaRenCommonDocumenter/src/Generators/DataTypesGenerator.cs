/*
 * Writes the list-of-datatypes section: a bookmarked header, a summary table of datatypes and,
 * when asked, a full section for each datatype. The one-argument constructor takes the database's
 * own DataTypes list with the "Datatypes" suffix and turns on per-type sections. The
 * three-argument constructor takes a list and suffix from the caller and writes only the summary
 * table. Generate sorts the list by name in place, renders the table, and then drives a single
 * DataTypeGenerator over the rows the table returns.
 */
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using ColumnGenerators = SelsaRen.Common.Documenter.Internal.ColumnGenerators;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Datatypes generator class.
    /// </summary>
    internal class DataTypesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// Should datatype definition
        /// generated.
        /// </summary>
        private readonly bool generateContents;

        /// <summary>
        /// File name suffix.
        /// </summary>
        private readonly string linkSuffix;

        /// <summary>
        /// List of object to process.
        /// </summary>
        private readonly List<SqlObject> objectList;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="context">Current document generation state</param>
        public DataTypesGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
            // The field holds a reference to the database's list, so the name sort in Generate
            // reorders that list itself.
            objectList = context.Database.DataTypes;
            linkSuffix = "Datatypes";

            generateContents = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="objectList"></param>
        /// <param name="linkSuffix"></param>
        public DataTypesGenerator(
            IDatabaseContext<IDatabaseDatasource> context,
            List<SqlObject> objectList,
            string linkSuffix) : base(context)
        {
            this.objectList = objectList;
            this.linkSuffix = linkSuffix;
            // With this constructor only the summary table is written; no per-datatype sections
            // follow.
            generateContents = false;
        }

        /// <summary>
        /// Make docu part for datatypes
        /// </summary>
        /// <param name="generator">Current instance of DOC generator in use</param>
        internal override void Generate(DocumentGenerator generator)
        {
            // Verbose console output is written only in batch mode.
            if (ConsoleHelper.IsBatchMode)
            {
                ConsoleHelper.WriteVerboseLn(string.Format(Resources.DocumentingDataTypes, Database.Name));
            }

            //put list of datatypes
            generator.SetStyle(StyleTypes.Header);
            // The bookmark name comes from linkSuffix, so each list written by this class can be
            // given its own anchor.
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine(@"List of datatypes");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> desc =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
            desc.Header = @"Datatypes";
            desc.TableWidth = new WidthDescription(95, true);
            desc.ObjectNameForCounter = @"datatype(s)";
            desc.OnEmptyList = @"No datatypes exist";

            desc.Columns.Add(new ColumnGenerators.TableColumnObjectNameGenerator(Resources.NAME_COLUMN_CAPTION,
                new WidthDescription(25, true), true));
            // The owner column is added only for SQL 2005 compatible databases, matching the
            // detail tables.
            if (Context.Database.IsSql2005Compatible)
            {
                desc.Columns.Add(new ColumnGenerators.TableColumnOwnerGenerator(Database));
            }

            desc.Columns.Add(new ColumnGenerators.TableColumnDataGenerator<SqlObject>(DelegateHelper.GetStorageType,
                @"Storage type"));
            desc.Columns.Add(new ColumnGenerators.TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetAllowNulls,
                @"Allow NULLs",
                StyleTypes.VerticalMiddle,
                new WidthDescription(100)));
            desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetRuleObject, @"Rule",
                new WidthDescription(100)));
            desc.Columns.Add(new ColumnGenerators.TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetDefaultObject,
                @"Default",
                new WidthDescription(100)));

            //put table with related info
            objectList.Sort((a, b) => a.Name.CompareTo(b.Name));
            // The list was sorted by name just above; the list that GenerateTable returns is what
            // drives the detail loop below.
            List<SqlObject> sortedList = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(
                generator,
                Context,
                objectList,
                desc);

            //put data type parts
            if (generateContents)
            {
                // The maximum is set from the row count before the loop, because each
                // DataTypeGenerator.Generate call advances the progress by one step.
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options,
                    sortedList.Count,
                    ObjectType.Datatype));

                // One generator instance is reused, so SetDataType must come before every Generate
                // call to reset the type that DictKey and the output read.
                DataTypeGenerator dtGenerator = new DataTypeGenerator(Context);
                // The loop casts each SqlObject to SqlDataType, so an element of any other type
                // throws an InvalidCastException here.
                foreach (SqlDataType dtype in sortedList)
                {
                    if (ConsoleHelper.IsBatchMode)
                    {
                        ConsoleHelper.WriteVerboseLn(string.Format(Resources.Documenting, dtype.Owner, dtype.Name));
                    }

                    dtGenerator.SetDataType(dtype);
                    dtGenerator.Generate(generator);
                }
            }
        }
    }
}
