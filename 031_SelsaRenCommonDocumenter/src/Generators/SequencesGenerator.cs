/*
 * Writes the sequences chapter: a bookmarked header, a summary table of all sequences sorted by
 * name, and then a full section for each sequence the table generator returns. Detailed sections
 * are produced by one reused SequenceGenerator whose Sequence is swapped per item. The
 * partial-progress maximum is set from the returned count before those sections are written, and
 * each section advances it by one. In batch mode, verbose console lines record the database and
 * each sequence as it is documented.
 */
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

// ReSharper disable once CheckNamespace
namespace SelsaRen.Common.Documenter.Generators
{
    internal class SequencesGenerator : ObjectsGenerator
    {
        private readonly bool generateContents;
        private readonly string linkSuffix;
        /// <summary>
        /// Refers to the database's own Sequences list, so the name sort in Generate reorders that
        /// list in place for other users of it as well.
        /// </summary>
        private readonly List<SqlObject> objectList;

        internal SequencesGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
            objectList = context.Database.Sequences;
            linkSuffix = "Sequences";
            // Fixed to true here, so Generate always writes a detailed section for every returned
            // sequence.
            generateContents = true;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode)
                ConsoleHelper.WriteVerboseLn(
                    string.Format(
                        Resources.DocumentingSequences,
                        Database.Name));

            // Generate the header
            generator.SetStyle(StyleTypes.Header);
            // The header bookmark uses the "Sequences" suffix, giving the chapter a link target
            // separate from the per-sequence bookmarks.
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of sequences");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> td =
                new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

            td.Header = "Sequences";
            td.OnEmptyList = "No sequences exist";
            td.TableWidth = new WidthDescription(95, true);
            td.CheckObject = null;
            td.ObjectNameForCounter = "Sequence(s)";
            // Summary columns are a subset of the detail table: name, owner, description, type and
            // the three yes/no flags.
            td.Columns.Add(new TableColumnObjectNameGenerator());
            td.Columns.Add(new TableColumnOwnerGenerator(Context.Database));
            td.Columns.Add(new TableColumnDescriptionGenerator());
            td.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSequenceType, "Type"));
            td.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetSequenceCycle),
                "Cycling", StyleTypes.VerticalMiddle, new WidthDescription(100)));
            td.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetSequenceIsCache),
                "Cached", StyleTypes.VerticalMiddle, new WidthDescription(100)));
            td.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetSequenceExhausted),
                "Exhausted", StyleTypes.VerticalMiddle, new WidthDescription(100)));

            // Sort
           objectList.Sort((a, b) => a.Name.CompareTo(b.Name));

            // Generate table
            List<SqlObject> allowedobjects = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.
                    GenerateTable(generator, Context, objectList, td);

            // Generate contents for every allowed object
            if (generateContents)
            {
                SequenceGenerator g = new SequenceGenerator(Context);

                // The maximum comes from the count of returned objects, matching the single
                // SetPartialProgressInc call per SequenceGenerator.Generate.
                generator.SetPartialProgressMax(
                    GeneralHelper.GetCountProgressStepForCollection(
                        generator.Options, allowedobjects.Count,
                        ObjectType.Sequence));

                // foreach casts each SqlObject to Sql2012Sequence; an element of another type
                // throws InvalidCastException.
                foreach (Sql2012Sequence q in allowedobjects)
                {
                    if (ConsoleHelper.IsBatchMode)
                        ConsoleHelper.WriteVerboseLn(
                            string.Format(
                                Resources.Documenting,
                                q.Owner, q.Name));

                    // Sequence is set before Generate because DictKey and every generation step
                    // read it.
                    g.Sequence = q;
                    g.Generate(generator);
                }
            }
        }
    }
}
