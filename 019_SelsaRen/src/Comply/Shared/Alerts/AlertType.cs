/*
 * Names the kinds of alert, each serialized by member name through EnumMember. The eight Data*
 * members at the top are marked Obsolete but keep EnumMember, so values that use them still
 * serialize. Values are implicit by position, starting at DataDml = 0.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
    [DataContract]
    public enum AlertType
    {
        [EnumMember]
        [Obsolete]
        DataDml,
        [EnumMember]
        [Obsolete]
        DataDdl,
        [EnumMember]
        [Obsolete]
        DataSecurity,
        [EnumMember]
        [Obsolete]        
        DataDbcc,
        [EnumMember]
        [Obsolete]        
        DataBackupRestore,
        [EnumMember]
        [Obsolete]
        DataError,
        [EnumMember]
        [Obsolete]
        DataQuery,
        [EnumMember]
        [Obsolete]
        DataExecute,
        /// <summary>
        /// This is the first member not marked Obsolete. It takes 8 because the eight members above
        /// hold 0 to 7, so removing those would renumber every later member.
        /// </summary>
        [EnumMember]
        SystemAuditingDiskSpace,
        [EnumMember]
        SystemCentralDiskSpace,
        [EnumMember]
        SystemCrdFileSize,
        [EnumMember]
        SystemDataTampering,
        [EnumMember]
        SystemConnectivityCentral,
        [EnumMember]
        CustomSql,
        [EnumMember]
        Data,
        [EnumMember]
        SystemConnectivitySql,
        [EnumMember]
        BeforeAfterData
    }
}
