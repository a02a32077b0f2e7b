/*
 * Keeps the auditing trace on the SQL Server instance in step with the manager's current
 * configuration. Whenever the actor starts, or the manager raises ConfigurationChanged, it removes
 * all active traces on the instance and starts one trace per trace manager built from the active
 * auditing configuration. Every 3000 ms it checks that a Comply trace still exists and recreates
 * it if none is found. Passive cluster nodes and configurations with no filter conditions are
 * skipped. Work is run through Invoke, and ActiveTranslator holds the trace managers that
 * CloseTrace later stops.
 */
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Processor.Distributed.Managers;
using SelsaRen.Comply.Processor.Distributed.Trace;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace SelsaRen.Comply.Processor.Distributed
{
    /// <summary>
    /// File Trace Manager Actor. Encapsulates StartTrace, StopTrace functionality for file traces.
    /// </summary>
    public class TraceManagerActor : WorkerActor<DistributedMangerActor>
    {
        /// <summary>
        /// Trace manager actor ctor
        /// </summary>
        /// <param name="manager">Instance manager</param>
        public TraceManagerActor(DistributedMangerActor manager)
            : base(manager)
        {
        }

        /// <summary>
        /// Currently active configuration instanceName
        /// </summary>
        AuditingConfigurationToTraceTranslator ActiveTranslator { get; set; }


        /// <summary>
        /// Actor is started
        /// </summary>
        protected override void Started()
        {
            // Subscribes before the first start, so later configuration updates rebuild the trace.
            ManagerActor.ConfigurationChanged += manager_ConfigurationChanged;
            StartTrace();
        }

        /// <summary>
        /// Actor is stopping
        /// </summary>
        protected override void Stopping()
        {
            // Waits for the close to finish before detaching from configuration changes.
            CloseTrace().Wait();
            ManagerActor.ConfigurationChanged -= manager_ConfigurationChanged;
            CloseTrace();
        }

        void manager_ConfigurationChanged(object sender, EventArgs e)
        {
            // Any configuration change rebuilds the trace from scratch through StartTrace.
            StartTrace();
        }

        /// <summary>
        /// Actor supports periodical callback
        /// </summary>
        protected override bool SupportsPeriodicalCallback
        {
            // Enables the periodic trace check in PeriodicalCallback.
            get { return true; }
        }

        /// <summary>
        /// Periodical callback timeout in milliseconds
        /// </summary>
        protected override int CallbackTimeoutInMilliseconds
        {
            // The trace check runs about every 3000 ms (3 seconds).
            get { return 3000; }
        }

        /// <summary>
        /// Executes periodically to check if the Comply trace exists
        /// </summary>
        protected override void PeriodicalCallback()
        {
            LogHelper.Debug("TraceManagerActor.PeriodicalCallback executing");
            CheckTraceFile();
        }

        /// <summary>
        /// Checks if Comply trace exists or not
        /// </summary>
        private Task CheckTraceFile()
        {
            return Invoke(() =>
            {
                try
                {
                    // Only the active cluster node owns the trace, so a passive node does not
                    // report it as missing.
                    if (ManagerActor.Data.Instance.Name.IsCluster && !Utils.IsActiveClusterNode(ManagerActor.Data.Instance.Name))
                    {
                        // intance is on the passive cluster node, so don't check if trace is active
                        return;
                    }

                    // No filter conditions means StartTrace creates no trace, so a missing trace
                    // is expected here.
                    if (ManagerActor.Configuration.ActiveAuditingConfiguration.FilterConditions.Count == 0)
                    {
                        // there are no added events, so don't check if trace exist
                        return;
                    }

                    // connect to SQL Server instance
                    using (SqlConnection sqlConnection = SqlHelper.OpenConnection(ManagerActor.AuditingConnectionString))
                    {
                        // Collects the file names of the Comply traces found on the instance; only
                        // whether the list is empty is used.
                        List<string> checkTraces = TraceProperties.GetPossibleComplyTracesInfo(sqlConnection).Select(p => p.fileName).ToList();

                        if (checkTraces.Count == 0)
                        {
                            ManagerActor.WriteEvent(AuditEventType.TraceMissing, "Expected SelsaRen Audit trace is missing. Recreating the trace.", null, true);
                            // Drops the reference to the old translator before starting again, so
                            // its trace managers are not reused.
                            ActiveTranslator = null;
                            StartTrace();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a failed connection, is reported as an event instead
                    // of ending the periodic callback.
                    ManagerActor.WriteEvent(AuditEventType.UnableToConnectToInstance, "Couldn't connect to server. Details {0}".With(ex.Message), null, true);
                }
            });
        }

        /// <summary>
        /// Closes the trace
        /// </summary>
        private Task CloseTrace()
        {
            return Invoke(() =>
            {
                // Nothing to close when no trace was started.
                if (ActiveTranslator == null)
                {
                    return;
                }

                // Each trace manager is stopped on its own, so a TraceException from one does not
                // prevent the others from stopping.
                ActiveTranslator.TraceManagers.Foreach(t =>
                {
                    try
                    {
                        t.StopTrace();
                        ManagerActor.WriteInfoEvent("Trace closed. Id: {0}, Name: {1}".With(t.TraceId, t.TargetTraceFileName), true);
                    }
                    catch (TraceException ex)
                    {
                        ManagerActor.WriteErrorEvent(ex.Message, true);
                    }
                });

                // Cleared after all stops are attempted, so a second close does nothing.
                ActiveTranslator = null;
            });

        }


        /// <summary>
        /// Starts the trace.
        /// </summary>
        private Task StartTrace()
        {
            return Invoke(() =>
            {
                try
                {
                    // A passive cluster node starts nothing and leaves any existing traces
                    // untouched.
                    if (ManagerActor.Data.Instance.Name.IsCluster && !Utils.IsActiveClusterNode(ManagerActor.Data.Instance.Name))
                    {
                        ManagerActor.WriteInfoEvent("Trace is not started on clustered instance: {0} because it is not current active node".With(ManagerActor.Data.Instance.Name), true);
                        return;
                    }
                    // Clears every active trace on the instance first, so a restart never leaves
                    // an old trace running beside the new one.
                    TraceManager.RemoveAllActiveTraces(ManagerActor.AuditingConnectionString); // stop all traces from instance
                    // With no filter conditions, the traces are removed and no new one is started.
                    if (ManagerActor.Configuration.ActiveAuditingConfiguration.FilterConditions.Count == 0)
                    {
                        ManagerActor.WriteInfoEvent("Trace is not started because there are no operations added to the auditing configuration.", true);
                    }
                    else
                    {
                        // Builds trace managers from the active auditing configuration, writing to
                        // the instance's active trace folder.
                        ActiveTranslator = new AuditingConfigurationToTraceTranslator(ManagerActor.AuditingConnectionString, ManagerActor.Data.ActiveTraceFolder, ManagerActor.Configuration.ActiveAuditingConfiguration);
                        ManagerActor.WriteInfoEvent("Restarting trace due to configuration change", true);
                        // A TraceException from one manager stops the loop, and the managers after
                        // it are not started.
                        foreach (var tm in ActiveTranslator.TraceManagers)
                        {
                            tm.StartTrace();
                            ManagerActor.WriteInfoEvent("Trace started. File name {0}; Trace ID: {1}".With(tm.TargetTraceFileName, tm.TraceId), true);
                        }
                    }
                }
                catch (TraceException ex)
                {
                    ManagerActor.WriteEvent(AuditEventType.UnableToCreateTrace, "Unable to create the trace due to following error: {0}".With(ex.Message), null, true);
                }
            });

        }




    }
}
