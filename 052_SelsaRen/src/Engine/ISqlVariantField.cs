namespace SelsaRen.Engine
{
    /// <summary>
    /// The class that represents a SqlVariant field
    /// </summary>
    public interface ISqlVariantField
    {
        /// <summary>
        /// The LOB field value of the SqlVariant field
        /// </summary>
        IField InnerValue { get; }
    }
}
