/*
 * Supplies template groups for cursor positions inside a CASE expression. For each script it
 * builds one group. Each group holds the source script plus the script followed by each of the
 * twelve CASE prefixes, tagged CaseFunction, with a WithoutHead tail. It then reuses
 * AllSearchConditionContextExtender.GenerateLogicalOperator with two prefixes ending in WHEN as
 * conditions, so logical and comparison operators are also modelled after WHEN.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    internal class CaseFunctionContextExtender : ContextExtender
    {
        #region Fields

        /// <summary>
        /// Partial CASE expressions in the simple form (CASE a ...) and the searched form (CASE
        /// WHEN ...), each appended after a space; e.g. script "S" gives "S CASE a WHEN ".
        /// </summary>
        static readonly string[] s_caseTemplates = new string[] {
            "CASE ",
            "CASE a. ",
            "CASE a WHEN ",
            "CASE a WHEN a THEN ",
            "CASE a WHEN a THEN a WHEN ",
            "CASE a WHEN a THEN a ELSE ",
            "CASE a WHEN a THEN a WHEN a THEN ",
            "CASE WHEN ",
            "CASE WHEN a > a THEN ",
            "CASE WHEN a > a THEN a WHEN ",
            "CASE WHEN a > a THEN a ELSE ",
            "CASE WHEN a > a THEN a WHEN a > a THEN "
        };
        #endregion

        #region Methods

        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext context)
        {
            List<ContextGroupDefinition> definitions = new List<ContextGroupDefinition>();

            foreach (var script in scripts)
            {
                // A fresh list per script, so each script forms its own group.
                List<TemplateDefinition> items = new List<TemplateDefinition>();
                items.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));

                foreach (var template in s_caseTemplates)
                {
                    items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                        "{0} {1}",
                        script,
                        template), context, new TailStackAnalyzer(ParserSubContext.CaseFunction)));
                }

                definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead));
            }

            // Both prefixes end right after WHEN, where a search condition starts; the generator
            // inserts them between the script and its "a>1 AND" style endings.
            List<string> scriptWithLogicalOperator = new List<string>();
            scriptWithLogicalOperator.Add("CASE WHEN ");
            scriptWithLogicalOperator.Add("CASE WHEN a > a THEN a WHEN ");
            definitions.AddRange(AllSearchConditionContextExtender.GenerateLogicalOperator(scripts, scriptWithLogicalOperator, context, GetSourceScript));

            return definitions;
        }
        #endregion
    }
}
