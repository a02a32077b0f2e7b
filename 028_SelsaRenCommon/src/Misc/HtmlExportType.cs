namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Members carry no explicit values, so reordering them changes the stored numbers; ClassBased
    /// is the default value.
    /// </summary>
    public enum HtmlExportType
    {
        /// <summary>
        /// Widely supported in modern browsers
        /// </summary>
        ClassBased,
        /// <summary>
        /// A fragment with embedded styles
        /// </summary>
        Inline,
        /// <summary>
        /// A fragment without embedded styles
        /// </summary>
        InlineFragment
    }
}
