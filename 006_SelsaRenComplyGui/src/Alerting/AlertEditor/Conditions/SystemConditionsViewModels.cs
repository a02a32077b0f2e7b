using System;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Alerts.Monitors;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor.Conditions
{
    /// <summary>
    /// A system alert's conditions page: edits its monitor's settings; every change refreshes the alert's description.
    /// </summary>
    public abstract class SystemConditionsViewModel<TMonitor> : AlertEditorBaseViewModel where TMonitor : AlertsMonitor
    {
        protected SystemConditionsViewModel(AlertViewModel model)
        {
            Model = model;
        }

        public AlertViewModel Model { get; set; }

        public TMonitor Monitor
        {
            get { return (TMonitor)Model.Alert; }
        }

        protected void Changed(string propertyName)
        {
            OnPropertyChanged(propertyName);
            Model.OnPropertyChanged("Description");
        }
    }

    /// <summary>
    /// The central server's disk space alert: the free space under which it triggers.
    /// </summary>
    public class CentralDiskSpaceConditionsViewModel : SystemConditionsViewModel<DiskSpaceMonitor>
    {
        private const string SpaceError = "Enter a free space above zero.";

        public CentralDiskSpaceConditionsViewModel(AlertViewModel model) : base(model)
        {
        }

        public long MinimumSpace
        {
            get { return Monitor.MinimumSpace; }
            set
            {
                Monitor.MinimumSpace = value;
                Changed("MinimumSpace");
            }
        }

        public DiskSpaceUnit Unit
        {
            get { return Monitor.Unit; }
            set
            {
                Monitor.Unit = value;
                Changed("Unit");
            }
        }

        public override bool IsValid
        {
            get { return Check(Monitor.MinimumSpace > 0, "MinimumSpace", SpaceError); }
        }
    }

    /// <summary>
    /// The auditing servers' disk space alert: as the central's, and whether auditing stops on low space.
    /// </summary>
    public class AuditingDiskSpaceConditionsViewModel : CentralDiskSpaceConditionsViewModel
    {
        public AuditingDiskSpaceConditionsViewModel(AlertViewModel model) : base(model)
        {
        }

        public bool ShouldStopAuditingOnLowSpace
        {
            get { return Monitor.ShouldStopAuditingOnLowSpace; }
            set
            {
                Monitor.ShouldStopAuditingOnLowSpace = value;
                Changed("ShouldStopAuditingOnLowSpace");
            }
        }
    }

    /// <summary>
    /// The repository size alert: the size above which it triggers, and whether package loading stops then.
    /// </summary>
    public class CrdSizeConditionsViewModel : SystemConditionsViewModel<CrdSizeMonitor>
    {
        private const string SizeError = "Enter a size above zero.";

        public CrdSizeConditionsViewModel(AlertViewModel model) : base(model)
        {
        }

        public long MaximumCrdSize
        {
            get { return Monitor.MaximumCrdSize; }
            set
            {
                Monitor.MaximumCrdSize = value;
                Changed("MaximumCrdSize");
            }
        }

        public DiskSpaceUnit Unit
        {
            get { return Monitor.Unit; }
            set
            {
                Monitor.Unit = value;
                Changed("Unit");
            }
        }

        public bool StopPackageLoadingOnTrigger
        {
            get { return Monitor.StopPackageLoadingOnTrigger; }
            set
            {
                Monitor.StopPackageLoadingOnTrigger = value;
                Changed("StopPackageLoadingOnTrigger");
            }
        }

        public override bool IsValid
        {
            get { return Check(Monitor.MaximumCrdSize > 0, "MaximumCrdSize", SizeError); }
        }
    }

    /// <summary>
    /// The central's connectivity alert: how many seconds a server may stay unreachable before it triggers (the blackout its
    /// report names).
    /// </summary>
    public class ConnectivityConditionsViewModel : SystemConditionsViewModel<ConnectivityMonitorCentral>
    {
        private const string PeriodError = "Enter a number of seconds above zero.";

        public ConnectivityConditionsViewModel(AlertViewModel model) : base(model)
        {
        }

        public long MaximumNetworkBlackoutSeconds
        {
            get { return (long)Monitor.MaximumNetworkBlackout.TotalSeconds; }
            set
            {
                Monitor.MaximumNetworkBlackout = TimeSpan.FromSeconds(value);
                Changed("MaximumNetworkBlackoutSeconds");
            }
        }

        public override bool IsValid
        {
            get { return Check(Monitor.MaximumNetworkBlackout > TimeSpan.Zero, "MaximumNetworkBlackoutSeconds", PeriodError); }
        }
    }

    /// <summary>
    /// The SQL Server connectivity alert's page: how long a server may stay unreachable (the tolerance its report names).
    /// </summary>
    public class SqlConnectivityConditionsViewModel : SystemConditionsViewModel<SqlConnectivityMonitor>
    {
        private const string PeriodError = "Enter a period above zero.";

        public SqlConnectivityConditionsViewModel(AlertViewModel model) : base(model)
        {
        }

        public long TolerancePeriod
        {
            get { return Monitor.TolerancePeriod; }
            set
            {
                Monitor.TolerancePeriod = value;
                Changed("TolerancePeriod");
            }
        }

        public TimeUnit ToleranceUnit
        {
            get { return Monitor.ToleranceUnit; }
            set
            {
                Monitor.ToleranceUnit = value;
                Changed("ToleranceUnit");
            }
        }

        public override bool IsValid
        {
            get { return Check(Monitor.TolerancePeriod > 0, "TolerancePeriod", PeriodError); }
        }
    }

    /// <summary>
    /// The custom SQL alert's page: the script run on the audited servers and the result at or above which it triggers.
    /// </summary>
    public class CustomSQLConditionsViewModel : SystemConditionsViewModel<CustomSqlAlertMonitor>
    {
        private const string ScriptError = "Enter the SQL script to run.";

        public CustomSQLConditionsViewModel(AlertViewModel model) : base(model)
        {
        }

        public string CustomSql
        {
            get { return Monitor.CustomSql; }
            set
            {
                Monitor.CustomSql = value;
                Changed("CustomSql");
            }
        }

        public long TriggerLimit
        {
            get { return Monitor.TriggerLimit; }
            set
            {
                Monitor.TriggerLimit = value;
                Changed("TriggerLimit");
            }
        }

        public override bool IsValid
        {
            get { return Check(!string.IsNullOrWhiteSpace(Monitor.CustomSql), "CustomSql", ScriptError); }
        }
    }
}
