/*
 * Base for the extenders that turn scripts into template groups; an optional default SQL replaces
 * each script as the head template.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    abstract class ContextExtender : IContextExtender
    {
        #region Fields

        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        readonly string defaultSql;
        #endregion
        #region Constructors
        internal ContextExtender()
        {
        }

        internal ContextExtender(string defaultSql)
            : this()
        {
            this.defaultSql = defaultSql;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the default SQL when one was given, otherwise the input unchanged; with a
        /// default set, every script yields the same head template.
        /// </summary>
        public string GetSourceScript(string sql)
        {
            if (defaultSql == null)
            {
                return sql;
            }

            return defaultSql;
        }

        public abstract IEnumerable<ContextGroupDefinition> GetContext(IEnumerable<string> scripts, ParserContext parserContext);
        #endregion
    }
}
