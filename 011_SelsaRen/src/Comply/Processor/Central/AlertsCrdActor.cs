/*
 * Runs each central-repository database task for the central manager as a delegate passed to
 * Invoke, and returns the resulting Task. Every method first checks that
 * ManagerActor.CrdConnectionString can connect; if it cannot, the method logs a warning and stops,
 * and GetAllInstancesFromCrd returns null. Results go back through the manager: the database size
 * goes to AlertsCentralActor, the first stored settings row replaces ManagerActor.SystemSettings,
 * instance identifiers are returned, and alert reports are written. Each data method opens its own
 * ComplyDbManager, so no database state is kept between calls.
 */
namespace SelsaRen.Comply.Processor.Central
{
    using SelsaRen.Comply.Crd.Api;
    using SelsaRen.Comply.Processor.Core;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Alerts;
    using SelsaRen.Comply.Shared.Settings;
    using SelsaRen.Comply.Shared.Types;
    using SelsaRen.Comply.Shared.Types.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Actor for communicating with the CRD database.
    /// </summary>
    public sealed class AlertsCrdActor : WorkerActor<CentralManagerActor>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlertsCrdActor"/> class.
        /// </summary>
        /// <param name="centralManagerActor">Central manager actor.</param>
        public AlertsCrdActor(CentralManagerActor centralManagerActor)
            : base(centralManagerActor)
        {
        }

        /// <summary>
        /// Fetches the size of the CRD and passes it to the central alerts actor.
        /// </summary>
        public Task CheckCrdSize()
        {
            return Invoke(
                () =>
                {
                    // Without a reachable server the size check is skipped entirely, so no size
                    // reaches the alerts actor on that pass.
                    if (!SqlHelper.Connectable(ManagerActor.CrdConnectionString))
                    {
                        LogHelper.Warn("Could not connect to the central repository database server to check database size.");
                        return;
                    }
                
                    // The size comes back as text for the fixed database name and is turned into a
                    // byte count below; a null or empty result ends the call without forwarding
                    // anything.
                    var sizeString = SqlHelper.GetDatabaseSize("SelsaRenCrd", ManagerActor.CrdConnectionString);

                    if (string.IsNullOrEmpty(sizeString))
                    {
                        return;
                    }

                    var crdSizeInBytes = FileSystemHelper.StringToBytes(sizeString);

                    // The byte count goes to ProcessCrdSizeInfo inside a delegate given to
                    // AlertsCentralActor.Invoke, rather than through a direct call.
                    ManagerActor.AlertsCentralActor.Invoke(() => ManagerActor.AlertsCentralActor.ProcessCrdSizeInfo(crdSizeInBytes));
                });
        }

        /// <summary>
        /// Fetches all instances entered in CRD.
        /// </summary>
        /// <returns>Collection of instance identifiers.</returns>
        public Task<IEnumerable<InstanceId>> GetAllInstancesFromCrd()
        {
            return Invoke<IEnumerable<InstanceId>>(
                () =>
                {
                    AlertsLogger.Debug("Fetching list of all instances from CRD");
                    if (!SqlHelper.Connectable(ManagerActor.CrdConnectionString))
                    {
                        LogHelper.Warn("Could not connect to the central repository database server to fetch the list of instances.");
                        // An unreachable server yields null rather than an empty collection, so
                        // callers must tell the two apart.
                        return null;
                    }

                    var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);
                    // ToList runs the query while the manager is still in scope, so the returned
                    // collection holds materialized identifiers, one per ComplyInstances row.
                    return manager.ComplyInstances.Select(ins => ins.AsInstanceId()).ToList();
                });
        }

        /// <summary>
        /// Inserts the list of alert reports into CRD.
        /// </summary>
        /// <param name="reports">Alert reports.</param>
        public Task InsertAlertReportsIntoCrd(IEnumerable<AlertReportEntity> reports)
        {
            return Invoke(
                () =>
                {
                    try
                    {
                        // When the check fails, none of the reports are stored and they are not
                        // kept for a later attempt.
                        if (!SqlHelper.Connectable(ManagerActor.CrdConnectionString))
                        {
                            LogHelper.Warn("Could not connect to the central repository database server to store alert reports. Aborting.");
                            return;
                        }

                        var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);
                        // All reports are added first and written with a single Save, and any
                        // exception, including one from Save, is logged in the catch below instead
                        // of escaping the delegate.
                        foreach (var rep in reports)
                        {
                            manager.AlertReports.Add(rep);
                        }
                
                        manager.Save();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log(ex);
                    }
                });
        }

        /// <summary>
        /// Reads the system settings from the CRD entity into the manager actor.
        /// </summary>
        public Task ReadSettings()
        {
            return Invoke(
                () =>
                {
                    if (!SqlHelper.Connectable(ManagerActor.CrdConnectionString))
                    {
                        LogHelper.Warn("Could not connect to the central repository database server to read alert settings.");
                        return;
                    }

                    var manager = new ComplyDbManager(ManagerActor.CrdConnectionString);
                    // Only the first settings row is used; if the table is empty,
                    // ManagerActor.SystemSettings keeps whatever value it already had.
                    var entity = manager.SystemSettings.FirstOrDefault();

                    if (entity != null)
                    {
                        SystemSettings settings = entity.UnpackSystemSettings();
                        ManagerActor.SystemSettings = settings;
                    }
                });
        }
    }
}
