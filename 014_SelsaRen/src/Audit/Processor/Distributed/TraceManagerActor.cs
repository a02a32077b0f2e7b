/*
 * Keeps the SQL Server audit traces for the instance in line with the current auditing
 * configuration. On start it subscribes to the manager's ConfigurationChanged and creates the
 * traces; each configuration change creates them again, and a 3 s callback recreates them when no
 * matching trace is found on the server. StartTrace removes all active traces, then builds trace
 * managers from the auditing configuration and starts each, unless the node is a passive cluster
 * node or there are no filter conditions. Stopping closes the current traces and unsubscribes.
 */
using SelsaRen.Audit.Processor.Core;
using SelsaRen.Audit.Processor.Distributed.Managers;
using SelsaRen.Audit.Processor.Distributed.Trace;
using SelsaRen.Audit.Shared.Event;
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Audit.Processor.Distributed
{
    public class TraceManagerActor : WorkerActor<DistributedMangerActor>
    {
        public TraceManagerActor(DistributedMangerActor manager) : base(manager)
        {
            
        }

        protected override int CallbackTimeoutInMilliseconds
        {
            get
            {
                return 3000;
            }
        }

        protected override bool SupportsPeriodicalCallback
        {
            get { return true; }
        }

        /// <summary>
        /// Set by StartTrace to the translator whose trace managers are running; null means there
        /// is nothing to close.
        /// </summary>
        private AuditingConfigurationToTraceTranslator ActiveTranslator
        {
            get;
            set;
        }

        protected override void PeriodicalCallback()
        {
            CheckTraceFile();
        }

        protected override void Started()
        {
            ManagerActor.ConfigurationChanged += manager_ConfigurationChanged;
            StartTrace();
        }

        protected override void Stopping()
        {
            // Waits for the close to finish before detaching from configuration changes.
            CloseTrace().Wait();

            ManagerActor.ConfigurationChanged -= manager_ConfigurationChanged;
            CloseTrace();
        }

        /// <summary>
        /// Checks only on the active cluster node and only when there are filter conditions; if the
        /// server lists no matching trace files, the trace is recreated. Failures are recorded as
        /// events and not rethrown.
        /// </summary>
        private Task CheckTraceFile()
        {
            return Invoke(() =>
                          {
                              try
                              {
                                  if (ManagerActor.Data.Instance.Name.IsCluster)
                                  {
                                      if (!SqlCluster.IsActiveClusterNode(ManagerActor.Data.Instance.Name))
                                          return;
                                  }

                                  if (ManagerActor.Configuration.AuditingConfiguration.FilterConditions.Count == 0)
                                      return;

                                  using (var connection = SqlHelper.OpenConnection(ManagerActor.AuditingConnectionString))
                                  {
                                      // Get available traces.

                                      var managers = TraceProperties.GetPossibleComplyTracesInfo(connection);

                                      var availableTracesList = managers.Select(p => p.fileName).ToList();

                                      if (availableTracesList.Count == 0)
                                      {
                                          ManagerActor.WriteEvent(
                                              AuditEventType.ErrorRecreatingTrace,
                                              "Expected SelsaRen Audit trace is missing. Recreating the trace."
                                              );

                                          // Cleared before recreating; StartTrace removes all
                                          // active server traces anyway.
                                          ActiveTranslator = null;

                                          StartTrace();
                                      }
                                  }

                              }
                              catch (Exception e)
                              {
                                  ManagerActor.WriteEvent(
                                      AuditEventType.ErrorCheckingTraceFile,
                                      $"Couldn't connect to server. Details {e.Message}");
                              }
                          }, false);
        }

        /// <summary>
        /// Stops each trace of the current translator; a TraceException on one is logged and the
        /// rest are still stopped, then the translator is cleared.
        /// </summary>
        private Task CloseTrace()
        {
            return Invoke(() =>
                          {
                              if (ActiveTranslator == null)
                                  return;

                              foreach (var manager in ActiveTranslator.TraceManagers)
                              {
                                  try
                                  {
                                      manager.StopTrace();
                                      ManagerActor.WriteInfoEvent($"Trace closed. Id: {manager.TraceId}, Name: {manager.TargetTraceFileName}");
                                  }
                                  catch (TraceException e)
                                  {
                                      ManagerActor.WriteErrorEvent(e.Message);
                                  }
                              }

                              ActiveTranslator = null;
                          }, false);
        }

        /// <summary>
        /// Each configuration change rebuilds the traces from scratch, without comparing old and
        /// new settings.
        /// </summary>
        private void manager_ConfigurationChanged(object sender, EventArgs e)
        {
            StartTrace();
        }

        private Task StartTrace()
        {
            return Invoke(() =>
            {
                try
                {
                    if (ManagerActor.Data.Instance.Name.IsCluster)
                        if (!SqlCluster.IsActiveClusterNode(ManagerActor.Data.Instance.Name))
                        {
                            ManagerActor.WriteInfoEvent(
                                $"Trace is not started on clustered instance: {ManagerActor.Data.Instance.Name} because it is not current active node");
                            return;
                        }

                    // Runs before the filter check, so a configuration without operations leaves
                    // no trace running.
                    TraceManager.RemoveAllActiveTraces(ManagerActor.AuditingConnectionString);

                    if (ManagerActor.Configuration.AuditingConfiguration.FilterConditions.Count == 0)
                        ManagerActor.WriteInfoEvent("Trace is not started because there are no operations added to the auditing configuration.");
                    else
                    {
                        // The translator turns the auditing configuration into the trace managers
                        // started below, writing into the active trace folder.
                        ActiveTranslator = new AuditingConfigurationToTraceTranslator(
                               ManagerActor.AuditingConnectionString,
                               ManagerActor.Data.ActiveTraceFolder,
                               ManagerActor.Configuration.AuditingConfiguration);

                        ManagerActor.WriteInfoEvent("Restarting trace due to configuration change");

                        foreach (var manager in ActiveTranslator.TraceManagers)
                        {
                             manager.StartTrace();
                            ManagerActor.WriteInfoEvent($"Trace started. File name {manager.TargetTraceFileName}; Trace ID: {manager.TraceId}");
                        }
                    }
                }
                catch (TraceException e)
                {
                    ManagerActor.WriteEvent(
                        AuditEventType.ErrorWritingTraceParameters,
                        $"Unable to create the trace due to following error: {e.Message}");
                }
            }, false);
        }
    }
}
