/*
 * Writes the documentation section for one trigger. It starts with a bookmarked header naming the
 * trigger and its parent, then adds description, property, creation-option and type tables, and
 * ends with dependencies, extended properties and the SQL script. The Trigger setter must be
 * called before Generate or DictKey, because both read the stored trigger. Each optional block is
 * switched on or off by the per-object option collection, looked up with DictKey plus a section
 * name. The progress step advances once, after the type table and before the trailing sections.
 */
using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Generators
{
    internal class TriggerGenerator : ObjectGenerator
    {
        /// <summary>
        /// Set only through the write-only Trigger property, and read by DictKey and every step of
        /// Generate.
        /// </summary>
        private SqlTrigger trigger;

        public TriggerGenerator(IDatabaseContext<IDatabaseDatasource> context) : base(context)
        {
        }

        /// <summary>
        /// Recomputed on every read from the current trigger and context, so it follows a
        /// reassigned Trigger. It keys every option lookup in Generate.
        /// </summary>
        internal string DictKey
        {
            get { return DictKeyProvider.GetObjectKey(ObjectType.Trigger, trigger, Context); }
        }

        internal SqlTrigger Trigger
        {
            set { trigger = value; }
        }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, trigger);
            generator.Write("Trigger: ");
            // For a trigger whose parent is a SqlTable named Orders, the text reads "<full name>
            // on Table Orders". Any other parent, including none, is labeled View. When Parent is
            // null, ParentQualifiedName supplies the name.
            string triggerHeader = string.Format(CultureInfo.InvariantCulture, "{0} on {1} {2}",
                GeneralHelper.GetFullObjectName(Database, trigger, generator.Options),
                trigger.Parent is SqlTable ? "Table" : "View", trigger.Parent != null
                    ? trigger.Parent.Name
                    : trigger.ParentQualifiedName);
            generator.WriteLine(triggerHeader);
            generator.EndBookmark();
            // The same header text is reused as the progress caption for this trigger.
            generator.SetPartialProgressText(Resources.PROGRESS_DOCUMENTING_DATABASE_OBJECT, "trigger",
                triggerHeader);
            // Extended properties go into the description only when that option is checked for
            // this trigger's key.
            GenerateDescription(generator, trigger,
                generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Trigger properties");
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                // The Schema column appears only for databases reported as SQL 2005 compatible.
                if (Context.Database.IsSql2005Compatible)
                    tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                        new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetSchemaObject), "Schema"));
                tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                    new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetOwnerObject),
                    Resources.COLUMN_OWNER));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetStringDataSimple(DelegateHelper.GetCreationDate), Resources.COLUMN_CREATION_DATE));
                // CLR triggers list their assembly, class and method, while all other triggers get
                // an Encrypted flag instead, so the two column sets never appear together.
                if (trigger is Sql2005CLRTrigger)
                {
                    tableDescription.Columns.Add(new TableColumnLinkGenerator<SqlObject>(
                        new TableColumnLinkGenerator<SqlObject>.GetLinkedObject(DelegateHelper.GetClrTriggerAssembly),
                        "Assembly"));
                    tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                        new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                            .GetStringDataSimple(DelegateHelper.GetClrTriggerAssemblyClass), "Assembly class"));
                    tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                        new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                            .GetStringDataSimple(DelegateHelper.GetClrTriggerAssemblyMethod), "Assembly method"));
                }
                else
                    tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                        new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                            .GetBooleanValue(DelegateHelper.GetEncrypted), "Encrypted"));
                tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetBooleanValue(DelegateHelper.GetTriggerDisabled), "Disabled"));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetStringDataSimple(DelegateHelper.GetId), Resources.COLUMN_ID));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetStringDataSimple(DelegateHelper.GetTriggerImplementationType), "Implementation type"));
                // The properties are rendered for the single trigger object, using the columns
                // chosen above.
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator,
                    Context, trigger, tableDescription);
            }

            // The QUOTED_IDENTIFIER and ANSI_NULLS settings stored with the trigger are shown as
            // text values in a second property table.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "OptionsSection"))
            {
                generator.SetStyle(StyleTypes.SecondaryHeader);
                generator.WriteLine("Creation options");
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetStringDataSimple(DelegateHelper.GetTriggerQuoted), "QUOTED_IDENTIFIER"));
                tableDescription.Columns.Add(new TableColumnDataGenerator<SqlObject>(
                    new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetStringDataSimple(DelegateHelper.GetTriggerAnsiNulls), "ANSI_NULLS"));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator,
                    Context, trigger, tableDescription);
            }

            // The four yes/no type flags go through the list renderer, which is why a
            // single-element array is passed below, and ShowCount is off so no object counter is
            // printed.
            if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Type"))
            {
                TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDescription =
                    new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();
                tableDescription.Header = "Type";
                tableDescription.ShowCount = false;
                tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(new TableColumnYesNoGenerator<
                        IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetBooleanValue(DelegateHelper.GetTriggerInstead),
                    "Instead of", StyleTypes.VerticalMiddle,
                    new WidthDescription(85)));
                tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetBooleanValue(DelegateHelper.IsTriggerInsert), "Insert", StyleTypes.VerticalMiddle,
                    new WidthDescription(85)));
                tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetBooleanValue(DelegateHelper.IsTriggerUpdate), "Update", StyleTypes.VerticalMiddle,
                    new WidthDescription(85)));
                tableDescription.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(
                    new TableColumnYesNoGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>
                        .GetBooleanValue(DelegateHelper.IsTriggerDelete), "Delete", StyleTypes.VerticalMiddle,
                    new WidthDescription(85)));
                TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context,
                    new SqlObject[] {trigger}, tableDescription);
            }

            // Runs once per trigger whatever the option checks above returned. The dependency,
            // extended property and script calls after it also run outside those checks.
            generator.SetPartialProgressInc();
            GenerateDependencies(generator, trigger);
            GenerateExtendedProperties(generator, trigger);
            GenerateSqlScript(generator, trigger);
        }
    }
}
