namespace SelsaRen.Comply.Crd.Api
{
    /// <summary>
    /// Filter constants
    /// </summary>
    public enum EntitySetFilterConstants
    {
        /// <summary>
        /// Equal
        /// </summary>
        Equal,
        /// <summary>
        /// Not equal
        /// </summary>
        NotEqual,
        /// <summary>
        /// Less than
        /// </summary>
        LessThan,
        /// <summary>
        /// Greater than
        /// </summary>
        GreaterThan,
        /// <summary>
        /// Less than or equal
        /// </summary>
        LessThanOrEqual,
        /// <summary>
        /// Greater than or equal
        /// </summary>
        GreaterThanOrEqual,
        /// <summary>
        /// Like
        /// </summary>
        Like,
    }
}
