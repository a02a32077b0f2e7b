using System.Globalization;

using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.TailStackAnalyzers;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.Extenders
{
    /// <summary>
    ///  <example>
    /// 'CREATE TABLE a([b] int ' - Sql text
    /// ParserContext.MainContext - context of new query
    /// 'TableCreationAttributes' - sub context for 'column' stack
    /// 'Null' - sub context for 'node' stack (all code after 'CREATE TABLE')
    /// </example> 
    /// </summary>
    internal class TemplateDefinition
    {
        /// <summary>
        /// Wraps the sub context in a plain TailStackAnalyzer for templates that need no special
        /// tail analysis.
        /// </summary>
        internal TemplateDefinition(string sql, ParserContext context, ParserSubContext subContext)
            : this(sql, context, new TailStackAnalyzer(subContext))
        { }
        internal TemplateDefinition(string sql, ParserContext context, TailStackAnalyzer tailAnalyzer)
        {
            this.Sql = sql;
            this.Context = context;
            this.TailStackAnalyzer = tailAnalyzer;
        }

        public ParserContext Context { get; private set; }
        public string Sql { get; private set; }
        /// <summary>
        /// A null analyzer reads as None, so callers never have to test the analyzer before asking
        /// for the sub context.
        /// </summary>
        public ParserSubContext SubContext
        {
            get
            {
                if (TailStackAnalyzer == null)
                    return ParserSubContext.None;
                else
                    return TailStackAnalyzer.SubContext;
            }
        }
        public TailStackAnalyzer TailStackAnalyzer { get; private set; }

        /// <summary>
        /// Intended for debugging, and a null Sql prints as an empty string.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}",
                Sql ?? string.Empty, Context, SubContext);
        }
    }
}
