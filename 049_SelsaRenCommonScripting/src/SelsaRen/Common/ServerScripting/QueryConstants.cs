using System.IO;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.ServerScripting
{
	/// <summary>
	/// The server-level catalog queries (logins, jobs, alerts, operators, backup devices, linked
	/// servers), read from the embedded resources SelsaRen.Common.Scripting.Queries.Server.*.sql.
	/// </summary>
	internal static class QueryConstants
	{
		internal static string CreateLoginUsersEmptyResultSet => GetQuery("CreateLoginUsersEmptyResultSet");
		internal static string EnumJobHistory => GetQuery("EnumJobHistory");
		internal static string EnumJobSchedules => GetQuery("EnumJobSchedules");
		internal static string EnumJobs => GetQuery("EnumJobs");
		internal static string ReloadBackupDeviceBackupSet => GetQuery("ReloadBackupDeviceBackupSet");
		internal static string ReloadBackupDeviceMediaSet => GetQuery("ReloadBackupDeviceMediaSet");
		internal static string ReloadLanguageAlias => GetQuery("ReloadLanguageAlias");
		internal static string ReloadListAlert => GetQuery("ReloadListAlert");
		internal static string ReloadListBackupDevice => GetQuery("ReloadListBackupDevice");
		internal static string ReloadListJob => GetQuery("ReloadListJob");
		internal static string ReloadListLinkedServer => GetQuery("ReloadListLinkedServer");
		internal static string ReloadListLogin => GetQuery("ReloadListLogin");
		internal static string ReloadListOperator => GetQuery("ReloadListOperator");
		internal static string ReloadLoginUsers => GetQuery("ReloadLoginUsers");
		internal static string ReloadLoginUsers90 => GetQuery("ReloadLoginUsers90");
		internal static string ReloadMetadataAlert => GetQuery("ReloadMetadataAlert");
		internal static string ReloadMetadataBackupDevice => GetQuery("ReloadMetadataBackupDevice");
		internal static string ReloadMetadataLinkedServer70 => GetQuery("ReloadMetadataLinkedServer70");
		internal static string ReloadMetadataLinkedServer80 => GetQuery("ReloadMetadataLinkedServer80");
		internal static string ReloadMetadataLogin70 => GetQuery("ReloadMetadataLogin70");
		internal static string ReloadMetadataLogin80 => GetQuery("ReloadMetadataLogin80");
		internal static string ReloadMetadataLogin90 => GetQuery("ReloadMetadataLogin90");
		internal static string ReloadMetadataOperator => GetQuery("ReloadMetadataOperator");

		private static string GetQuery(string name)
		{
			string resourceName = "SelsaRen.Common.Scripting.Queries.Server." + name + ".sql";
			Stream stream = typeof(Scripting.Scripting).Assembly.GetManifestResourceStream(resourceName);
			if (stream == null)
				throw new FileNotFoundException("The query resource is missing.", resourceName);
			using (StreamReader reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}
	}
}
