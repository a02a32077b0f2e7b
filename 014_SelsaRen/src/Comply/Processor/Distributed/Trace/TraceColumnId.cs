/*
 * Names the numeric column ids that TraceGetEventInfoQuery reads from fn_trace_geteventinfo and
 * converts into this enum, so each value must stay equal to the number the server reports.
 */
using System;

namespace SelsaRen.Comply.Processor.Distributed.Trace
{
    #region TraceColumnId

    /// <summary>
    /// The named ids run without gaps from 1 to 66; a number outside that range has no name here.
    /// </summary>
    public enum TraceColumnId
    {   
        TextData = 1,
        BinaryData = 2,
        DatabaseId = 3,
        TransactionId = 4,
        LineNumber = 5,
        NtUserName = 6,
        NtDomainName = 7,
        HostName = 8,
        ClientProcessId = 9,
        ApplicationName = 10,
        LoginName = 11,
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
        ObjectId = 22,
        Success = 23,
        IndexId = 24,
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
        FileName = 36,
        OwnerName = 37,
        RoleName = 38,
        TargetUserName = 39,
        DBUserName = 40,
        LoginSid = 41,
        TargetLoginName = 42,
        TargetLoginSid = 43,
        ColumnPermissions = 44,
        LinkedServerName = 45,
        ProviderName = 46,
        MethodName = 47,
        RowCounts = 48,
        RequestId = 49,
        XactSequence = 50,
        EventSequence = 51,
        BigintData1 = 52,
        BigintData2 = 53,
        GUID = 54,
        IntegerData2 = 55,
        ObjectId2 = 56,
        Type = 57,
        OwnerID = 58,
        ParentName = 59,
        IsSystem = 60,
        Offset = 61,
        SourceDatabaseID = 62,
        SqlHandle = 63,
        SessionLoginName = 64,
        PlanHandle = 65,
        GroupID = 66,
        /// <summary>
        /// Unknown sits far above the numbered range, so it cannot collide with any of them; 0 has
        /// no member, so default(TraceColumnId) is not a named value.
        /// </summary>
        Unknown = 0x7FFFFFF,
    }

    #endregion
}
