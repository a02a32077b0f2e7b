using System.Runtime.Serialization;

namespace SelsaRen.Audit.Shared.Alerts
{
    /// <summary>
    /// Type of alert
    /// </summary>
    [DataContract]
    public enum AlertType
    {
        /// <summary>
        /// System disk space
        /// </summary>
        [EnumMember]
        SystemAuditingDiskSpace,
        /// <summary>
        /// System disk space
        /// </summary>
        [EnumMember]
        SystemCentralDiskSpace,
        /// <summary>
        /// System crd file size
        /// </summary>
        [EnumMember]
        SystemCrdFileSize,
        /// <summary>
        /// System data tampering
        /// </summary>
        [EnumMember]
        SystemDataTampering,
        /// <summary>
        /// System connectivity central
        /// </summary>
        [EnumMember]
        SystemConnectivityCentral,
        /// <summary>
        /// Custom sql
        /// </summary>
        [EnumMember]
        CustomSql,
        /// <summary>
        /// Data event
        /// </summary>
        [EnumMember]
        Data,
        /// <summary>
        /// System connectivity monitor
        /// </summary>
        [EnumMember]
        SystemConnectivitySql,
        /// <summary>
        /// BA data trace
        /// </summary>
        [EnumMember]
        BeforeAfterData,
        /// <summary>
        /// None
        /// </summary>
        [EnumMember]
        None
    }
}
