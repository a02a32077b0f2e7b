using System;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Describes different types of Sql statements
    /// </summary>
    [Flags]
    public enum StatementType
    {
        /// <summary>
        /// Unknown statemen
        /// </summary>
        Unknown = 0x0000,

        /// <summary>
        /// Create objects statement
        /// </summary>
        Create = 0x0001,

        /// <summary>
        /// Alter objects statement
        /// </summary>
        Alter = 0x0002,

        /// <summary>
        /// Drop objects statement
        /// </summary>
        Drop = 0x0003,

        /// <summary>
        /// Execut statement
        /// </summary>
        Execute = 0x0004,
    }
}
