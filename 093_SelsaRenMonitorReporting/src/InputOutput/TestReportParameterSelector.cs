/*
 * Builds ReportParameters selections for trying out the reports. Every selection spans
 * DateTimeOffset.MinValue to MaxValue, so no time filter applies. Most selectors first call
 * SetCallbacks to set the palette, the connection and the Generator data callbacks, then copy
 * machines, servers or databases out of MonitorCache. The others read entities through the
 * SelectAll extension or look them up by fixed ids. Two further methods create test data with
 * Random: copies of disk-read measurements and alerts for SQL Server instances.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Monitor.Crd.Api;
using SelsaRen.Monitor.Reporting.Model;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Reporting.InputOutput
{
    /// <summary>
    /// This class contains different kinds of selected parameters which serve for selecting
    /// the part of the repository for the report.
    /// </summary>
    public static class TestReportParameterSelector
    {
        /// <summary>
        /// Sets the default chart palette, initializes the connection factory, points the three
        /// Generator fetch callbacks at MonitorDataManager, and only then calls ReloadDirty on the
        /// cache. The selectors call it before they read MonitorCache.Cache. Calling it again
        /// repeats the whole setup.
        /// </summary>
        public static void SetCallbacks()
        {
            Style.InitDefaultPallete();
            Crd.Api.ConnectionFactory.Initialize(false);
            Generator.FetchDataAsDictionariesCallback = Crd.Api.MonitorDataManager.FetchDataAsDictionaries;
            Generator.FetchDataCallback = Crd.Api.MonitorDataManager.FetchData;
            Generator.FetchServerDetailCallback = Crd.Api.MonitorDataManager.FetchServerDetails;
            Crd.Api.MonitorCache.Cache.ReloadDirty();
        }

        /// <summary>
        /// Simulates selection through a report wizard.
        /// </summary>
        /// <returns></returns>
        public static ReportParameters Select(bool multipleServerInstances, bool multipleMachines, bool multipleDatabases)
        {
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            SetCallbacks();

            
            // Adds just the first machine in the dictionary's enumeration order. FirstOrDefault
            // adds null when the cache holds no machines.
            reportParameters.SelectedMachines.Add(Crd.Api.MonitorCache.Cache.Machines.Values
                .FirstOrDefault());

            //Select all Server instances
            foreach (var server in Crd.Api.MonitorCache.Cache.Servers.Values)
            {
                reportParameters.SelectedServerInstances.Add(server);
            }

            //Select all databases
            foreach (var database in Crd.Api.MonitorCache.Cache.Databases.Values)
            {
                reportParameters.SelectedDatabases.Add(database);
            }

            return reportParameters;
        }

        public static ReportParameters SqlServerStatistics()
        {
            SetCallbacks();
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            reportParameters.SelectedServerInstances.AddRange(Crd.Api.MonitorCache.Cache.Servers.Values.ToList());
            return reportParameters;
        }

        /// <summary>
        /// Does not call SetCallbacks. Instead it starts from one server with a fixed id, then adds
        /// the databases whose parent is that server and the machine named by the server's
        /// ParentId. This gives a single server with its own databases and host.
        /// </summary>
        public static ReportParameters DatabaseHealth()
        {
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);

            var sqlServer = new ConcurrentDictionary<Guid, MonitorServer>().SelectAll<MonitorServer>()
                .GetById<MonitorServer>(Guid.Parse("72c29955-4498-44e4-a928-d8465d87627c"));
            reportParameters.SelectedServerInstances.Add(sqlServer);
            var database = new ConcurrentDictionary<Guid, MonitorDatabase>().SelectAll<MonitorDatabase>()
                .GetAllByParent<MonitorDatabase>(sqlServer.Id);
            reportParameters.SelectedDatabases.AddRange(database);

            var machine = new ConcurrentDictionary<Guid, MonitorMachine>().SelectAll<MonitorMachine>()
                .GetById<MonitorMachine>(sqlServer.ParentId);
            reportParameters.SelectedMachines.Add(machine);

            return reportParameters;
        }

        public static ReportParameters ServerInstanceHealth()
        {
            SetCallbacks();
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            reportParameters.SelectedServerInstances.AddRange(Crd.Api.MonitorCache.Cache.Servers.Values.ToList());
            return reportParameters;
        }

        public static ReportParameters ServerHealth()
        {
            SetCallbacks();
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            reportParameters.SelectedMachines.AddRange(Crd.Api.MonitorCache.Cache.Machines.Values.ToList());
            return reportParameters;
        }

        public static ReportParameters AlertingSummary()
        {
            SetCallbacks();
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            reportParameters.SelectedMachines.AddRange(Crd.Api.MonitorCache.Cache.Machines.Values.ToList());
            reportParameters.SelectedServerInstances.AddRange(Crd.Api.MonitorCache.Cache.Servers.Values.ToList());
            return reportParameters;
        }

        public static ReportParameters DatabaseSummary()
        {
            SetCallbacks();
            // The collection initializer adds the three severities to the existing
            // SelectedAlertSeverities collection rather than replacing it.
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue)
                                   {SelectedAlertSeverities = {AlertSeverity.High, AlertSeverity.Medium, AlertSeverity.Low,}};
            reportParameters.SelectedDatabases.AddRange(Crd.Api.MonitorCache.Cache.Databases.Values.ToList());
            return reportParameters;
        }

        public static ReportParameters ServerInstanceSummary()
        {
            SetCallbacks();
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            reportParameters.SelectedServerInstances.AddRange(Crd.Api.MonitorCache.Cache.Servers.Values.ToList());
            return reportParameters;
        }

        public static ReportParameters DatabaseStatistics()
        {
            SetCallbacks();
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            reportParameters.SelectedServerInstances.AddRange(Crd.Api.MonitorCache.Cache.Servers.Values.ToList());
            reportParameters.SelectedDatabases.AddRange(Crd.Api.MonitorCache.Cache.Databases.Values.ToList());
            return reportParameters;
        }

        /// <summary>
        /// Selects one machine with a fixed id, plus every server whose ParentId is that machine.
        /// First throws InvalidOperationException when no machine has that id.
        /// </summary>
        public static ReportParameters BufferAndPagesStatistics()
        {
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            var machine = new ConcurrentDictionary<Guid, MonitorMachine>().SelectAll<MonitorMachine>().Values
                .First(m => m.Id == Guid.Parse("f94649b2-3855-4b45-a135-d82424b1f776"));
            reportParameters.SelectedMachines.Add(machine);
            var sqlServers =
                new ConcurrentDictionary<Guid, MonitorServer>().SelectAll<MonitorServer>().Values.Where(s => s.ParentId == machine.Id);
            reportParameters.SelectedServerInstances.AddRange(sqlServers);
            return reportParameters;
        }

        /// <summary>
        /// Gets all the measurement ids and the object ids from the database.
        /// </summary>
        /// <returns></returns>
        public static ReportParameters SelectAll()
        {
            var reportParameters = new ReportParameters(DateTimeOffset.MinValue, DateTimeOffset.MaxValue);
            var machines = new ConcurrentDictionary<Guid, MonitorMachine>().SelectAll<MonitorMachine>();
            reportParameters.SelectedMachines.AddRange(machines.Values);
            var servers = new ConcurrentDictionary<Guid, MonitorServer>().SelectAll<MonitorServer>();
            reportParameters.SelectedServerInstances.AddRange(servers.Values);
            var databases = new ConcurrentDictionary<Guid, MonitorDatabase>().SelectAll<MonitorDatabase>();
            reportParameters.SelectedDatabases.AddRange(databases.Values);
            return reportParameters;
        }

        /// <summary>
        /// For each measured value of the physical-disk average-seconds-per-read measurement, about
        /// half are copied at random. Each copy gets a new Id, the same time, value and
        /// measurement, a fixed SourceId, and ValueChanged set to false.
        /// </summary>
        public static void RedirectMeasurementsToEuklid2()
        {
            var measuredValues = new ConcurrentDictionary<Guid, MonitorMeasuredValue>().SelectAll<MonitorMeasuredValue>();
            var physicalDiskAverageDiskSecPerReadValues = measuredValues.Values.Where(mv => mv.MeasurementId == MeasurementGuid.PcPhysicalDiskAvgDiskSecPerRead);

            var rnd = new Random();

            foreach (var value in physicalDiskAverageDiskSecPerReadValues)
            {
                // Next(2) returns 0 or 1, so a value is skipped whenever it returns 1.
                if (rnd.Next(2) != 0)
                {
                    continue;
                }
                var physicalDiskAverageDiskSecPerRead = new MonitorMeasuredValue
                                                        {
                                                            Id = Guid.NewGuid(),
                                                            MeasuredAt = value.MeasuredAt,
                                                            Value = value.Value,
                                                            MeasurementId = value.MeasurementId,
                                                            SourceId = Guid.Parse("f94649b2-3855-4b45-a135-d82424b1f775"),
                                                            ValueChanged = false
                                                        };
                measuredValues.InsertInto(physicalDiskAverageDiskSecPerRead);

            }
        }

        /// <summary>
        /// Creates 14 alerts with the current time, a fixed measurement id, a fixed measured value
        /// id, a random severity and a random server as the source, and passes each one to
        /// InsertInto on a new local dictionary.
        /// </summary>
        public static void GenerateSqlServerAlerts()
        {
            var sqlServers = new ConcurrentDictionary<Guid, MonitorServer>().SelectAll<MonitorServer>().Values.ToArray();
            var rnd = new Random();

            var alerts = new ConcurrentDictionary<Guid, MonitorAlert>();
            for (int i = 0; i < 14; i++)
            {
                var alert = new MonitorAlert
                            {
                                Id = Guid.NewGuid(),
                                MeasurementId = Guid.Parse("47f63c5f-dd32-47be-b6a9-01bfe59702ce"),
                                Severity = (AlertSeverity)rnd.Next(4),
                                SourceId = sqlServers[rnd.Next(sqlServers.Length)].Id,
                                TimeRaised = DateTimeOffset.Now,
                                Name = "Test Alert",
                                MeasuredValueId = Guid.Parse("9d51901a-e923-4473-9326-dafea24ed225"),
                            };
                alerts.InsertInto(alert);
            }
        }
    }
}
