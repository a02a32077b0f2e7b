/*
 * Writes the rules chapter of a database document: a bookmarked header, then a table of rules
 * sorted by name. When the class is built with the context-only constructor, a detail section
 * follows for each rule in the list the table call returns. The two constructors decide the source
 * list, the bookmark suffix, and whether details follow. The three-argument form lists a
 * caller-supplied set under its own bookmark without details. Details come from one shared
 * RuleGenerator whose Rule is swapped per item, and progress is sized from the count of returned
 * rules.
 */
namespace SelsaRen.Common.Documenter.Generators
{
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;

    internal class RulesGenerator : ObjectsGenerator
    {
        /// <summary>
        /// True only when the context-only constructor is used; it gates the per-rule detail
        /// sections.
        /// </summary>
        private readonly bool generateContents;
        private readonly string linkSuffix;
        private readonly List<global::SelsaRen.Common.Scripting.SqlObject> objectList;

        public RulesGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
            // The list is taken by reference, so the name sort in Generate reorders the database's
            // own Rules list.
            objectList = context.Database.Rules;

            linkSuffix = "Rules";
            generateContents = true;
        }

        public RulesGenerator(IDatabaseContext<IDatabaseDatasource> context, List<SqlObject> objectList, string linkSuffix)
            : base(context)
        {
            this.objectList = objectList;
            this.linkSuffix = linkSuffix;

            // Callers passing their own list get only the summary table, never per-rule sections.
            generateContents = false;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            if (ConsoleHelper.IsBatchMode == true)
            {
                ConsoleHelper.WriteVerboseLn(string.Format(SelsaRen.Common.Documenter.Resources.DocumentingRules, Database.Name));
            }

            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, linkSuffix);
            generator.WriteLine("List of rules");
            generator.EndBookmark();

            TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> tableDesc = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

            tableDesc.Header = "Rules";
            tableDesc.TableWidth = new WidthDescription(95, true);
            tableDesc.ObjectNameForCounter = "rule(s)";
            tableDesc.OnEmptyList = "No rules exist";

            tableDesc.Columns.Add(new TableColumnObjectNameGenerator());
            tableDesc.Columns.Add(new TableColumnOwnerGenerator(Database));
            tableDesc.Columns.Add(new TableColumnDescriptionGenerator());
            tableDesc.Columns.Add(new TableColumnSqlScriptGenerator<SqlObject>(new TableColumnDataGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GetStringDataSimple(DelegateHelper.GetExpression), "Expression"));

            // Sorts objectList in place before the table is built, so table rows and detail
            // sections both follow name order, e.g. Alpha, Beta, Gamma.
            this.objectList.Sort(delegate(SqlObject a, SqlObject b)
                                     {
                                         return a.Name.CompareTo(b.Name);
                                     });

            List<SqlObject> visible = TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GenerateTable(generator, Context, objectList, tableDesc);

            if (generateContents == true)
            {
                // Max is derived from the returned list's count; each RuleGenerator.Generate call
                // then adds one increment.
                generator.SetPartialProgressMax(GeneralHelper.GetCountProgressStepForCollection(generator.Options, visible.Count, ObjectType.Rule));
                RuleGenerator ruleGenerator = new RuleGenerator(Context);

                // Iterates the list GenerateTable returns rather than objectList. The foreach
                // casts each item to SqlRule and throws InvalidCastException for an item of any
                // other type.
                foreach (SqlRule obj in visible)
                {
                    if (ConsoleHelper.IsBatchMode == true)
                    {
                        ConsoleHelper.WriteVerboseLn(
                            string.Format(SelsaRen.Common.Documenter.Resources.Documenting, obj.Owner, obj.Name));
                    }


                    ruleGenerator.Rule = obj;
                    ruleGenerator.Generate(generator);
                }
            }
        }
    }
}
