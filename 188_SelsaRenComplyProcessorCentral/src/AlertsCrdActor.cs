/*
 * Runs alert-related work against the CRD database. Each method first checks that the manager's
 * CRD connection string is connectable, and if it is not, logs a warning and returns. ReadSettings
 * copies the first stored system settings row to the manager. InsertAlertReportsIntoCrd adds a
 * batch of reports and saves. CheckCrdSize converts the reported database size to bytes and hands
 * it to AlertsCentralActor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Processor.Core;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Settings;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    /// Every method body runs through the base actor's Invoke and returns that task.
    /// </summary>
    public sealed class AlertsCrdActor :  WorkerActor<CentralManagerActor>
    {
        public AlertsCrdActor( CentralManagerActor centralManagerActor )
            : base( centralManagerActor ) { }

        /// <summary>
        /// Reads current system settings from CRD
        /// </summary>
        public System.Threading.Tasks.Task ReadSettings()
        {
            return Invoke(() =>
                {
                    // check the connection
                    if (!SqlHelper.Connectable(ManagerActor.CrdConnectionString))
                    {
                        LogHelper.Warn("Could not connect to CRD server to read alert settings.");
                        return;
                    }

                    // A new ComplyDbManager is created on each call.
                    ComplyDbManager manager = new ComplyDbManager( ManagerActor.CrdConnectionString );

                    // If the table has no row, the manager's current settings stay unchanged.
                    SystemSettingsEntity systemSettingsEntity = manager.SystemSettings.FirstOrDefault( );
                    if ( systemSettingsEntity != null )
                    {
                        SystemSettings settings = systemSettingsEntity.UnpackSystemSettings( );
                        // The manager's setter raises SystemSettingsChanged only when the new
                        // value differs, which lets AlertsMailActor pick up new SMTP settings.
                        ManagerActor.SystemSettings = settings;
                    }

                });
        }

        /// <summary>
        /// Receives a list of alert reports and inserts them to CRD
        /// </summary>
        /// <param name="reports"></param>
        /// <returns>Task</returns>

        public System.Threading.Tasks.Task InsertAlertReportsIntoCrd( IEnumerable<AlertReportEntity> reports )
        {
            return Invoke(() =>
                {
                    try
                    {
                        // we should check whether the connection is established
                        if ( !SqlHelper.Connectable( ManagerActor.CrdConnectionString ) )
                        {
                            LogHelper.Warn( "Could not connect to CRD server to store alert reports. Aborting." );
                            return;
                        }

                        ComplyDbManager manager = new ComplyDbManager( ManagerActor.CrdConnectionString );

                        // All reports are added first and then persisted with a single Save.
                        foreach ( AlertReportEntity report in reports )
                        {
                            manager.AlertReports.Add( report );
                        }

                        manager.Save( );
                    }
                    catch ( Exception e )
                    {
                        // The exception is caught inside the body, so the returned task does not
                        // carry the failure.
                        LogHelper.Log( e, null );
                    }
                });
        }

        public System.Threading.Tasks.Task CheckCrdSize()
        {
            return Invoke(() =>
            {
                if (!SqlHelper.Connectable(ManagerActor.CrdConnectionString))
                {
                    LogHelper.Warn("Could not connect to CRD server to check database size.");
                    return;
                }

                // The database name matches the one used to build CrdConnectionString. A null or
                // empty result ends the check.
                string size = SqlHelper.GetDatabaseSize("SelsaRenCrd", ManagerActor.CrdConnectionString);

                if (string.IsNullOrEmpty(size))
                {
                    return;
                }

                // we have to check the size now
                long crdSizeInBytes = FileSystemHelper.StringToBytes(size);

                // The size check is dispatched to AlertsCentralActor and is not awaited.
                ManagerActor.AlertsCentralActor.Invoke<System.Threading.Tasks.Task>(() => ManagerActor.AlertsCentralActor.CheckCrdSizeAlert(crdSizeInBytes));
            }, false);
        }
    }
}
