/*
 * Writes the documentation section for one rule: a bookmarked title, a description, then optional
 * blocks chosen per rule by option checks keyed on DictKey, namely a property table and a table of
 * table columns bound to the rule. After those come dependencies, extended properties and the
 * script. The rule arrives through the write-only Rule property and must be set before Generate
 * runs, because both Generate and DictKey read it. RulesGenerator reuses one instance and
 * reassigns Rule before each call, so the only per-rule state is that one field.
 */
namespace SelsaRen.Common.Documenter.Generators
{
using System.Collections.Generic;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

internal class RuleGenerator : ObjectGenerator
{
    /// <summary>
    /// The only per-rule state; it stays null until Rule is assigned, so Generate and DictKey both
    /// need it set first.
    /// </summary>
    private SqlRule rule;

    public RuleGenerator(IDatabaseContext<IDatabaseDatasource> context)
        : base(context)
    {
    }

    /// <summary>
    /// Recomputed from the current rule on every read, so once Rule is reassigned every option
    /// check below follows the new rule.
    /// </summary>
    internal string DictKey
    {
        get { return DictKeyProvider.GetObjectKey(ObjectType.Rule, rule, Context); }
    }

    /// <summary>
    /// Write-only: callers can set the rule but cannot read it back through this property.
    /// </summary>
    public SqlRule Rule
    {
        set { rule = value; }
    }

    internal override void Generate(DocumentGenerator generator)
    {
        // The bookmark wraps only the title, so links to this rule land on its heading rather than
        // on the tables below it.
        generator.StartBookmark(Context, rule);
        GenerateTitle(generator, rule, "Rule", GeneralHelper.GetFullObjectName(Database, rule, generator.Options));
        generator.EndBookmark();
        GenerateDescription(generator, rule, generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "ExtendedProperties"));

        string nameCaption = Resources.NAME_COLUMN_CAPTION;

        if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Properties"))
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Rule properties");

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

            tableDesc.Columns.Add(new TableColumnObjectNameGenerator(nameCaption, false));
            // The Schema link column is added only when the database's compatibility flag is true;
            // otherwise the table has five columns: name, owner, creation date, expression and id.
            if (Context.Database.IsSql2005Compatible == true)
            {
                tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSchemaObject, "Schema"));
            }
            tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetCreationDate), Resources. COLUMN_CREATION_DATE));
            tableDesc.Columns.Add(new TableColumnSqlScriptGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetExpression), "Expression"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlObject>(new TableColumnDataGenerator< IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetId), Resources. COLUMN_ID));            

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, rule, tableDesc); 

        }

        if (generator.Options.DbOptions.DbObjectOptionCollection.IsChecked(DictKey, "Columns"))
        {
            // Bound columns are found by scanning every column of every table in the database and
            // keeping those whose RuleId equals this rule's Id. For a rule with Id 7, only columns
            // with RuleId 7 are collected. With no match, an empty list is handed to GenerateTable
            // along with the OnEmptyList message.
            List<SqlSubObject> boundColumns = new List<SqlSubObject>();
            foreach (SqlTable table in Database.Tables)
            {
                foreach (SqlColumn column in table.Columns)
                {
                    if (column.RuleId == rule.Id)
                    {
                        boundColumns.Add(column);
                    }
                }
            }

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();

            tableDesc.Header = "Bound columns";
            tableDesc.ObjectNameForCounter = "column(s)";
            tableDesc.OnEmptyList = "No bound columns exist";
            tableDesc.TableWidth = new WidthDescription(95, true);

            tableDesc.Columns.Add(new TableColumnSubObjectNameGenerator<SqlSubObject>(nameCaption, false));
            tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetParentObject, "Parent"));
            tableDesc.Columns.Add(new TableColumnDescriptionGenerator());
            tableDesc.Columns.Add(new TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetDataTypeForSubObject, "Data type"));
            tableDesc.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GetStringData(DelegateHelper.GetMaxLengthForSubObject), "Max length"));

            TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, boundColumns, tableDesc);
        }
        
        // One progress step per rule, matching the maximum that RulesGenerator sets from the count
        // of rules it documents.
        generator.SetPartialProgressInc();
        GenerateDependencies(generator, rule);
        GenerateExtendedProperties(generator, rule);

        GenerateSqlScript(generator, rule);
    }
    
}
}
