/*
 * Exposes the typed field held inside a variant-valued field.
 */
namespace SelsaRen.Engine
{
    public interface ISqlVariantField
    {
        IField InnerValue { get; }
    }
}
