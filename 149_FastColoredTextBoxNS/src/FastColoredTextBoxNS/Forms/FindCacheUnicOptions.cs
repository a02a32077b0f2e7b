namespace FastColoredTextBoxNS.Forms
{
    /// <summary>
    /// Sets unique search identifier
    /// </summary>
    internal struct FindCacheUnicOptions
    {
        /// <summary>
        /// The string to find
        /// </summary>
        public string findText;
        /// <summary>
        /// Specifies whether the find operation should take the case of the character into account.
        /// </summary>
        public bool matchCase;
        /// <summary>
        /// Specifies whether the find operation should find only whole words.
        /// </summary>
        public bool matchWholeWord;
        /// <summary>
        /// Specifies the search type: Normal, Regular expression or Wildcard (the pattern matching)
        /// </summary>
        public FindReplaceSearchType searchType;
    }
}
