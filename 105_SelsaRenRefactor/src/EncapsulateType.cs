/*
 * Four SQL object kinds for encapsulation, with explicit values zero through three.
 */
using System;
namespace SelsaRen.Refactor
{
    // Enum specifying encapsulate types
    internal enum EncapsulateType
    {
        TableValuedFunction = 0,
        ScalarFunction = 1,
        StoredProcedure = 2,
        View = 3
    }
}
