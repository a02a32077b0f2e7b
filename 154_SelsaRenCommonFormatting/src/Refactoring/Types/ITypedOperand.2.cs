/*
 * Declares a three-valued join kind and an interface that exposes an operand's type as a string.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Join type enumeration.
    /// </summary>
    public enum JoinType
    {
        Inner,
        Left,
        Right
    }

    internal interface ITypedOperand
    {
        string Type { get; }
    }
}
