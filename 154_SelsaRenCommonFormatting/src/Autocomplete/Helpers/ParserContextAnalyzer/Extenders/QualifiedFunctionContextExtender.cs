/*
 * Describes cursor positions inside function-call arguments. GetContext returns two groups, each
 * with a source-script template (ParserSubContext.None) and two call variants analysed by
 * QualifiedFunctionCallTailAnalyzer. The first group ends just after an opening parenthesis, at
 * one and at two levels of nesting. The second ends after a first argument and its comma, at the
 * same two levels. Both groups use Common head and tail, so each learns one shared head and the
 * tail its variants share.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    internal class QualifiedFunctionContextExtender : ContextExtender
    {
        #region Constructors
        /// <summary>
        /// No default SQL: the head template is each script itself.
        /// </summary>
        internal QualifiedFunctionContextExtender()
        {
        }


        /// <summary>
        /// A default SQL replaces every script as the head template.
        /// </summary>
        internal QualifiedFunctionContextExtender(string defaultSql)
            : base(defaultSql)
        {
        }
        #endregion

        #region Methods

        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext parserContext)
        {
            List<ContextGroupDefinition> definitions = new List<ContextGroupDefinition>();
            List<TemplateDefinition> items = new List<TemplateDefinition>();

            foreach (var script in scripts)
            {
                items.Add(new TemplateDefinition(GetSourceScript(script), parserContext, new TailStackAnalyzer(ParserSubContext.None)));

                // E.g. script "S" gives "S a(" here and "S a(b(" below.
                items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                    "{0} a(",
                script),
                parserContext,
                new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));

                items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                    "{0} a(b(",
                script),
                parserContext,
                new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
            }
            definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));

            // Cleared once the first group is built; that group keeps its own copy of the
            // templates.
            items.Clear();

            foreach (var script in scripts)
            {
                items.Add(new TemplateDefinition(GetSourceScript(script), parserContext, new TailStackAnalyzer(ParserSubContext.None)));

                // Same nesting levels, with an argument already written and followed by a comma,
                // e.g. "S a(a,".
                items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                    "{0} a(a,",
                script),
                parserContext,
                new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));

                items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                    "{0} a(b(a,",
                script),
                parserContext,
                new QualifiedFunctionCallTailAnalyzer(ParserSubContext.QualifiedFunctionCall)));
            }

            definitions.Add(new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.Common));

            return definitions;
        }
        #endregion
    }
}
