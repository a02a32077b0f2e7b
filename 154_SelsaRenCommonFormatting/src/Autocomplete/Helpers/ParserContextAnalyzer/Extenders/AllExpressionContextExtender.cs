/*
 * Builds the autocomplete context groups for general SQL expressions. It combines the groups of
 * the wrapped operand extenders, the groups of the qualified-function base class, and a long fixed
 * series of its own. For every head script passed in, each of its own groups pairs the head, as
 * prepared by GetSourceScript, with a tail analyzer of sub-context None. That pairing is followed
 * by copies of the head with a partial expression appended, each tagged with the sub-context
 * expected where it ends. GetContext builds most groups inline through one reused template list,
 * and builds the OVER clause groups through GenerateCommonContextGroupDefinition, which follows
 * the same head-then-tails pattern.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    /// <summary>
    /// Simple expression definitions collection extender
    /// </summary>
    internal class AllExpressionContextExtender : QualifiedFunctionContextExtender
    {
        /// <summary>
        /// Extenders whose groups come first in GetContext's result, in list order; the
        /// constructors fill it once and the class only reads it afterwards.
        /// </summary>
        private readonly List<IContextExtender> operandExtender;

        #region .  Local Implementation  .

        /// <summary>
        /// Initializes a new instance of the <see cref="AllExpressionContextExtender"/> class.
        /// </summary>
        /// <param name="operand">Operand extender</param>
        internal AllExpressionContextExtender(IContextExtender operand)
            : this(new[] { operand })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllExpressionContextExtender"/> class.
        /// </summary>
        /// <param name="operand">Operand extender</param>
        internal AllExpressionContextExtender(IEnumerable<IContextExtender> operand)
        {
            // A null sequence yields an empty list, so GetContext then returns only the base
            // groups and the local groups. Otherwise the elements are copied into a new list, so
            // later changes to the caller's sequence do not reach this instance. This overload
            // relies on the base class's parameterless constructor, so no default SQL value is
            // set.
            operandExtender = operand == null ? new List<IContextExtender>() : new List<IContextExtender>(operand);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllExpressionContextExtender"/> class.
        /// </summary>
        /// <param name="operand">Operand extender</param>
        /// <param name="defaultSql">Default SQL value used for "Fake" instance context</param>
        internal AllExpressionContextExtender(IContextExtender operand, string defaultSql)
            : this(new[] { operand }, defaultSql)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AllExpressionContextExtender"/> class.
        /// </summary>
        /// <param name="operand">Operand extender</param>
        /// <param name="defaultSql">Default SQL value used for "Fake" instance context</param>
        internal AllExpressionContextExtender(IEnumerable<IContextExtender> operand, string defaultSql)
            : base(defaultSql)
        {
            // Same null handling and copying as the overload without a default SQL value; the
            // value itself goes to the base class constructor before this body runs.
            operandExtender = operand == null ? new List<IContextExtender>() : new List<IContextExtender>(operand);
        }
        #endregion

        /// <summary>
        /// Returns a new list on each call. Groups come in a fixed order: operand extender groups,
        /// then base groups, then 61 local groups in the order written. The scripts sequence is
        /// enumerated once per local group, so it must yield the same heads each time; a lazy
        /// sequence is re-run on every pass. When scripts is empty, every local group is still
        /// added, just with no templates.
        /// </summary>
        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext context)
        {
            List<ContextGroupDefinition> definitions = new List<ContextGroupDefinition>();
            foreach (IContextExtender extender in operandExtender)
            {
                // Each operand extender receives the same scripts and context, so its groups are
                // built over the same heads as the groups below.
                definitions.AddRange(extender.GetContext(scripts, context));
            }
            // Base class groups are placed after the operand groups and before every local group.
            definitions.AddRange(base.GetContext(scripts, context));

            // One list is reused for all inline groups. Each group is built from what was added
            // since the last Clear, so a Clear must come before the next group starts filling.
            List<TemplateDefinition> templates = new List<TemplateDefinition>();
            foreach (string script in scripts)
            {
                // Head template: the head script as prepared by GetSourceScript, analyzed with
                // sub-context None; each head's entries in every local group start this way.
                templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                // Tail after a bare call "a(" and after an expression ending in a call "a+a(": the
                // cursor sits at a function's first argument and is read by the qualified function
                // call analyzer. For head s the texts are "s a(" and "s a+a(".
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a(", script), context, new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a+a(", script), context, new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
            }

            // First local group: for each head, its head template plus the two call tails, so n
            // heads give 3n templates.
            definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            templates.Clear();

            foreach (string script in scripts)
            {
                templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                // The same two call shapes after one argument and a comma, which places the cursor
                // at a later argument.
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a(a,", script), context, new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a+a(a,", script), context, new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
            }

            definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            templates.Clear();

            foreach (string script in scripts)
            {
                templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                // The assignment "@a =" leaves the cursor where the assigned value goes and is
                // tagged Assigning; with head s the text is "s @a =".
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} @a =", script), context, new TailStackAnalyzer(ParserSubContext.Assigning)));
            }

            definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));

            // Builds one group per listed operator, seven in all. For "-" and head s the tails are
            // "s a -" and "s (a - ", both tagged ArithmeticOperator; the second sits inside an
            // opened bracket.
            foreach (string comparisonOperator in new[] { "+", "-", "*", "/", "&", "|", "^" })
            {
                // Cleared at the start of each iteration, so each operator's group starts without
                // the templates of the group added just before it.
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a {1}", script,comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.ArithmeticOperator)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} (a {1} ", script, comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.ArithmeticOperator)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // For three of the operators this adds two more groups each. In the first, the second
            // operand is a member access "a." or a variable "@a"; in the second, it opens a
            // bracket. Together this gives six groups.
            foreach (string comparisonOperator in new[] { "+", "*", "&" })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a {1} a.", script, comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.ArithmeticOperator)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a {1} @a", script, comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.ArithmeticOperator)));
                }
                // The only group in this method built with an explicit tail type, CommonHead; all
                // other groups use the constructor without one.
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.CommonHead));

                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    // Both "(" and "((" after the operator are tagged BracketInExpression, so a
                    // single bracket and a nested bracket lead to the same sub-context.
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a {1} (", script, comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.BracketInExpression)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a {1} ((", script, comparisonOperator), context, new TailStackAnalyzer(ParserSubContext.BracketInExpression)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // For these functions, the position after "1 AS " is tagged DataType, while the
            // position right after the opening bracket is tagged QualifiedFunctionCall. For CAST
            // and head s the tails are "s CAST(1 AS ", "s a + CAST(1 AS ", "s CAST(" and "s a +
            // CAST( ".
            foreach (string typeFunctionName in new[] { "CAST", "TRY_PARSE", "PARSE" })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(1 AS ", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.DataType)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + {1}(1 AS ", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.DataType)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + {1}( ", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Tags are reversed from the CAST group. The position right after the opening bracket
            // is DataType, because the type is the first argument of these functions. The value
            // argument after "int, " is QualifiedFunctionCall.
            foreach (string typeFunctionName in new[] { "CONVERT", "TRY_CONVERT"})
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.DataType)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + {1}(", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.DataType)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(int, ", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + {1}(int, ", script, typeFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                }
                // One group per function name, two in all, each holding five templates per head.
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            templates.Clear();
            foreach (string script in scripts)
            {
                templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                // Whether the expression stands alone or follows "a +", the cursor after NEXT
                // VALUE FOR is tagged NextValueFor.
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} NEXT VALUE FOR ", script), context, new TailStackAnalyzer(ParserSubContext.NextValueFor)));
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + NEXT VALUE FOR ", script), context, new TailStackAnalyzer(ParserSubContext.NextValueFor)));
            }
            definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));

            templates.Clear();
            foreach (string script in scripts)
            {
                templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                // The cursor after DISTINCT inside an aggregate call is tagged
                // AggregateDistinctColumn, both standalone and after "a +".
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} SUM(DISTINCT ", script), context, new TailStackAnalyzer(ParserSubContext.AggregateDistinctColumn)));
                templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + SUM(DISTINCT ", script), context, new TailStackAnalyzer(ParserSubContext.AggregateDistinctColumn)));
            }
            definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));

            // Four OVER groups with ORDER BY cover the start of the ORDER BY list and the spot
            // after its first item, each with and without a PARTITION BY before it. All are tagged
            // OverOrderByExpression, and each call builds a complete group over all heads.
            definitions.Add(GenerateCommonContextGroupDefinition(scripts, new[] { "a() OVER (ORDER BY ", "a + a() OVER (ORDER BY " }, context, ParserSubContext.OverOrderByExpression));
            definitions.Add(GenerateCommonContextGroupDefinition(scripts, new[] { "a() OVER (PARTITION BY a ORDER BY ", "a + a() OVER (PARTITION BY a ORDER BY " }, context, ParserSubContext.OverOrderByExpression));
            definitions.Add(GenerateCommonContextGroupDefinition(scripts, new[] { "a() OVER (ORDER BY a, ", "a + a() OVER (ORDER BY a, " }, context, ParserSubContext.OverOrderByExpression));
            definitions.Add(GenerateCommonContextGroupDefinition(scripts, new[] { "a() OVER (PARTITION BY a ORDER BY a, ", "a + a() OVER (PARTITION BY a ORDER BY a, " }, context, ParserSubContext.OverOrderByExpression));

            // Two groups for the PARTITION BY list, at its start and after one item, tagged
            // OverPartitionByExpression.
            definitions.Add(GenerateCommonContextGroupDefinition(scripts, new[] { "a() OVER (PARTITION BY ", "a + a() OVER (PARTITION BY " }, context, ParserSubContext.OverPartitionByExpression));
            definitions.Add(GenerateCommonContextGroupDefinition(scripts, new[] { "a() OVER (PARTITION BY a, ", "a + a() OVER (PARTITION BY a, " }, context, ParserSubContext.OverPartitionByExpression));

            // Cursor right after the opening bracket of the full-text table functions, standalone
            // or after "a inner join". It is tagged TextFunctionTable through the text function
            // call analyzer.
            foreach (string textFunctionName in new[] { "CONTAINSTABLE (", "FREETEXTTABLE (" })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionTable)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a inner join {1}", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionTable)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Cursor after the first argument and its comma, tagged TextFunctionColumn, with the
            // same two lead-ins as the group above.
            foreach (string textFunctionName in new[] { "CONTAINSTABLE (a, ", "FREETEXTTABLE (a, " })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}", script,textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionColumn)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a inner join {1}", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionColumn)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Twelve later argument positions, six per function, each with its own group tagged
            // TextFunctionParameter. The extra tail with "a, " in front covers the function
            // written as the next item of a list.
            foreach (string textFunctionName in new[] { "CONTAINSTABLE (a, a, ", "CONTAINSTABLE (a, (a, a),  ", "CONTAINSTABLE (a, (a, a),  '', ", "CONTAINSTABLE (a, (a, a),  '', LANGUAGE ", "CONTAINSTABLE (a, (a, a),  '', LANGUAGE '', ", "CONTAINSTABLE (a, (a, a),  '', , ", "FREETEXTTABLE (a, a, ", "FREETEXTTABLE (a, (a, a),  ", "FREETEXTTABLE (a, (a, a),  '', ", "FREETEXTTABLE (a, (a, a),  '', LANGUAGE ", "FREETEXTTABLE (a, (a, a),  '', LANGUAGE '', ", "FREETEXTTABLE (a, (a, a),  '', , " })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}", script,textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionParameter)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a inner join {1}", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionParameter)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a, {1}", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionParameter)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Predicate forms are matched after their opening bracket and tagged
            // TextFunctionColumn. The tails cover a bare predicate, one after "a>b and", and one
            // wrapped in an extra bracket.
            foreach (string textFunctionName in new[] { "CONTAINS", "FREETEXT" })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1} ( ", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionColumn)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a>b and {1} ( ", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionColumn)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a>b and ({1} ( ", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionColumn)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Eight later argument positions of the predicate forms, one group each, tagged
            // TextFunctionParameter.
            foreach (string textFunctionName in new[] { "CONTAINS (a, ", "CONTAINS ((a, a),  ", "CONTAINS ((a, a),  '', ", "CONTAINS ((a, a),  '', LANGUAGE ", "FREETEXT (a, ", "FREETEXT ((a, a),  ", "FREETEXT ((a, a),  '', ", "FREETEXT ((a, a),  '', LANGUAGE " })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionParameter)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a>b and {1} ", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionParameter)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a>b and ({1}", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.TextFunctionParameter)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // The list has one element, so this loop adds exactly one group. All three tails are
            // tagged QualifiedFunctionCall.
            foreach (string textFunctionName in new[] { "ISNULL" })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(", script, textFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a>b and {1} ( ", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a>b and ({1} ( ", script, textFunctionName), context, new TextFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Also a one-element list, so one group. Every tail here uses TailStackAnalyzer with
            // QualifiedFunctionCall, including the two forms that add "int, ".
            foreach (string textFunctionName in new[] { "ISNULL (a, " })
            {
                templates.Clear();
                foreach (string script in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(script), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}", script, textFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + {1}", script, textFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}(int, ", script, textFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} a + {1}(int, ", script, textFunctionName), context, new TailStackAnalyzer(ParserSubContext.QualifiedFunctionCall)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Here the loop variable named script holds a prefix, and sourceScript holds the head.
            // With head s and prefix "a +" the tail is "s a + *."; with the empty prefix it is "s
            // *." with two spaces. All four groups are tagged ExpressionSubObject.
            foreach (string script in new[] { string.Empty, "a +", "a /", "a &" })
            {
                templates.Clear();
                foreach (string sourceScript in scripts)
                {
                    templates.Add(new TemplateDefinition(GetSourceScript(sourceScript), context, new TailStackAnalyzer(ParserSubContext.None)));
                    templates.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1} *.", sourceScript, script), context, new TailStackAnalyzer(ParserSubContext.ExpressionSubObject)));
                }
                definitions.Add(new ContextGroupDefinition(templates, ContextGroupDefinition.HeadType.Common));
            }

            // Holds the operand groups, then the base groups, then the 61 local groups, in that
            // order.
            return definitions;
        }

        /// <summary>
        /// For each head, adds the head template and then one template per tail, formed as head,
        /// space, tail and analyzed by TailStackAnalyzer with the given sub-context. Two heads with
        /// two tails give 2 × (1 + 2) = 6 templates, grouped by head. It builds its own list, so it
        /// leaves the shared templates list in GetContext untouched.
        /// </summary>
        private ContextGroupDefinition GenerateCommonContextGroupDefinition(IEnumerable<string> headScripts, IEnumerable<string> tailScripts, ParserContext context, ParserSubContext subContext)
        {
            List<TemplateDefinition> definitions = new List<TemplateDefinition>();
            foreach (string headScript in headScripts)
            {
                definitions.Add(new TemplateDefinition(GetSourceScript(headScript), context, new TailStackAnalyzer(ParserSubContext.None)));
                foreach (string tailScript in tailScripts)
                {
                    definitions.Add(new TemplateDefinition(string.Format(CultureInfo.InvariantCulture, "{0} {1}", headScript, tailScript), context, new TailStackAnalyzer(subContext)));
                }
            }
            // Uses head type Common, as every inline group in GetContext does, and the constructor
            // without a tail type.
            return new ContextGroupDefinition(definitions, ContextGroupDefinition.HeadType.Common);
        }
    }
}
