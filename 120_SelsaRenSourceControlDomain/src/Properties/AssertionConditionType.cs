namespace SelsaRen.SourceControl.Domain.Properties
{
	// JetBrains.Annotations namespace has been used to support code annotations throughout ReSharper
	/// <summary>
	/// Indicates the condition parameter of the assertion method.
	/// </summary>
    /// <remarks>
    /// The method itself should be marked by <see cref="AssertionMethodAttribute"/> attribute.
    /// </remarks>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Indicates that the marked parameter should be evaluated to true.
        /// </summary>
        /// 
        ///     Indicates that the marked parameter should be evaluated to true.
        IS_TRUE = 0,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to false.
        /// </summary>
        /// 
        ///     Indicates that the marked parameter should be evaluated to false.
        IS_FALSE = 1,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to null value.
        /// </summary>
        IS_NULL = 2,

        /// <summary>
        /// Indicates that the marked parameter should be evaluated to not null value.
        /// </summary>
        IS_NOT_NULL = 3
    }
}
