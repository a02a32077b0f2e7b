/*
 * Runs one stored index-maintenance policy from start to finish. ExecuteAsync loads and validates
 * the policy, refreshes fragmentation figures and picks the most fragmented share of the policy's
 * targets. It hands each chosen target to ExecutePolicyTargetAsync, which chooses rebuild or
 * reorganize, may wait in CheckResourcesAsync for the server, and drives the index manager. One
 * data context per run is passed to the helpers, so the next SaveChanges persists their changes. A
 * parent activity spans the run, each operated index gets a child activity, and the result is
 * saved before notifications go out.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Threading.Tasks;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Agent.Properties;
using SelsaRen.Defrag.Agent.TSQL;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Extensions;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
	/// <summary>
	/// Executes a policy by id. The four-argument constructor takes every dependency; the
	/// two-argument one builds the default implementations from a SQL service.
	/// </summary>
	public class PolicyExecutor : IPolicyExecutor
	{
		private readonly IDataContextFactory m_dataContextFactory;
		private readonly IIndexManager m_indexManager;
		private readonly IEnvironmentResourcesProvider m_environmentResourcesProvider;
		private readonly ISmtpClientFactory m_smtpClientFactory;
		/// <summary>
		/// Creates the run's parent activity and the per-index child activities, and updates their
		/// status.
		/// </summary>
		private readonly ActivityFactory ActivityFactory;
		
		public PolicyExecutor(IDataContextFactory dataContextFactory, ISqlService sqlService)
			: this(dataContextFactory,
				   new IndexManager(dataContextFactory, sqlService) {ActivityInitiator = ActivityInitiator.Policy ,},
				   new EnvironmentResourcesProvider(sqlService),
				   new SmtpClientFactory())
		{
			// The injecting constructor has already set ActivityFactory; this replaces it with one
			// built around a second IndexManager instance, so activities and index operations use
			// separate manager objects.
			ActivityFactory = new ActivityFactory(dataContextFactory,
												new IndexManager(dataContextFactory, sqlService) { ActivityInitiator = ActivityInitiator.Policy, });
		}

		public PolicyExecutor(IDataContextFactory dataContextFactory,
		                      IIndexManager indexManager,
							  IEnvironmentResourcesProvider environmentResourcesProvider,
							  ISmtpClientFactory smtpClientFactory)
		{
			m_dataContextFactory = dataContextFactory;
			m_indexManager = indexManager;
			m_environmentResourcesProvider = environmentResourcesProvider;
			m_smtpClientFactory = smtpClientFactory;
			ActivityFactory = new ActivityFactory(dataContextFactory, indexManager);
		}


		/// <summary>
		/// Only EntityException is swallowed and logged here. Validation failures and errors before
		/// the inner try reach the caller. The token is checked again at the very end, so the
		/// caller still sees a cancellation after the result is saved and notifications are sent.
		/// </summary>
		public async Task ExecuteAsync(int policyId, CancellationToken cancellationToken)
		{
			using (var db = m_dataContextFactory.Create())
			{
                // Created before the policy is loaded, so it also exists for runs that then fail
                // validation.
                var parentActivity = await ActivityFactory.CreateParentActivity();
				
				try
				{
					var policy = await db.Policies.Include(p => p.Schedule)
                                                  .SingleOrDefaultAsync(p => p.Id == policyId, cancellationToken);
					if (policy != null)
					{
						// LastRun is stamped before validation, so ValidatePolicy's SaveChanges
						// persists it even when the run is rejected.
						policy.LastRun = DateTimeOffset.UtcNow;
					}

                    // Throws after logging and saving when the policy is missing, disabled or has
                    // no targets, so the code below can rely on a non-null policy with at least
                    // one target.
                    ValidatePolicy(db, policy);

                    // Refreshes the stored Fragment of each row in PolicyTargets, using this
                    // policy's ScanDensity and the last analysis result. The values are saved
                    // before the targets are ranked by them.
                    foreach (var target in db.PolicyTargets.ToList())
					{
						var result = await m_indexManager.AnalyzeAsync(new IndexId(target), policy.ScanDensity, cancellationToken );
						var analysisResult = result.LastOrDefault();

                        target.Fragment = analysisResult.Fragmentation;
					}

					db.SaveChanges();

					// Puts the most fragmented targets first, so the percentage cut below keeps
					// the worst ones.
					var orderedPolicyTarget = policy.Targets.OrderByDescending(order => order.Fragment)
						.ThenBy(order => order.Fragment)
						.ToList();

					var optimizationTargetsCount = orderedPolicyTarget.Count();

					var percentOfIndexesForProcessing = 100;

					if (policy.PercentOfIndexes.HasValue)
					{
						percentOfIndexesForProcessing = Convert.ToInt16(policy.PercentOfIndexes);
					}

					// calculate the fraction of indexes to take for optimization
					var indexesFractionLength = optimizationTargetsCount * percentOfIndexesForProcessing / 100;

					// A small share can round to zero, e.g. 3 targets at 10 percent give 0, so at
					// least one target is always processed.
					if (indexesFractionLength == 0)
					{
						indexesFractionLength = 1;
					}

					// index targets for execution
					var finalList = orderedPolicyTarget.Take(indexesFractionLength).ToList();

					try
					{
						// Policy started
						policy.CurrentStatus = PolicyStatus.Running;

						//Log start of policy
						db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicyStarted, policy.Name, "", ServiceLogEntryLevel.Information));

						// Saves Running and the start entry before any index work, so they are
						// visible while the run is in progress.
						await db.SaveChangesAsync(cancellationToken);

						policy.LastRunResult = null;
						policy.LastRunMessage = null;

                        // Update status to Successfull whenever the update on then index will be done 
                        policy.LastRunResult = PolicyRunResult.Successfull;
                        
						// Targets run one after another. Each failure except cancellation is
						// queued so later targets still run. A cancellation leaves the loop at
						// once and goes to the OperationCanceledException branch.
						var exceptions = new ConcurrentQueue<Exception>();
						await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Working, "");

                        foreach (var target in finalList)
						{
							try
							{
								await ExecutePolicyTargetAsync(db, target, cancellationToken, parentActivity);
							}
							catch (Exception ex) when (!(ex is OperationCanceledException))
							{
								exceptions.Enqueue(ex);
							}
						}

						if (exceptions.Count > 0)
						{
							// Caught just below, where the number of queued failures decides the
							// result.
							throw new AggregateException(exceptions);
						}

						//Log success of policy
						db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicySuccessAlert, policy.Name, "", ServiceLogEntryLevel.Information));

                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Success, "");
                    }
					catch (AggregateException ex)
					{
						// All targets failing gives Failed, and some failing gives Warnings. For
						// example, 2 failures out of 5 give Warnings, and 5 out of 5 give Failed.
						if (ex.InnerExceptions.Count == finalList.Count)
						{
							policy.LastRunResult = PolicyRunResult.Failed;

							//Log failure of policy
							db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicyFailure, policy.Name, ex.Message, ServiceLogEntryLevel.Error));

                            await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, ex.Message);
                        }
						else
						{
							policy.LastRunResult = PolicyRunResult.Warnings;

							//Log success but with warnings
							db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicyWarningsAlert, policy.Name, ex.Message, ServiceLogEntryLevel.Warning) );

                            await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, ex.Message);
                        }

						// Sets LastRunMessage from the queued exceptions in both branches.
						SetPolicyExceptionMessage(policy, ex);
					}
					catch (OperationCanceledException ex)
					{
						policy.LastRunResult = PolicyRunResult.Cancelled;
						db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicyCancelled, policy.Name, ex.Message, ServiceLogEntryLevel.Information));
                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Warning, ex.Message);
                    }
                    catch (Exception ex)
					{
						// Any other exception, including one from the start-of-run save, marks the
						// run Failed with its message.
						policy.LastRunResult = PolicyRunResult.Failed;
						policy.LastRunMessage = ex.Message;

						db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicyFailure, policy.Name, ex.Message, ServiceLogEntryLevel.Error));
                        await ActivityFactory.UpdateParentActivityStatus(parentActivity, ActivityResult.Failure, ex.Message);
                    }

                    // Policy finished
                    policy.CurrentStatus = PolicyStatus.Idle;

					// Saves the result, message, Idle status and log entries before notifications,
					// which read LastRunResult.
					db.SaveChanges();

					await SendNotificationsAsync(policy, cancellationToken);

					cancellationToken.ThrowIfCancellationRequested();
				}
				catch (System.Data.Entity.Core.EntityException ee)
				{
					Logger.Error(ee.ToString());
				}
			}
		}

		/// <summary>
		/// Any rule failure is logged, recorded on the policy when there is one, saved and rethrown
		/// unchanged to stop the run. A null policy gets a log entry with an empty policy name.
		/// </summary>
		private void ValidatePolicy(IDataContext db, Policy policy)
		{
			try
			{
				if (policy == null)
				{
					throw new PolicyValidationException(Resources.PolicyNotFound);
				}

				if (!policy.Enabled)
				{
					throw new PolicyValidationException(Resources.PolicyDisabled);
				}

				if (policy.Targets.Count == 0)
				{
					throw new PolicyValidationException(Resources.PolicyHasNoTargets);
				}
			}
			catch (PolicyValidationException ex)
			{
				Logger.Error(ex.Message);

				if (policy != null)
				{
					policy.LastRunResult = PolicyRunResult.Failed;
					policy.LastRunMessage = string.Format(Resources.PolicyValidationFailed, ex.Message);

					db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicyValidationFailedAlert, policy.Name, ex.Message, ServiceLogEntryLevel.Error));
				}
				else
				{
					db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.PolicyValidationFailed, string.Empty, ex.Message, ServiceLogEntryLevel.Error));
				}

				db.SaveChanges();
				throw;
			}
		}

		private void SetPolicyExceptionMessage(Policy policy, AggregateException ex)
		{
			// With several failures, one summary is chosen by priority: any missing target first,
			// then the first connection error's message, then the formatted aggregate message.
			if (ex.InnerExceptions.Count > 1)
			{
				var foundNotFoundExceptions = ex.InnerExceptions.Any(e => e is ItemNotFoundException);
				var foundConnectionException = ex.InnerExceptions.FirstOrDefault(e => e is AgentConnectionException);

				if (foundNotFoundExceptions)
				{
					policy.LastRunMessage = Resources.SomePolicyTargetsNotFound;
				}
				else if (foundConnectionException != null)
				{
					policy.LastRunMessage = foundConnectionException.Message;
				}
				else
				{
					policy.LastRunMessage = string.Format(Resources.AggregateExceptionMessage, ex.Message);
				}
			}
			else
			{
				// ExecuteAsync throws the aggregate only when at least one exception was queued,
				// so this inner exception is not null.
				var firstException = ex.InnerExceptions.FirstOrDefault();
				policy.LastRunMessage = firstException.Message;
			}
		}
		/// <summary>
		/// Failures before the activity is created, such as an unknown server or errors from
		/// analysis or the index list, reach ExecuteAsync's queue. Failures after it, including
		/// OperationCanceledException, are caught here and recorded only on the activity.
		/// </summary>
		private async Task ExecutePolicyTargetAsync(IDataContext db, PolicyTarget policyTarget, CancellationToken cancellationToken, Activity parentActivity)
		{
			var policy = policyTarget.Policy;
			var serverName = policyTarget.ServerName;
			
			// The target's server must exist by name in Servers. Otherwise this throws
			// ItemNotFoundException, which becomes the some-targets-not-found message when several
			// targets fail.
			var server = await db.Servers.FirstOrDefaultAsync(s => s.Name == serverName, cancellationToken);

			if (server == null)
			{
				throw new ItemNotFoundException(Resources.ServerNotFound);
			}

			// Analyzes again instead of reusing the stored Fragment. Only the first analysis
			// result and the first index-list entry are used.
			IndexAnalysisResult[] analysisResult = await m_indexManager.AnalyzeAsync(new IndexId(policyTarget), policy.ScanDensity, cancellationToken);
			var targetIndex = analysisResult.FirstOrDefault();
			var indexsList = await m_indexManager.GetIndexesListAsync(targetIndex.IndexId, cancellationToken, policy.ScanDensity);
			var indexes = indexsList.FirstOrDefault();

			// Unset bounds allow 0 to 10,000,000 pages.
			var maxPages = policy.MaxPages ?? 10000000;
			var minPages = policy.MinPages ?? 0;

			// Thresholds are strict, but page bounds are inclusive. With rebuild 30, reorganize 10
			// and pages in range: fragmentation 40 sets both flags and rebuild wins, 20 sets only
			// reorganize, and 10 skips the target without an activity.
			var needToRebuild = policy.RebuildFragmentationThreshold < targetIndex.Fragmentation &&
				                minPages <= targetIndex.Pages &&
				                maxPages >= targetIndex.Pages;

			var needToReorganize = policy.ReorganizeFragmentationThreshold < targetIndex.Fragmentation &&
								   minPages <= targetIndex.Pages &&
								   maxPages >= targetIndex.Pages;

			if (needToRebuild || needToReorganize)
			{
				var activity = await ActivityFactory.CreateActivity(parentActivity, indexes);
				try
				{
					// Runs only when at least one limit is configured. A throw from the check
					// lands in the catch below as a failed activity.
					if (policy.MaxProcessorLoadCheck != null ||
						policy.MaxMemoryUsageCheck != null ||
						policy.MaxHardDiskUsageCheck != null ||
						policy.MaxPageDensityCheck != null)
					{
						await CheckResourcesAsync(db, policy, server, cancellationToken);
					}

					await ActivityFactory.UpdateActivityStatus(activity, ActivityResult.Working, "");

					if (needToRebuild)
					{
						// Only RebuildStatus equal to Rebuilding gives an offline rebuild; every
						// other value gives an online rebuild.
						if (policy.RebuildStatus == IndexStatus.Rebuilding)
						{
							activity.Action = ActivityAction.IndexRebuild;
							indexes = await m_indexManager.PolicyOperateIndex(indexes, IndexStatus.Rebuilding, cancellationToken, policy.ScanDensity);
						}
						else
						{
							activity.Action = ActivityAction.IndexRebuildOnline;
							indexes = await m_indexManager.PolicyOperateIndex(indexes, IndexStatus.RebuildingOnline, cancellationToken, policy.ScanDensity);
						}
					}
					else
					{
						activity.Action = ActivityAction.IndexReorganize;
						indexes = await m_indexManager.PolicyOperateIndex(indexes, IndexStatus.Reorganizing, cancellationToken, policy.ScanDensity);
					}
					
					activity.FragmentationAfter = indexes.Fragmentation;
					activity.FragmentsAfter = indexes.Fragments;
					activity.PagesAfter = indexes.Pages;
                    await ActivityFactory.UpdateActivityStatus(activity, ActivityResult.Success, "");
                }
				catch (Exception ex)
				{
					// If the operation threw, indexes still holds the pre-operation figures from
					// the index list. The error is stored only as its exception type name and is
					// not rethrown.
					activity.FragmentationAfter = indexes.Fragmentation;
					activity.FragmentsAfter = indexes.Fragments;
					activity.PagesAfter = indexes.Pages;
                    await ActivityFactory.UpdateActivityStatus(activity, ActivityResult.Failure, ex.GetType().ToString());
                }
			}
		}

		private async Task CheckResourcesAsync(IDataContext db, Policy policy, Server server, CancellationToken cancellationToken)
		{
			// The loop ends by break once every configured check passes, or by the throw below.
			// Each round reads fresh resources and page density. With MaxFailuresCount 3, the
			// first two failed rounds wait and the third throws; with 1 or less, the first failed
			// round throws.
			var attempt = 0;

			do
			{
				var resources = await m_environmentResourcesProvider.GetResourcesAsync(server, cancellationToken);
				var pageDensity = await m_environmentResourcesProvider.GetPageDensityAsync(server, policy, cancellationToken);
				string awaitedResources = string.Empty;

				// Each configured check whose comparison holds appends its label. An empty string
				// after all checks means work may proceed.
				if (policy.MaxProcessorLoadCheck != null)
				{
					// CPU and page density block once the measured value reaches the configured
					// maximum.
					if (policy.MaxProcessorLoadCheck <= resources.ProcessorLoad)
					{
						awaitedResources += Resources.PolicyExecutor_AwaitedCPUResource;
					}
				}

				if (policy.MaxMemoryUsageCheck != null)
				{
					if (policy.MaxMemoryUsageCheck >= resources.MemoryUsage)
					{
						awaitedResources += Resources.PolicyExecutor_AwaitedRAMResource;
					}
				}

				if (policy.MaxHardDiskUsageCheck != null)
				{
					if (policy.MaxHardDiskUsageCheck >= resources.HardDiskUsage)
					{
						awaitedResources += Resources.PolicyExecutor_AwaitedHDDResource;
					}
				}

				if (policy.MaxPageDensityCheck != null)
				{
					if (policy.MaxPageDensityCheck <= pageDensity)
					{
						awaitedResources += Resources.PolicyExecutor_AwaitedPageDensityResource;
					}
				}

				if (string.IsNullOrEmpty(awaitedResources))
				{
					break;
				}

				// Drops the last two characters of the joined labels before they go into the
				// exception message. The break above ensures the string is not empty here.
				awaitedResources = awaitedResources.Remove(awaitedResources.Length - 2);

				attempt++;

				if (attempt < policy.MaxFailuresCount)
				{
					// WaitingForResources is saved for the length of the delay, then Running is
					// restored. A negative RetryPostponeMinutes is treated as zero.
					policy.CurrentStatus = PolicyStatus.WaitingForResources;
					await db.SaveChangesAsync(cancellationToken);
		
					await SelsaRen.Defrag.Shared.Extensions.TaskExtensions.SafeDelay(TimeSpan.FromMinutes(Math.Max(policy.RetryPostponeMinutes, 0)), cancellationToken);

					policy.CurrentStatus = PolicyStatus.Running;
					await db.SaveChangesAsync(cancellationToken);
				}
				else
				{
					// Logged and saved before throwing, because ExecutePolicyTargetAsync catches
					// the exception and records it only on the activity.
					db.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.ResourcesCheckFailedForPolicy, policy.Name, "", ServiceLogEntryLevel.Error));
					await db.SaveChangesAsync(cancellationToken);
					throw new AgentPolicyException(Resources.ResourcesCheckFailed + awaitedResources);
				}

			} while (attempt < policy.MaxFailuresCount);
		}

		

		/// <summary>
		/// Sends notification to listed users
		/// </summary>
		private async Task SendNotificationsAsync(Policy policy, CancellationToken cancellationToken)
		{
			// Uses its own data context, separate from the run's. Without an SMTP login nothing is
			// sent and only an error is logged.
			using (var dataContext = m_dataContextFactory.Create())
			{
				var smtpLogin = await dataContext.Settings.GetValueAsync("SmtpLogin", cancellationToken);

				if (!string.IsNullOrEmpty(smtpLogin))
				{
					var host = await dataContext.Settings.GetValueAsync("SmtpHost", cancellationToken);
					// Missing or unparseable port and SSL settings fall back to 0 and false.
					var port = await dataContext.Settings.TryGetValueAsync("SmtpPort", int.TryParse, 0, cancellationToken);
					var enableSSL = await dataContext.Settings.TryGetValueAsync("SmtpEnableSsl", bool.TryParse, false, cancellationToken);

					var password = await dataContext.Settings.GetValueAsync("SmtpPassword", cancellationToken);
					var subject = await dataContext.Settings.GetValueAsync("SmtpSubject", cancellationToken);

					using (var smtpClient = m_smtpClientFactory.Create(host, port, enableSSL, smtpLogin, password))
					{
						// Recipients are matched only on Successfull or Failed. Warnings counts as
						// success; Failed, Cancelled or no result count as failure.
						var policyLastRunResult = policy.LastRunResult == PolicyRunResult.Successfull ||
						                          policy.LastRunResult == PolicyRunResult.Warnings
							                          ? PolicyRunResult.Successfull
							                          : PolicyRunResult.Failed;

						var notifications = policy.Notifications.Where(n => n.Result == policyLastRunResult);

						foreach (var notification in notifications)
						{
							using (var mailMessage = new MailMessage())
							{
								// The body uses the actual result, so a Warnings run sends the
								// warnings text to success recipients.
								mailMessage.Body = GetNotigicationMessage(policy);
								mailMessage.Subject = subject;
								mailMessage.From = new MailAddress(smtpLogin);
								FillUpAddressCollection(mailMessage.To, notification.To);

								try
								{
									await smtpClient.SendMailAsync(mailMessage);
								}
								catch (SmtpException ex)
								{
									Logger.Error(ex.Message);

									dataContext.ServiceLogEntries.Add(ServiceLogEntryFactory.Create(Resources.CouldnTSendNotificationForPolicy, policy.Name, ex.Message, ServiceLogEntryLevel.Warning));
								}
							}

							// Saved after each notification, so each recorded send failure is
							// persisted.
							await dataContext.SaveChangesAsync(cancellationToken);
						}
					}
				}
				else
				{
					Logger.Error(Resources.SenderSMTPAccountIsNotConfigured);
				}
			}
		}

		private void FillUpAddressCollection(MailAddressCollection collection, string notificationAddresses)
		{
			if (!string.IsNullOrEmpty(notificationAddresses))
			{
				// Splits on semicolons and drops empty entries, so "a;;b;" yields two entries.
				var lines = notificationAddresses.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

				foreach (var line in lines)
				{
					collection.Add(line);
				}
			}
		}

		/// <summary>
		/// Returns an empty body when the policy has no result, and throws
		/// ArgumentOutOfRangeException for an undefined result value. Each message is a resource
		/// format filled with the policy name.
		/// </summary>
		private string GetNotigicationMessage(Policy policy)
		{
			var notificationMessage = "";

			if (policy.LastRunResult.HasValue)
			{
				switch (policy.LastRunResult.Value)
				{
					case PolicyRunResult.Cancelled:
						notificationMessage = string.Format(Resources.PolicyCancelled, policy.Name);
						break;

					case PolicyRunResult.Failed:
						notificationMessage = string.Format(Resources.PolicyFailure, policy.Name);
						break;

					case PolicyRunResult.Successfull:
						notificationMessage = string.Format(Resources.PolicySuccess, policy.Name);
						break;

					case PolicyRunResult.Warnings:
						notificationMessage = string.Format(Resources.PolicyWarnings, policy.Name);
						break;

					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			return notificationMessage;
		}
   }
}
