/*
 * Three operation kinds, None first, stored as an unsigned integer.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Enum
{
    internal enum OperationTypes : uint
    {
        None,
        Add,
        Remove
    }
}
