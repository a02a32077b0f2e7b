/*
 * Writes the documentation section for one sequence: a bookmarked title, its description, an
 * optional properties table, dependencies, extended properties, an optional permissions table and
 * the creation script, in that order. The caller assigns Sequence before each Generate call, and
 * every step reads it, including DictKey, which selects the per-object options that switch the
 * properties, extended-property and permission parts on or off. The properties table is built
 * column by column, and two of its columns depend on the database's compatibility and on whether
 * the sequence is cached.
 */
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

// ReSharper disable once CheckNamespace
namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// Sequence must be assigned before Generate or DictKey is used, because both read it; one
    /// instance can document several sequences by reassigning it between calls.
    /// </summary>
    internal class SequenceGenerator : ObjectGenerator
    {
        internal SequenceGenerator(IDatabaseContext<IDatabaseDatasource> context) :
            base(context)
        {
        }

        /// <summary>
        /// Recomputed on every read from the current Sequence and Context, so it follows
        /// reassignments of Sequence; it is the key passed to IsChecked for "Properties",
        /// "ExtendedProperties" and "Permissions".
        /// </summary>
        internal string DictKey
        {
            get
            {
                return DictKeyProvider.GetObjectKey(
                    ObjectType.Sequence, Sequence, Context);
            }
        }

        internal Sql2012Sequence Sequence
        {
            get; set;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            // The bookmark wraps only the title, so links to this sequence land on its heading;
            // EndBookmark closes it before the description is written.
            generator.StartBookmark(Context, (SqlObject)Sequence);
            GenerateTitle(generator, Sequence, "Sequence",
                GeneralHelper.GetFullObjectName(Database,
                    Sequence, generator.Options));
            generator.EndBookmark();

            // The flag tells GenerateDescription whether extended properties are enabled for this
            // sequence's key.
            GenerateDescription(generator, Sequence,
                generator.Options.DbOptions.DbObjectOptionCollection
                    .IsChecked(DictKey, "ExtendedProperties"));

            GenerateProperties(generator);

            // Advances partial progress once per sequence; the caller sets the maximum from the
            // number of sequences it documents.
            generator.SetPartialProgressInc();

            GenerateDependencies(generator, Sequence);
            GenerateExtendedProperties(generator, Sequence);

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(
                DictKey, "Permissions"))
            {
                // Uses the shared static permissionDescriptions list, which fixes the permissions
                // shown and their column captions.
                GenerateObjectPermissions(
                    generator, Sequence, permissionDescriptions);
            }

            // The script is written last, after every descriptive part.
            GenerateSqlScript(generator, Sequence);
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            // The whole section, header included, is skipped when "Properties" is not checked for
            // this sequence.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(
                DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Sequence properties");

                var td = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

                // The Schema column is added only when the database reports IsSql2005Compatible;
                // otherwise the table starts with the owner column.
                if (Context.Database.IsSql2005Compatible)
                    td.Columns.Add(
                        new TableColumnLinkGenerator<SqlObject>(
                            DelegateHelper.GetSchemaObject,
                            "Schema"));

                td.Columns.
                    Add(new TableColumnLinkGenerator<SqlObject>(
                        DelegateHelper.GetOwnerObject,
                        Resources.COLUMN_OWNER));
                td.Columns.
                    Add(new TableColumnCreationDateGenerator("Date"));
                td.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                    DelegateHelper.GetSequenceType, "Type"));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetSequenceStart),
                    "START WITH"));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetSequenceIncrement),
                    "INCREMENT BY"));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetSequenceMinValue),
                    "MINVALUE"));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetSequenceMaxValue),
                    "MAXVALUE"));
                td.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetSequenceCycle),
                    "Cycling", new WidthDescription(100)));
                td.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetSequenceIsCache),
                    "Cached", new WidthDescription(100)));

                // Cache size appears only for cached sequences, so column counts differ between
                // sequences: a cached one on a compatible database gets 15 columns, an uncached
                // one 14.
                if (Sequence.IsCached)
                    td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                        new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetSequenceCache),
                        "Cache size"));

                td.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetSequenceExhausted),
                    "Exhausted", new WidthDescription(100)));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetScale),
                    "Scale"));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetPrecision),
                    "Precision"));
                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetOrder),
                    "Order"));

                td.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetId),
                    Resources.COLUMN_ID));

                // Renders td as a property table for the single current Sequence.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.
                    GeneratePropertyTable(generator, Context, Sequence, td);
            }
        }

        /// <summary>
        /// Pairs each permission name with its column caption; the embedded line breaks split the
        /// longer captions over two lines.
        /// </summary>
        private static readonly PermissionDescription[] permissionDescriptions = new[]
        {
            new PermissionDescription("ALTER", "Alter"),
            new PermissionDescription("CONTROL", "Control"),
            new PermissionDescription("REFERENCES", "DRI"),
            new PermissionDescription("TAKE OWNERSHIP", "Take\r\nOwnership"),
            new PermissionDescription("UPDATE", "Update"),
            new PermissionDescription("VIEW DEFINITION", "View\r\nDefinition")
        };
    }
}
