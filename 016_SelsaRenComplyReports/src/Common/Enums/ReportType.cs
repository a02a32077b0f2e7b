/*
 * Names twelve report kinds. Reordering members changes their implicit integer values, which start
 * at 0.
 */
namespace SelsaRen.Comply.Reports.Common.Enums
{
	public enum ReportType
	{
		CompleteAuditTrail,
		BackupAndDbccActivities,
		DMLHistory,
		DDLHistory,
		AccessHistory,
		SecurityConfigurationHistory,
		SecurityDDLHistory,
		PermissionChanges,
		LogonActivityHistory,
		UnauthorizedAccess,
		AuditSettingsHistory,
		AuditIntegrityChecks
	}
}
