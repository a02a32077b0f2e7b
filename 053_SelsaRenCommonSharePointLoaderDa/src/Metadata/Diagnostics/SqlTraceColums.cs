/*
 * Trace column identifiers: 1 to 44 run without gaps, Type jumps to 57, and five high values near
 * 0xFFFF close the list. The default zero has no name.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Diagnostics
{
    public enum SqlTraceColums
    {
        TextData = 1,

        BinaryData = 2,

        DatabaseID = 3,

        TransactionID = 4,

        LineNumber = 5,

        NTUserName = 6,

        NTDomainName = 7,

        ClientHostName = 8,

        ClientProcessID = 9,

        ApplicationName = 10,

        SqlSecurityLoginName = 11,

        SPID = 12,

        Duration = 13,

        StartTime = 14,

        EndTime = 15,

        Reads = 16,

        Writes = 17,

        CPU = 18,

        Permissions = 19,

        Severity = 20,

        EventSubClass = 21,

        ObjectID = 22,

        Success = 23,

        IndexID = 24,

        IntegerData = 25,

        ServerName = 26,

        EventClass = 27,

        ObjectType = 28,

        NestLevel = 29,

        State = 30,

        Error = 31,

        Mode = 32,

        Handle = 33,

        ObjectName = 34,

        DatabaseName = 35,

        Filename = 36,

        ObjectOwner = 37,

        TargetRoleName = 38,

        TargetUserName = 39,

        DatabaseUserName = 40,

        LoginSID = 41,

        TargetLoginName = 42,

        TargetLoginSID = 43,

        ColumnPermissionsSet = 44,

        /// <summary>
        /// Values 45 to 56 have no name, so casting one of them gives a value whose ToString is
        /// just the number.
        /// </summary>
        Type = 57,

        /// <summary>
        /// Each hex constant fits in int, so the unchecked cast leaves it unchanged: 0xFFF2 is
        /// 65522 and 0xFFF6 is 65526.
        /// </summary>
        EndEvent = unchecked((int)0xFFF2),

        StartEvent = unchecked((int)0xFFF6),

        Unknown1 = unchecked((int)0xFFF7),

        EndOfTrace = unchecked((int)0xFFF9),

        /// <summary>
        /// 0xFFFA is 65530, the number the member name carries.
        /// </summary>
        U65530 = unchecked((int)0xFFFA)
    }
}
