using SelsaRen.Comply.Installer.Installation.Model;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Common.Logging;
using RemEx;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace SelsaRen.Comply.Installer.Installation.Upgrade
{
	public class UpgradeToCurrent
	{
		#region Constants

		/// <summary>
		/// Used when the older Audic Collector is still running. We need to find it, and stop any trace it's running, because
		/// in 2018 R1, the Collector should not be running. However, there's a name we can look for in a trace.
		/// </summary>
		public const string FILE_SUFFIX = "SelsaRenComplyTrace";

		/// <summary>
		/// Old uninstall (add/remove programs) path format string for the product.
		/// </summary>
		public const string UNINSTALL_REGISTRY_PATH_FORMAT_STRING = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Uninstall\\{0}";
		#endregion

		#region Action/Upgrade checking

		/// <summary>
		/// Validate that for all instances, user that will be used sysadmin permision on that instance
		/// </summary>
		/// <param name="options"></param>
		/// <returns></returns>
		public static bool AreUpgradePrerequisitesMet(InstallerOptions options)
		{
			// Each configured instance must accept a connection from the current user, and that
			// user must be sysadmin there.
			var instances = SystemConfig.Read().GetAuditingInstances(); // Not really auditing instances, but instances with regards to an upgrade.

			var invalidInstances = new System.Collections.Generic.List<InstanceName>();

			foreach (var instanceData in instances)
			{
				var trySqlConnection = Utils.CheckConnectionAndSqlUserIsSysAdmin(instanceData.Instance.Name);
				if (!trySqlConnection)
				{
					invalidInstances.Add(instanceData.Instance.Name);
				}
			}

			// The warning names the current user and lists each failing instance's access name on
			// its own line. An empty instance list passes.
			if (invalidInstances.Count > 0)
			{
				options.UpgradePrerequsitesWarning = InstallerStrings.UpgradePrerequsites_NotSysadmin.FormatAuto(
					DomainCredentials.GetCurrentUserCredentials().FullCredentialsName,
					string.Join(Environment.NewLine, invalidInstances.Select(i => i.AccessName).ToArray()));
			}

			return invalidInstances.Count == 0;
		}

		/// <summary>
		/// Stop all traces for given instance. This is done for the older Audic Collector which a user might still be running. These should not run with the
		/// newer 2018 R1 (and later versions).
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		private static void StopAllTracesForInstance(InstanceId instance)
		{
			LogHelper.Log("Stopping all traces for instance: ", instance.Name);

			try
			{
				// On the instance (sql profiler side) stop the older Audic Collector-related traces.
				var clientConnectionString = instance.Name.AsConnectionString();
				// Property 2 of fn_trace_getinfo is the trace file path. Only traces whose path
				// contains FILE_SUFFIX, ignoring case, are touched.
				var tracesDetails = SqlHelper.GetData(clientConnectionString, "SELECT traceid, value FROM ::fn_trace_getinfo(default) where property = 2", r => new { TraceId = r.GetInt32(0), Value = r.GetString(1) });
				var diffTraces = tracesDetails.Where(r => Regex.Match(r.Value, FILE_SUFFIX, RegexOptions.IgnoreCase).Success).Select(r => r.TraceId);
				foreach (var t in diffTraces)
				{
					var stopTrace = @"
					DECLARE @rc INT
					EXEC @rc = sp_trace_setstatus {0}, 0
					SELECT @rc;".With(t);

					var closeTrace = @"
					DECLARE @rc INT
					EXEC @rc = sp_trace_setstatus {0}, 2
					SELECT @rc;".With(t);

					// Status 0 stops the trace, and status 2 closes it and deletes its definition.
					// SQL Server requires a trace to be stopped before it can be closed.
					SqlHelper.ExecuteQuery(clientConnectionString, stopTrace, 120);
					SqlHelper.ExecuteQuery(clientConnectionString, closeTrace, 120);
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed, so this method never throws.
				LogHelper.Log(ex, "Error stopping all traces for instance. ");
			}
		}

		#endregion
	}
}
