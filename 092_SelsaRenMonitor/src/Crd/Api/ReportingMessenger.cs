/*
 * Implements the reporting messenger by passing each lookup straight to Communication.Invoke and
 * returning its result unchanged. Only the theme lookup has its own logic. It scans every user for
 * an exact username match and reads the theme from that user's serialized options, falling back to
 * the light theme when the user, the options or the call fails.
 */
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.Classes;
using SelsaRen.Monitor.Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Monitor.Crd.Api
{
	public class ReportingMessenger : IReportingMessenger
	{
		public IEnumerable<MonitorCustomReportsTypes> GetAllCustomReportMetrics()
		{
			return SelsaRen.Monitor.Communication.Communication.Invoke.GetAllCustomReportMetrics();
		}

		public MonitorCustomReportsTypes GetCustomReportMetric(Guid metricId)
		{
			return SelsaRen.Monitor.Communication.Communication.Invoke.GetCustomReportMetric(metricId);
		}

		public MonitorMachine GetMachineById(Guid id)
		{
			return SelsaRen.Monitor.Communication.Communication.Invoke.GetMachineById(id);
		}

		public MonitorDatabase GetDatabaseById(Guid databaseId)
		{
			return SelsaRen.Monitor.Communication.Communication.Invoke.GetDatabaseById(databaseId);
		}

		public MonitorServer GetServerById(Guid serverId)
		{
			return SelsaRen.Monitor.Communication.Communication.Invoke.GetServerById(serverId);
		}

		public Theme GetCurrentUserTheme(string username)
		{
			try
			{
				// The whole user list is loaded and the username compared with ==, which is
				// ordinal and case-sensitive. An unknown user gets the light theme.
				var user = SelsaRen.Monitor.Communication.Communication.Invoke.GetAllUsers().FirstOrDefault(u => u.Username == username);
				if (user == null)
					return Theme.Light;

                var data = UserOptionsExporter.Deserialize<UserOptions>(user.Options);
				if (data == null)
					return Theme.Light;

                return data.Theme;
			}
			catch (Exception e)
			{
				// A failure in the lookup or in deserializing options is logged and answered with
				// the light theme rather than thrown to the caller.
				Common.Logging.Logger.Error("Error while getting user options: " + e.Message);
				return Theme.Light;
			}
		}
	}
}
