/*
 * Two data-contract enums for alert settings: AlertType names each kind of alert, and
 * DiskSpaceUnit names the unit of a disk-space amount and carries a display label. Only members
 * marked EnumMember take part in data-contract serialization.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SelsaRen.Comply.Shared.Alerts
{
	/// <summary>
	/// Values are implicit by position, from DataDml = 0 to IntegrityCheck = 22, so inserting a
	/// member shifts the number of every later one.
	/// </summary>
	[DataContract]
	public enum AlertType
	{
		// Data Audit
		[EnumMember]
		DataDml,
		[EnumMember]
		DataDdl,
		[EnumMember]
		DataSecurity,
		[EnumMember]
		DataDbcc,
		[EnumMember]
		DataBackupRestore,
		[EnumMember]
		DataError,
		[EnumMember]
		DataQuery,
		[EnumMember]
		DataExecute,

		// System Audit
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
		Data,
		[EnumMember]
		CustomSql,
		[EnumMember]
		SystemConnectivitySql,
		[EnumMember]
		BeforeAfterData,
		[EnumMember]
		System_Alert,
		[EnumMember]
		BackgroundWriterWriteTimeAlert,
		[EnumMember]
		SystemConsumption,
		[EnumMember]
		SecurityBreach,
		[EnumMember]
		DatabaseIntegrity,
		[EnumMember]
		IntegrityCheck,
	}

	[DataContract]
	public enum DiskSpaceUnit
	{
		[EnumMember, Description("kilobyte(s)")]
		Kilobyte,
		[EnumMember, Description("megabyte(s)")]
		Megabyte,
		[EnumMember, Description("gigabyte(s)")]
		Gigabyte,
		[EnumMember, Description("terabyte(s)")]
		Terabyte,
	}
}
