namespace FastColoredTextBoxNS.Controls
{
    /// <summary>
    /// Word wrap mode
    /// </summary>
    public enum WordWrapMode
    {
        /// <summary>
        /// Word wrap by control width
        /// </summary>
        WordWrapControlWidth,

        /// <summary>
        /// Word wrap by WordWrapPreferredWidth property
        /// </summary>
        WordWrapPreferredWidth,

        /// <summary>
        /// Char wrap by control width
        /// </summary>
        CharWrapControlWidth,

        /// <summary>
        /// Char wrap by WordWrapPreferredWidth property
        /// </summary>
        CharWrapPreferredWidth,

        /// <summary>
        /// User defined (see OnNeedRecalc event)
        /// </summary>
        Custom
    }
}
