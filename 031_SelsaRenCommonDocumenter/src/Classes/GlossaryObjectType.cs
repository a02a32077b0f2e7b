/*
 * Explicit values keep None at 0, the enum's default when unset.
 */
namespace SelsaRen.Common.Documenter.Classes
{
    public enum GlossaryObjectType
    {
        None = 0,
        Column = 1,
        Parameter = 2
    }
}
