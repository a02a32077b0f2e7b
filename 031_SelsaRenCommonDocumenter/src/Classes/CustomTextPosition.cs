namespace SelsaRen.Common.Documenter.Classes
{
    /// <summary>
    /// Represents custom text position
    /// </summary>
    public enum CustomTextPosition
    {
        /// <summary>
        /// Represents Header position
        /// </summary>
        Header,
        /// <summary>
        /// Represents Footer position
        /// </summary>
        Footer,
        /// <summary>
        /// Represents both Header and Footer position
        /// </summary>
        HeaderAndFooter,
        Top,
        Off
    }
}
