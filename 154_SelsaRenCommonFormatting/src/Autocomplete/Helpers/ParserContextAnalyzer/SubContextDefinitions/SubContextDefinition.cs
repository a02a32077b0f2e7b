namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.SubContextDefinitions
{
    /// <summary>
    /// Defines a sub context
    /// </summary>
    public class SubContextDefinition
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SubContextDefinition"/> class.
        /// </summary>
        /// <param name="subContext">The sub context.</param>
        internal SubContextDefinition(ParserSubContext subContext)
        {
            SubContext = subContext;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set when a name was recognized but broke a rule such as the part-count limit.
        /// </summary>
        internal bool IsErrorDefinition { get; set; }

        /// <summary>
        /// Settable internally, so analyzers can replace the value given to the constructor.
        /// </summary>
        public ParserSubContext SubContext { get; internal set; }

        #endregion

        #region IDescription

        public override string ToString()
        {
            return SubContext.ToString();
        }
        #endregion
    }
}
