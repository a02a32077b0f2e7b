namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Represents Custom text font options
    /// </summary>
    public enum CustomTextFont
    {
        /// <summary>
        /// Represents Arial font family
        /// </summary>
        Arial,
        /// <summary>
        /// Represents Arial Black font family
        /// </summary>
        ArialBlack,
        /// <summary>
        /// Represents Arial Narrow font family
        /// </summary>
        ArialNarrow,
        /// <summary>
        /// Represents Courier font family
        /// </summary>
        Courier,
        /// <summary>
        /// Represents Segoe UI font family
        /// </summary>
        SegoeUI,
        /// <summary>
        /// Represents Tahoma font family
        /// </summary>
        Tahoma,
        /// <summary>
        /// Represents Times New Roman font family
        /// </summary>
        TimesNewRoman
    }
}
