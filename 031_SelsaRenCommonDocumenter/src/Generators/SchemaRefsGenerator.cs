/*
 * Writes the documentation section for one schema of the current database. Generate first writes
 * the database name as a bookmarked header, then a summary table with one row per object kind,
 * then one detail section per object kind, each built by a separate per-type generator. All three
 * stages read the same SchemaRefs collections. The type filter and the ShowEmptyNodes option are
 * checked in both the summary and the detail stage, so a kind is skipped in both stages under the
 * same conditions. Each summary row hyperlinks to the link suffix that is also passed to that
 * kind's detail generator.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.FormatItems;
using System;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Generator for schema references
    /// </summary>
    class SchemaRefsGenerator : ObjectsGenerator
    {
        #region Constructors

        public SchemaRefsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Per-schema object collections plus the schema name and link suffix. This must be
        /// assigned before Generate runs, since every stage dereferences it without a null check.
        /// </summary>
        public Internal.ObjectsBySection.SchemaRefs SchemaRefs { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// The order is header, summary table, then detail sections. Summary rows are written
        /// before the sections they link to, so their hyperlinks refer forward to targets that are
        /// written later in the document.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, SchemaRefs.LinkSuffix);
            generator.WriteLine(Database.Name);
            generator.EndBookmark();

            GenerateTypesTable(generator);

            GenerateObjectsByTypeTables(generator);
        }

        /// <summary>
        /// Adds one summary-table row with three cells: an empty first cell, a hyperlink labelled
        /// listName, and the count. The row is skipped when the filter excludes the kind mapped
        /// from imageType. It is also skipped when count is zero and ShowEmptyNodes is off. In
        /// those cases nothing is written, so no partial row is left behind.
        /// </summary>
        void AddObjectsRow(DocumentGenerator generator, ImageType imageType, string listName,
            string linkSuffix, int count)
        {
            if (generator.Filter.IsAnalyzedType(GeneralHelper.GetObjectType(imageType)) == false)
                return;

            if (!generator.Options.ShowEmptyNodes && count == 0)
                return;

            // Only the first, empty cell is inserted under VerticalMiddle. The style is then
            // restored, so the link and count cells use the table style set by GenerateTypesTable.
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.VerticalMiddle);
            generator.InsertCell();
            generator.RestoreStyle();

            generator.InsertCell();
            // The target is built with CombineLinkSuffix, the same way GenerateObjectsByTypeTables
            // builds the suffix for the matching detail generator. For "Tables", both produce the
            // same string.
            generator.InsertHyperlink(listName, Context, CombineLinkSuffix(linkSuffix));
            generator.InsertCell();
            // The count is formatted with the invariant culture, so the text does not depend on
            // the machine's regional settings.
            generator.Write(count.ToString(CultureInfo.InvariantCulture));

            generator.EndRow();
        }
        /// <summary>
        /// Puts the schema's own suffix in front of the per-kind suffix, separated by a dot. For
        /// example, a schema suffix "dbo" and "Tables" give "dbo.Tables".
        /// </summary>
        string CombineLinkSuffix(string linkSuffix)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", SchemaRefs.LinkSuffix, linkSuffix);
        }

        /// <summary>
        /// Runs a detail generator unless the collection is empty and ShowEmptyNodes is off. This
        /// is the same empty rule AddObjectsRow uses, so a kind hidden from the summary table is
        /// also missing here.
        /// </summary>
        static void GenerateDocumentation(Generator objectsGenerator, DocumentGenerator generator, int count)
        {
            if (!generator.Options.ShowEmptyNodes && count == 0)
                return;

            objectsGenerator.Generate(generator);
        }
        /// <summary>
        /// For each object kind, this checks the filter, then hands that kind's collection and
        /// combined link suffix to a freshly created generator. The order of the checks sets the
        /// order of the sections in the document, and it matches the row order in
        /// GenerateTypesTable.
        /// </summary>
        void GenerateObjectsByTypeTables(DocumentGenerator generator)
        {
            if (generator.Filter.IsAnalyzedType(ObjectType.Datatype))
                GenerateDocumentation(new DataTypesGenerator(Context, SchemaRefs.DataTypes,
                    CombineLinkSuffix("Datatypes")), generator, SchemaRefs.DataTypes.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Default))
                GenerateDocumentation(new DefaultsGenerator(Context, SchemaRefs.Defaults,
                    CombineLinkSuffix("Defaults")), generator, SchemaRefs.Defaults.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Function))
                GenerateDocumentation(new FunctionsGenerator(Context, SchemaRefs.Functions,
                    CombineLinkSuffix("Functions")), generator, SchemaRefs.Functions.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Procedure))
                GenerateDocumentation(new ProceduresGenerator(Context, SchemaRefs.Procedures,
                    CombineLinkSuffix("Procedures")), generator, SchemaRefs.Procedures.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Rule))
                GenerateDocumentation(new RulesGenerator(Context, SchemaRefs.Rules,
                    CombineLinkSuffix("Rules")), generator, SchemaRefs.Rules.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Table))
                GenerateDocumentation(new TablesGenerator(Context, SchemaRefs.Tables, CombineLinkSuffix("Tables")), generator, SchemaRefs.Tables.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Trigger))
                GenerateDocumentation(new TriggersGenerator(Context, SchemaRefs.Triggers, CombineLinkSuffix("Triggers")), generator, SchemaRefs.Triggers.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.View))
                GenerateDocumentation(new ViewsGenerator(Context, SchemaRefs.Views, CombineLinkSuffix("Views")), generator, SchemaRefs.Views.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Queue))
                GenerateDocumentation(
                    new QueuesGenerator(Context, SchemaRefs.Queues, CombineLinkSuffix("Queues")),
                    generator, SchemaRefs.Queues.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Sequence))
                GenerateDocumentation(
                    new SynonymsGenerator(Context, SchemaRefs.Sequences,
                        CombineLinkSuffix("Sequences")), generator, SchemaRefs.Sequences.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.Synonym))
                GenerateDocumentation(
                    new SynonymsGenerator(Context, SchemaRefs.Synonyms, CombineLinkSuffix("Synonyms")),
                    generator, SchemaRefs.Synonyms.Count);

            if (generator.Filter.IsAnalyzedType(ObjectType.XMLSchemaCollection))
                GenerateDocumentation(
                    new XmlSchemaCollectionsGenerator(Context, SchemaRefs.XmlSchemaCollections,
                        CombineLinkSuffix("XMLSchemaCollections")), generator,
                    SchemaRefs.XmlSchemaCollections.Count);
        }

        void GenerateTypesTable(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(string.Format(CultureInfo.InvariantCulture, "Schema: '{0}'", SchemaRefs.SchemaName));
            generator.SetStyle(StyleTypes.TableCaption);
            // Three columns. The first has a fixed width of 180, the second's width is left null,
            // and the third is built with the flag set. The whole table is 95, also with the flag.
            generator.StartTable(new[] { new WidthDescription(180), null, new WidthDescription(10, true) }, new WidthDescription(95, true));

            // The header row's first cell is empty. VerticalMiddle is active only while the second
            // cell is inserted, and the style is restored before "Objects" is written.
            generator.InsertCell();
            generator.SaveStyle();
            generator.SetStyle(StyleTypes.VerticalMiddle);

            generator.InsertCell();
            generator.RestoreStyle();
            generator.Write("Objects");
            generator.InsertCell();
            generator.Write("Total");


            generator.EndRow();

            // The table caption style applies only to the header row. Rows added by AddObjectsRow
            // use the table style.
            generator.SetStyle(StyleTypes.Table);

            AddObjectsRow(generator, ImageType.Datatype, "Datatypes", "Datatypes", SchemaRefs.DataTypes.Count);
            AddObjectsRow(generator, ImageType.DefaultImage, "Defaults", "Defaults", SchemaRefs.Defaults.Count);
            AddObjectsRow(generator, ImageType.Function, "Functions", "Functions", SchemaRefs.Functions.Count);
            AddObjectsRow(generator, ImageType.Procedure, "Procedures", "Procedures", SchemaRefs.Procedures.Count);
            AddObjectsRow(generator, ImageType.Rule, "Rules", "Rules", SchemaRefs.Rules.Count);
            AddObjectsRow(generator, ImageType.Table, "Tables", "Tables", SchemaRefs.Tables.Count);
            AddObjectsRow(generator, ImageType.Trigger, "Triggers", "Triggers", SchemaRefs.Triggers.Count);
            AddObjectsRow(generator, ImageType.View, "Views", "Views", SchemaRefs.Views.Count);
            AddObjectsRow(generator, ImageType.Queue, "Queues", "Queues", SchemaRefs.Queues.Count);
            AddObjectsRow(generator, ImageType.Sequence, "Sequences", "Sequences", SchemaRefs.Sequences.Count);
            AddObjectsRow(generator, ImageType.Synonym, "Synonyms", "Synonyms", SchemaRefs.Synonyms.Count);
            AddObjectsRow(generator, ImageType.XmlSchemaCollection, "XML schema collections",
                "XMLSchemaCollections", SchemaRefs.XmlSchemaCollections.Count);
            generator.EndTable();
        }

        #endregion


    }
}
