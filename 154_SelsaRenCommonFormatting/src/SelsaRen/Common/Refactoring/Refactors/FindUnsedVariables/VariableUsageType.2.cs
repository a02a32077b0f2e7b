namespace SelsaRen.Common.Refactoring.Refactors.FindUnsedVariables
{
    /// <summary>
    /// Variable usage type.
    /// </summary>
    internal enum VariableUsageType
    {
        /// <summary>
        /// End of complex  statementt.
        /// </summary>
        EndComplexStatement = 1,

        /// <summary>
        /// End of then statement.
        /// </summary>
        EndThen = 2,

        /// <summary>
        /// End of else statement.
        /// </summary>
        EndElse = 3,

        /// <summary>
        /// End of if statement.
        /// </summary>
        EndIf = 4,

        /// <summary>
        /// End of while statement.
        /// </summary>
        EndWhile = 5,

        /// <summary>
        /// End of block.
        /// </summary>
        EndBlock = 6,

        /// <summary>
        /// Beggining of complex  statementt.
        /// </summary>
        BeginComplexStatement = 7,

        /// <summary>
        /// Beggining of if statement.
        /// </summary>
        BeginIf = 8,

        /// <summary>
        /// Beggining of then statement.
        /// </summary>
        BeginThen = 9,

        /// <summary>
        /// Beggining of else statement.
        /// </summary>
        BeginElse = 10,

        /// <summary>
        /// Beggining of while statement.
        /// </summary>
        BeginWhile = 11,

        /// <summary>
        /// Beggining of block.
        /// </summary>
        BeginBlock = 12,

        /// <summary>
        /// Declart statement.
        /// </summary>
        Declare = 13,

        /// <summary>
        /// Get statement.
        /// </summary>
        Get = 14,

        /// <summary>
        /// Set statement.
        /// </summary>
        Set = 15,

        /// <summary>
        /// Return statement.
        /// </summary>
        Return = 16,

        /// <summary>
        /// Get or set statement.
        /// </summary>
        GetSetOrGet = 17
    }
}
