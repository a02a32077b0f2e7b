/*
 * Base for all measurements: it holds the config, exposes its description and source, and turns
 * raw readings into reportable results. Subclasses supply TakeMeasurment, which the default
 * PerformMeasurment calls only when the source and its parents are available, then passes through
 * CalculateResult. CalculateResult keeps PreviousResult as per-instance state and uses the
 * description's flags to decide whether a reading is reported as is, compared with the previous
 * one, or held back as a baseline. Helper methods fill %...% placeholders in the description's Tag
 * with names, credentials, paths and the elapsed period.
 */
using SelsaRen.Monitor.Core.Results;
using SelsaRen.Monitor.Core.Sources;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace SelsaRen.Monitor.Core.Measurements
{
    public abstract class MeasurementBase
    {
        public MeasurementBase(MeasurementConfig config)
        {
            Config = config;
        }

        private bool m_initialized = false;
        /// <summary>
        /// Set by subclasses when they measure; ReplacePeriodTag measures the gap from
        /// PreviousResult's MeasuredAt to this value.
        /// </summary>
        protected DateTimeOffset MeasuredAt;
        private bool m_justCreated = true;
        protected abstract ResultBase TakeMeasurment();

        protected virtual void Initialize() { }

        /// <summary>
        /// Runs Initialize at most once per instance, guarded by the m_initialized flag.
        /// </summary>
        protected void InitializeMeasurment()
        {
            if (!m_initialized)
            {
                Initialize();
                m_initialized = true;
            }
        }

        #region Virtual properties

        public virtual string Id => Config.Id.ToString();
        public virtual long Period => Config.Period;
        public virtual string MeasurementQueryKey => Config.Source.Name;

        #endregion Virtual properties

        #region Measurement properties

        public MeasurementConfig Config { get; set; }
        public virtual MeasurementDesc Desc => Config.MeasurmentDesc;
        public virtual SourceBase Source => Config.Source;
        public ResultBase PreviousResult { get; set; }

        #endregion Measurement properties

        protected virtual bool IsMeasurementAvailable => Source.IsAvailableWithParent;

        public string ReplaceActionTags()
        {
            var machineSource = Source.ParentOfType<MachineSource>();
            var serverSource = Source.ParentOfType<SqlServerSource>();
            var dbSource = Source.ParentOfType<DatabaseSource>();
            // An empty password becomes null, and string.Replace with a null replacement removes
            // %Password% from the text.
            var pw = string.IsNullOrEmpty(serverSource.ConnectionParams.Password) ? null : serverSource.ConnectionParams.Password;
            // Without a database parent, the literal 'master', quotes included, is inserted for
            // %Database%.
            return Desc.Tag
                .Replace("%Machine%", machineSource.Name)
                .Replace("%Server%", serverSource.Name)
                .Replace("%Database%", dbSource == null ? "'master'" : dbSource.Name)
                .Replace("%ServerFullName%", serverSource.NameWithParent)
                .Replace("%User%", serverSource.ConnectionParams.Username)
                .Replace("%Password%", pw)
                .Replace("%MetricName%", Desc.Name)
                .Replace("%DefaultPath%", ServiceOptions.Instance.DefaultPath);
        }

        public string ReplacePeriodTag()
        {
            // Seconds since the previous result in invariant culture, so a 60.5 s gap gives "60.5"
            // in any locale; without a previous result "1" is used.
            return Desc.Tag.Replace("%Period%", PreviousResult != null ? (MeasuredAt - PreviousResult.MeasuredAt).TotalSeconds.ToString(CultureInfo.InvariantCulture) : "1");
        }

        public void DelayAfterCreation()
        {
            // Sleeps 10 ms only on the first call for this instance.
            if (m_justCreated)
            {
                Thread.Sleep(10);
                m_justCreated = false;
            }
        }

        public virtual ResultBase PerformMeasurment()
        {
            if (!IsMeasurementAvailable)
                return null;

            var result = TakeMeasurment();
            return CalculateResult(result);
        }

        public ResultBase CalculateResult(ResultBase result)
        {
            if (result == null)
                return null;
            if (Config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.CumulativeSingle))
            {
                // The first cumulative reading is kept as the baseline and nothing is reported;
                // later readings are reported only if CalculateCumulative against it returns true,
                // with ReportAlways passed in negated.
                if (PreviousResult == null)
                {
                    PreviousResult = result;
                    return null;
                }
                if (!result.CalculateCumulative(PreviousResult, !Config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.ReportAlways)))
                    return null;
            }
            else if (Config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.ChangedMultiple) || Config.MeasurmentDesc.Flags.HasFlag(MeasurementSettings.ChangedOnce))
            {
                // Replica-role readings skip change calculation unless the role moves from 0 or 1
                // to 2: previous 1 and next 2 goes on to CalculateChanged, while previous 2 and
                // next 1 is stored and returned as is; both results must be SimpleResult.
                if ((Config.MeasurmentDesc.Id == MeasurementGuid.AvailabilityReplicaRole) && PreviousResult != null)
                {
                    var currentRole = (PreviousResult as SimpleResult).Value.Value;
                    var nextRole = (result as SimpleResult).Value.Value;
                    if (!((currentRole == 1 || currentRole == 0) && nextRole == 2))
                    {
                        PreviousResult = result;
                        return result;
                    }
                }
                result.CalculateChanged(PreviousResult);
                PreviousResult = result;
            }
            else if (Config.MeasurmentDesc.Tag.Contains("%Period%"))
            {
                // Period-based queries need two samples, so the first is stored and held back;
                // from the second on, each result is stored and reported.
                if (PreviousResult == null)
                {
                    PreviousResult = result;
                    return null;
                }
                PreviousResult = result;
            }
            return result;
        }

        /// <summary>
        /// Builds a SimpleResult with a fresh id, bound to this measurement's config.
        /// </summary>
        public virtual ResultBase CreateResult(double? value, DateTimeOffset measuredAt)
            => new SimpleResult() { Value = value, MeasuredAt = measuredAt, Id = Guid.NewGuid(), Config = Config };

        public virtual void Update(MeasurementBase measurement)
        {
            Config.Update(measurement.Config);
        }
    }
}
