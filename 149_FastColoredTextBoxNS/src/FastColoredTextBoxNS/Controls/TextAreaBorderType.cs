namespace FastColoredTextBoxNS.Controls
{
    /// <summary>
    /// Type of the border around text area
    /// </summary>
    public enum TextAreaBorderType
    {
        /// <summary>
        /// Without border
        /// </summary>
        None,

        /// <summary>
        /// Single border
        /// </summary>
        Single,

        /// <summary>
        /// Shadow border
        /// </summary>
        Shadow
    }
}
