/*
 * Builds one group of templates for an object name with an exact number of parts. For each script
 * it adds the source script. When PartCount is at least 1, it also adds the script followed by
 * PartCount "a." parts and a final dot, analysed by ObjectNameTailAnalyzer with that part count.
 * The WithoutHead tail type means GetTail takes the states after the learned head.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    class ExactObjectNameContextExtender: ObjectNameContextExtender
    {
        #region Constructors
        /// <summary>
        /// No default SQL is set, so the head template is each script itself.
        /// </summary>
        internal ExactObjectNameContextExtender(int partCount)
            : base(partCount)
        {
        }
        #endregion

        #region Methods

        public override IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext context)
        {
            List<TemplateDefinition> items = new List<TemplateDefinition>();

            string maxNameTemplate = GetMaxNameTemplate();

            foreach (string script in scripts)
            {
                // This overload passes the sub-context directly instead of a TailStackAnalyzer.
                items.Add(new TemplateDefinition(GetSourceScript(script), context, ParserSubContext.None));
                if (!string.IsNullOrEmpty(maxNameTemplate))
                {
                    items.Add(new TemplateDefinition(String.Format(CultureInfo.InvariantCulture,
                        "{0} {1}",
                        script,
                        maxNameTemplate),
                        context,
                        new ObjectNameTailAnalyzer(ParserSubContext.ObjectName, PartCount)));
                }
            }

            return new ContextGroupDefinition[] {
                new ContextGroupDefinition(items, ContextGroupDefinition.HeadType.Common, ContextGroupDefinition.TailType.WithoutHead) };
        }

        /// <summary>
        /// PartCount 3 gives "a.a.a.."; PartCount 0 or below gives null, which leaves only the
        /// source templates in the group.
        /// </summary>
        private string GetMaxNameTemplate()
        {
            if (PartCount < 1)
            {
                return null;
            }

            StringBuilder result = new StringBuilder();
            for (int i = 0; i < PartCount; i++)
            {
                result.Append("a.");
            }
            result.Append('.');

            return result.ToString();
        }
        #endregion
    }
}
