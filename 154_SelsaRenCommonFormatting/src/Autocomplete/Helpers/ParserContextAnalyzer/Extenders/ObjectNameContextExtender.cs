/*
 * Describes cursor positions inside a dotted object name. Each script contributes three templates
 * to one WithoutHead group. These are the source script, the script followed by "a.." analysed by
 * ObjectNameTailAnalyzer with PartCount, and the script followed by "a.b::" analysed with the
 * fixed part count DATA_TYPE_MAX_PART_COUNT. ExactObjectNameContextExtender derives from this
 * class and replaces GetContext.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    class ObjectNameContextExtender : ContextExtender
    {
        #region Constants

        /// <summary>
        /// Part count for the "a.b::" template, independent of PartCount.
        /// </summary>
        private const int DATA_TYPE_MAX_PART_COUNT = 3;
        #endregion

        #region Constructors
        /// <summary>
        /// Uses the parameterless base constructor, so GetSourceScript returns each script
        /// unchanged.
        /// </summary>
        internal ObjectNameContextExtender(int partCount)
        {
            PartCount = partCount;
        }

        /// <summary>
        /// With a default SQL, every script's head template is that SQL.
        /// </summary>
        internal ObjectNameContextExtender(int partCount, string defaultSql)
            : base(defaultSql)
        {
            PartCount = partCount;
        }
        #endregion

        #region Properties
        public int PartCount { get; }

        #endregion

        #region Methods

        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext context)
        {
            List<TemplateDefinition> items = new List<TemplateDefinition>();

            foreach (string script in scripts)
            {
                items.Add(new TemplateDefinition(GetSourceScript(script), context, ParserSubContext.None));

                items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                    "{0} a..",
                    script),
                    context,
                    new ObjectNameTailAnalyzer(ParserSubContext.ObjectName, PartCount)));

                items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                    "{0} a.b::",
                    script),
                    context,
                    new ObjectNameTailAnalyzer(ParserSubContext.ObjectName, DATA_TYPE_MAX_PART_COUNT)));
            }

            // A single group: all templates share the head, and GetTail slices each one's states
            // after it.
            return new ContextGroupDefinition[] {
                new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead) };
        }
        #endregion
    }
}
