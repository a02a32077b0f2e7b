/*
 * Builds template groups that describe cursor positions in a search condition. These positions are
 * after a condition where AND or OR may follow, after NOT, after a qualified name or variable,
 * inside an opening bracket, and after a comparison operator. GetContext first adds the groups
 * from the base expression extender. It then calls GenerateLogicalOperator with a single empty
 * condition prefix, and that method appends the groups from GenerateComparisonOperator. Each group
 * pairs the unchanged source script, tagged ParserSubContext.None, with completed variants tagged
 * by the sub-context the cursor would be in. GenerateLogicalOperator is static and takes the
 * source-script selector as a delegate, so another extender can reuse it with its own prefixes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    internal class AllSearchConditionContextExtender : AllExpressionContextExtender
    {
        #region Constructors
        internal AllSearchConditionContextExtender(IContextExtender operand)
            : base(operand)
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Base groups come first, followed by the logical and comparison groups. Passing one empty
        /// string as the condition prefix makes every generated template continue directly after
        /// the script, leaving only a double space where the condition would be.
        /// </summary>
        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext context)
        {
            List<ContextGroupDefinition> definitions = new List<ContextGroupDefinition>();
            definitions.AddRange(base.GetContext(scripts, context));
            definitions.AddRange(GenerateLogicalOperator(scripts, new string[] { string.Empty }, context, GetSourceScript));
            return definitions;
        }

        //Reused in AllSearchConditionContextExtender and CaseFunctionContextExtender
        internal delegate string GetSourceScriptDelegate(string sql);
        /// <summary>
        /// For every condition prefix this emits seven groups. There is one per operator for
        /// "a&gt;1 AND|OR" (plain and with an opening bracket), one for NOT, and per operator one
        /// object-name group and one bracket group; the comparison groups follow. Each group holds
        /// three templates per script. With one condition and two scripts: 7 logical groups of 6
        /// templates each, then 20 comparison groups.
        /// </summary>
        internal static IEnumerable<ContextGroupDefinition> GenerateLogicalOperator(IEnumerable<string> scripts, IEnumerable<string> scriptsWithCondition, ParserContext context, GetSourceScriptDelegate getSourceScript)
        {
            List<ContextGroupDefinition> definitions = new List<ContextGroupDefinition>();

            // logical operators
            List<TemplateDefinition> items = new List<TemplateDefinition>();

            foreach (var condition in scriptsWithCondition)
            {
                #region <simple condition> <logical operator> <test>.

                foreach (var logicalOperator in new string[] { "AND", "OR" })
                {
                    // The same list is cleared and refilled for each group, which works because
                    // the ContextGroupDefinition constructor copies the templates it receives.
                    items.Clear();
                    foreach (var script in scripts)
                    {
                        // The bare source script gives the shared head against which the completed
                        // variants are compared.
                        items.Add(new TemplateDefinition(getSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));

                        // The argument order puts the condition ({2}) right after the script; e.g.
                        // script "S", condition "" and AND give "S  a>1 AND".
                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {2} a>1 {1}",
                            script,
                            logicalOperator,
                            condition), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));

                        // Same ending, but with a bracket opened before the condition, so the
                        // operator position is also modelled inside an unclosed parenthesis.
                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {2} (a>1 {1}",
                            script,
                            logicalOperator,
                            condition), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));
                    }

                    definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));
                }
                #endregion

                #region <simple condition> <logical operator> NOT <test>

                // NOT placed directly after the condition prefix, with and without an opening
                // bracket; this is one group, not one per operator.
                items.Clear();
                foreach (var script in scripts)
                {
                    items.Add(new TemplateDefinition(getSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));

                    items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {1} NOT ",
                            script,
                            condition), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));

                    items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {1} (NOT ",
                            script,
                            condition), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));
                }

                definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));
                #endregion

                #region <simple condition> <logical operator> <OBJECT.>..

                foreach (var logicalOperator in new string[] { "AND", "OR" })
                {
                    items.Clear();
                    foreach (var script in scripts)
                    {
                        items.Add(new TemplateDefinition(getSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));

                        // Ends in a qualifier "a." or a variable "@a" after the operator, e.g. "S
                        // a>1 AND a." for script "S" and an empty condition.
                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {2} a>1 {1} a.",
                            script,
                            logicalOperator,
                            condition), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));

                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {2} a>1 {1} @a",
                            script,
                            logicalOperator,
                            condition), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));
                    }

                    // CommonHead: AddStates strips the shared head from each template's states and
                    // keeps, per sub-context, what the "a." and "@a" remainders have in common.
                    definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.CommonHead));
                    #endregion

                    #region <simple condition> <logical operator> (<test>..

                    items.Clear();
                    foreach (var script in scripts)
                    {
                        items.Add(new TemplateDefinition(getSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));

                        // One or two opening brackets after the operator, tagged
                        // BracketInCondition, so the group covers a nested start of a condition.
                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {2} a>1 {1} (",
                            script,
                            logicalOperator,
                            condition), context, new TailStackAnalyzer(ParserSubContext.BracketInCondition)));

                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {2} a>1 {1} ((",
                            script,
                            logicalOperator,
                            condition), context, new TailStackAnalyzer(ParserSubContext.BracketInCondition)));
                    }

                    definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));
                    #endregion
                }
            }

            // comparison operators
            definitions.AddRange(GenerateComparisonOperator(scripts, scriptsWithCondition, context, getSourceScript));

            return definitions;
        }

        /// <summary>
        /// Emits one group per script, condition and operator entry, each with three templates.
        /// These are the source script, "a &lt;op&gt;" after an already complete comparison joined
        /// by and, and "a &lt;op&gt;" straight after the condition. Unlike the logical templates,
        /// the condition ({1}) sits before the fixed text; for script "S", condition "" and "=",
        /// the second template is "S  2&gt;3 and a =".
        /// </summary>
        static IEnumerable<ContextGroupDefinition> GenerateComparisonOperator(IEnumerable<string> scripts, IEnumerable<string> scriptsWithCondition, ParserContext context, GetSourceScriptDelegate getSourceScript)
        {
            List<ContextGroupDefinition> definitions = new List<ContextGroupDefinition>();

            List<TemplateDefinition> items = new List<TemplateDefinition>();

            foreach (var script in scripts)
            {
                foreach (var condition in scriptsWithCondition)
                {
                    foreach (var comparisonOperator in new string[] { "=", "<", ">", "!=", ">", ">=", "!>", "<", "<=", "!<" })
                    {
                        // Cleared per operator because every operator becomes its own group.
                        items.Clear();
                        items.Add(new TemplateDefinition(getSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));

                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {1} 2>3 and a {2}",
                            script,
                            condition,
                            comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));

                        items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                            "{0} {1} a {2}",
                            script,
                            condition,
                            comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.LogicalOperator)));

                        definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));
                    }
                }
            }

            return definitions;
        }
        #endregion
    }
}
