/*
 * Backs the alert history view: it holds one page of alert reports for a chosen server or for all
 * servers, moves between pages, deletes reports through Communication and builds the text summary
 * of one alert. ChangeServer sets the target and resets to page one, and SetPageIndex changes the
 * page. RefreshAlerts then turns Server into a list of instance ids, requests that page and
 * replaces AlertReports. TotalReports from each reply drives PagerTotalPages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SelsaRen.Audit;
using SelsaRen.Audit.Shared;
using SelsaRen.Audit.Shared.Messages;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Audit.UI.Shared.Classes;
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.Summary;
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory
{
	public class AlertsHistoryViewModel
	{
		/// <summary>
		/// Static, so one lock covers every instance; it guards clearing and refilling
		/// AlertReports.
		/// </summary>
		static readonly object s_lock = new object();

		public enum PageIndexChange
		{
			First,
			Prev,
			Next,
			Last,
			ManuallyEntered
		}

		/// <summary>
		/// Cast straight from the entity's integer: 0 is Low, 1 Medium, 2 High.
		/// </summary>
		public enum Severity
		{
			Low,
			Medium,
			High
		}

		public class AlertsHistoryWrapper
		{
			public AlertsHistoryWrapper() { }
			public AlertsHistoryWrapper(AlertReportEntity entity)
			{
				InitializeFromEntity(entity);
			}

			public Guid AlertId { get; set; }
			public string AlertName { get; set; }
			public string ComplyInstanceName { get; set; }
			public string Date { get; set; }
			public Guid EventId { get; set; }
			// Entitiy.Id
			public Guid Id { get; set; }
			public bool IsResolved { get; set; }
			public string ServerName { get; set; }
			/// <summary>
			/// Raw integer severity, kept beside the enum value.
			/// </summary>
			public int Severities { get; set; }
			public Severity Severity { get; set; }

			public string SeverityFormatted
			{
				get
				{
					// Null for a number outside the enum.
					return Enum.GetName(typeof(Severity), Severity);
				}
			}

			public Bitmap SeverityImage
			{
				get
				{
					switch (Severity)
					{
						case Severity.Low:
							return Resources.Circle_Low_16;
						case Severity.High:
							return Resources.Circle_High_16;
						case Severity.Medium:
							return Resources.Triangle_Medium_16;
						// Unknown values share the medium image.
						default:
							return Resources.Triangle_Medium_16;
					}
				}
			}

			public string Summary { get; set; }
			public DateTimeOffset? TriggeredOn { get; set; }
			public string UserSummary { get; set; }
			public string UserTitle { get; set; }

			void InitializeFromEntity(AlertReportEntity entity)
			{
				AlertName = entity.AlertName;
				Severity = (Severity)entity.Severity;
				Severities = entity.Severity;
				TriggeredOn = entity.TriggeredOn;
				ComplyInstanceName = entity.ComplyInstanceName;
				Summary = entity.Summary;
				UserTitle = entity.UserTitle;
				UserSummary = entity.UserSummary;
				Id = entity.Id;
				AlertId = entity.AlertId;
				EventId = entity.EventId;
				// Filled from the instance name, so it always equals ComplyInstanceName.
				ServerName = entity.ComplyInstanceName;
			}
		}

		/// <summary>
		/// Refilled in place rather than replaced, so anyone holding this list sees new pages.
		/// </summary>
		public List<AlertsHistoryWrapper> AlertReports = new List<AlertsHistoryWrapper>();
		public int ManuallyEnteredPage { get; set; }
		public int PageIndex { get; private set; } = 1;
		public int PageSize { get; set; } = 100;

		/// <summary>
		/// Ceiling division: 250 reports at 100 per page give 2 full pages plus 1 for the
		/// remainder, 3 in all; a PageSize of 0 gives 0.
		/// </summary>
		public int PagerTotalPages
		{
			get
			{
				int pages = 0;
				if (PageSize != 0)
					pages = TotalReports / PageSize;
				if (PageSize != 0 && TotalReports % PageSize != 0)
					pages++;
				return pages;
			}
		}

		public ServersTreeItemWrapper Server { get; set; }
		public List<InstanceId> selectedServerIds = new List<InstanceId>();
		public int TotalReports { get; set; } = 0;


		/// <summary>
		/// Page numbers from the previous server do not carry over.
		/// </summary>
		public void ChangeServer(ServersTreeItemWrapper server)
		{
			PageIndex = 1;
			Server = server;
		}

		/// <summary>
		/// Server must be set; AllServers expands to every item of type Server in the audited tree,
		/// and anything else to its single instance id.
		/// </summary>
		public void GetSelectedServers()
		{
			selectedServerIds.Clear();
			if (Server.Type == ServerItemType.AllServers)
			{
				selectedServerIds = new List<InstanceId>();
				foreach (var server in ServersTreeViewModel.Instance.AuditedInstances)
				{
					if (server.Type == ServerItemType.Server)
						selectedServerIds.Add(server.ConfigurationInfo.SessionInfo);
				}
			}
			else
				selectedServerIds = new List<InstanceId> { Server.ConfigurationInfo.SessionInfo };
		}

		public void RefreshAlerts(bool groupBySeverityClicked)
		{
			// With no server chosen, the current list is left untouched.
			if (Server == null)
				return;

			GetSelectedServers();
			var response = Communication.Instance.SendMessage(
				new CommRequestAlertReports(PageIndex, PageSize, groupBySeverityClicked, selectedServerIds),
				Communication.SEND_TIMEOUT);

			if (response.Success)
			{
				// Sorted newest first on the client before wrapping.
				var reports = response.Message.AlertReports.OrderByDescending(a => a.TriggeredOn).Select(r => new AlertsHistoryWrapper(r)).ToList();

				lock (s_lock)
				{
					AlertReports.Clear();
					foreach (var alert in reports)
						AlertReports.Add(alert);
				}
				// Total across all pages, not this page's count; a failed request clears the list
				// but keeps the previous total.
				TotalReports = response.Message.TotalRows;
			}
			else
			{
				lock (s_lock)
				{
					AlertReports.Clear();
				}
			}
		}

		/// <summary>
		/// Clear-all removes all activity of the selected servers; otherwise only the chosen rows
		/// are removed, by entity Id. The list is not refreshed here.
		/// </summary>
		public bool RemoveAlertReportFromDatabase(List<AlertsHistoryWrapper> selectedReports, bool clearAllClicked)
		{
			GetSelectedServers();

			if (clearAllClicked)
			{
				return
					Communication.Instance.SendMessage(
						new CommRemoveAlertActivity(selectedServerIds),
						Communication.SEND_TIMEOUT).Success;
			}

			return
				Communication.Instance.SendMessage(
					new CommRemoveSelectedAlertActivity(selectedReports.Select(a => a.Id)),
					Communication.SEND_TIMEOUT).Success;

		}

		/// <summary>
		/// Returns true only when the page actually changes to 1 or higher; for example, Prev on
		/// page 1 gives 0 and Last with no reports gives 0, and both are rejected.
		/// </summary>
		public bool SetPageIndex(PageIndexChange indexChange)
		{
			int toPage = PageIndex;
			switch (indexChange)
			{
				case PageIndexChange.First:
					toPage = 1;
					break;
				case PageIndexChange.Prev:
					toPage--;
					break;
				case PageIndexChange.Next:
					toPage++;
					break;
				case PageIndexChange.Last:
					toPage = PagerTotalPages;
					break;
				case PageIndexChange.ManuallyEntered:
					// ManuallyEnteredPage must be set before this call.
					toPage = ManuallyEnteredPage;
					break;
				default:
					break;
			}

			if (toPage < 1 || PageIndex == toPage)
				return false;

			PageIndex = toPage;
			return true;
		}

		/// <summary>
		/// Sections follow a fixed order, each closed by a blank item as a spacer: name, title,
		/// time, server, report.
		/// </summary>
		public SummaryModel SummaryOfSelectedAlert(AlertsHistoryWrapper alert)
		{
			SummaryModel summary = new SummaryModel();
			SetAlertName(alert, summary);
			SetAlertDescription(alert, summary);
			SetAlertTime(alert, summary);
			SetAlertAffectedServer(alert, summary);
			SetAlertReport(alert, summary);
			return summary;
		}

		SummaryModel SetAlertAffectedServer(AlertsHistoryWrapper alert, SummaryModel summary)
		{
			var text = string.Empty;
			text = GuiStrings.AlertHistorySummaryServer;
			summary.Add(SummaryItem(text, 1));
			summary.Add(SummaryItem(alert.ComplyInstanceName, 3, true));
			summary.Add(SummaryItem(string.Empty));
			return summary;
		}

		SummaryModel SetAlertDescription(AlertsHistoryWrapper alert, SummaryModel summary)
		{
			summary.Add(SummaryItem(alert.UserTitle, 1));
			summary.Add(SummaryItem(string.Empty));
			return summary;
		}

		SummaryModel SetAlertName(AlertsHistoryWrapper alert, SummaryModel summary)
		{
			summary.Add(SummaryItem(alert.AlertName));
			summary.Add(SummaryItem(string.Empty));
			return summary;
		}

		SummaryModel SetAlertReport(AlertsHistoryWrapper alert, SummaryModel summary)
		{
			var text = string.Empty;
			text = GuiStrings.AlertHistorySummaryReport;
			summary.Add(SummaryItem(text, 1));
			// Each line of the user summary becomes its own indented item; UserSummary must not be
			// null.
			var summaryLines = alert.UserSummary.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
			foreach (var line in summaryLines)
			{
				summary.Add(SummaryItem(line, 3, true));
			}
			summary.Add(SummaryItem(string.Empty));
			return summary;
		}

		SummaryModel SetAlertTime(AlertsHistoryWrapper alert, SummaryModel summary)
		{
			var text = string.Empty;
			text = GuiStrings.AlertHistorySummaryTime;
			summary.Add(SummaryItem(text, 1));
			// A missing TriggeredOn prints as an empty item, which is not padded.
			summary.Add(SummaryItem(alert.TriggeredOn.ToString(), 3, true));
			summary.Add(SummaryItem(string.Empty));
			return summary;
		}

		/// <summary>
		/// Indents text by 2 spaces, or by 7 with padLeft, so "Server" becomes "  Server"; empty or
		/// null text passes through unchanged. Level and image index go onto the wrapper as given.
		/// </summary>
		Controls.Configure.Summary.SummaryItemWrapper SummaryItem(string summaryText, int level = 0, bool padLeft = false, int imageIndex = -1)
		{
			if (!string.IsNullOrEmpty(summaryText))
				summaryText = padLeft ? summaryText.PadLeft(summaryText.Length + 7) : summaryText.PadLeft(summaryText.Length + 2);

			return new Controls.Configure.Summary.SummaryItemWrapper(summaryText)
			{
				Level = level,
				ImageIndex = imageIndex
			};
		}
	}
}
