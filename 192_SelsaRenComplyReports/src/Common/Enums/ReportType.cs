/*
 * Sixteen report kinds with implicit integer values 0 through 15, assigned by position.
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
      AuditIntegrityChecks,
      LogExport,
      SuccessfulSqlLogins,
      SuccessfulSelectsExecutesAndAccess,
      /// <summary>
      /// Last member, value 15; appending after it leaves earlier values unchanged.
      /// </summary>
      ViewSensitiveData
   }
}
