/*
 * Runs a scheduled job's command, then raises an alert and sends an e-mail notification describing
 * the outcome. The public overload does this on a thread-pool task and chooses extra notification
 * content by the command's runtime type. The internal overload runs inline and returns the outcome
 * as an OperationStatus. Both time the run with DateTime.Now and build the alert from the same
 * command fields. The public overload also drives a self-restarting timer whose handler reads the
 * static completion flag that the task sets in its finally block.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Logging.Enums;
using SelsaRen.Manage.Shared.Alerts;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Commands;

namespace SelsaRen.Manage.Agent.Classes
{
	public class CommandExecutor
	{
		/// <summary>
		/// Set false when a job starts and true when it ends; the timer handler reads it to decide
		/// whether to restart.
		/// </summary>
		private static bool m_jobCompleted;
		private static JobInfo m_jobInfo;

		public static void ExecuteCommand(Guid jobId, JobInfo jobInfo)
		{
			m_jobInfo = jobInfo;

			// Restarts every 2 ms until the job sets m_jobCompleted; the fields are static, so a
			// second call replaces the job info of the first.
			Timer timer = new Timer(2);
			timer.Elapsed += M_timer_Elapsed;

			// The work runs on a thread-pool task, so this method returns before the command has
			// executed and callers get no result or exception from it.
			Task.Run(() =>
			{
				JobResultEnum result = JobResultEnum.UnSpecified;
				DateTime jobStartTime = DateTime.Now;
				
				DateTime jobEndTime = DateTime.Now; ;
				try
				{
					m_jobCompleted = false;
					timer.Start();
					
					// If Execute throws, the exception is logged and result stays UnSpecified, so
					// an alert is still raised with the command's Message and the elapsed time.
					result = jobInfo.Command.Execute();
				}
				catch (Exception eex)
				{
					Logger.Exception(eex);
				}
				finally
				{
					jobEndTime = DateTime.Now;
					m_jobCompleted = true;
					timer.Elapsed -= M_timer_Elapsed;
					timer.Dispose();
				}

				try
				{
					Alert alert = new Alert()
					{
						Action = jobInfo.Command.Action,
						ServerInstance = jobInfo.Command.CommandTargetInfo,
						Time = jobStartTime,
						JobId = jobInfo.Id,
						Result = result,
						Message = result == JobResultEnum.Success ? string.Empty : jobInfo.Command.Message,
						Duration = jobEndTime - jobStartTime,
						JobName = jobInfo.Command.ScheduleName
					};
					AlertManager.Instance.RaiseAlert(alert);

					// Only the first matching type gets extra handling. Health and discovery
					// commands are first passed to their managers and then have their result text
					// put in the notification. Comparison commands send their comparison results,
					// and all others send empty content.
					if (jobInfo.Command as HealthCommand is HealthCommand healthCommand)
					{
						HealthManager.Instance.HealthJob(jobInfo.Command);
						EmailManager.Instance.SendMailNotification(alert, jobInfo.Notification, null, "", healthCommand.HealthCommandResults);
					}
					else if (jobInfo.Command as DiscoveryCommand is DiscoveryCommand discoveryCommand)
					{
						DiscoveryManager.Instance.DiscoveryJob(jobInfo.Command, alert, jobInfo.IsAudit);
						EmailManager.Instance.SendMailNotification(alert, jobInfo.Notification, null, "", discoveryCommand.DiscoveryCommandResults);
					}
					else if(jobInfo.Command as DocumentCommand is DocumentCommand)
					{
						EmailManager.Instance.SendMailNotification(alert, jobInfo.Notification, null, "", "");
					}
					else if (jobInfo.Command as ComparisonCommand is ComparisonCommand comparisonCommand)
					{
						EmailManager.Instance.SendMailNotification(alert, jobInfo.Notification, comparisonCommand.ComparisonResults, "", "");
					}
					else
					{
						EmailManager.Instance.SendMailNotification(alert, jobInfo.Notification, null, "", "");
					}
				}
				catch(Exception ex)
				{
					Logger.Exception(ex);
				}
			});
		}

		private static void HealthJob(CommandInfo healthCommand, Alert alert)
		{
			var _healthCommand = healthCommand as HealthCommand;

			foreach (var result in _healthCommand.Results)
			{
				HealthManager.Instance.SaveHealth(result);
			}

			EmailManager.Instance.SendMailNotification(alert, m_jobInfo.Notification, null, _healthCommand.HealthCommandResults, "");
		}

		internal static OperationStatus ExecuteCommand(JobInfo jobInfo)
		{
			// Result stays UnSpecified if Execute throws, and the exception text becomes the
			// message. Otherwise the message is empty on Success and the command's Message on any
			// other result.
			OperationStatus os = new OperationStatus() { Result = Shared.Enums.JobResultEnum.UnSpecified, Message = string.Empty };

			DateTime jobStartTime = DateTime.Now;
			DateTime jobEndTime = DateTime.Now;

			try
			{
				os.Result = jobInfo.Command.Execute();
				os.Message = os.Result == JobResultEnum.Success ? string.Empty : jobInfo.Command.Message;
			}
			catch(Exception ex)
			{
				Logger.Exception(ex);
				os.Message = ex.Message;
			}
			finally
			{
				jobEndTime = DateTime.Now;
			}

			try
			{
				Alert alert = new Alert()
				{
					Action = jobInfo.Command.Action,
					ServerInstance = jobInfo.Command.CommandTargetInfo,
					Time = jobStartTime,
					JobId = jobInfo.Id,
					Result = os.Result,
					Message = os.Message,
					Duration = jobEndTime - jobStartTime,
					JobName = jobInfo.Command.ScheduleName
				};
				AlertManager.Instance.RaiseAlert(alert);
				EmailManager.Instance.SendMailNotification(alert, jobInfo.Notification, null, "", "");
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}

			return os;
		}

		private static void M_timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			try
			{
				Timer timer = (Timer)sender;
				// Stopping before the check means the timer keeps ticking only while the job runs;
				// once the flag is set, the handler returns with the timer stopped.
				timer.Stop();

				if (m_jobCompleted)
					return;

				timer.Start();
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}
	}
}
