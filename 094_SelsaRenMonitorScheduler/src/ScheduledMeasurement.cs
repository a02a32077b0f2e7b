/*
 * Holds one measurement and the local time it is next due, ordered by that time and identified by
 * the measurement's Id. A new measurement, or one whose period changed, gets a random start offset
 * from now. After that, each run moves the time forward by exactly one period, so later runs keep
 * the same phase.
 */
using SelsaRen.Monitor.Core.Measurements;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.Monitor.Scheduler
{
	class ScheduledMeasurement : IComparable<ScheduledMeasurement>, IEquatable<ScheduledMeasurement>
	{
		private static readonly Random m_randomJitter = new Random();
		public long m_processing = 0;

		public ScheduledMeasurement()
		{
		}

		public MeasurementBase Measurement { get; set; }

		public DateTime ScheduleTime { get; set; }


		public int CompareTo(ScheduledMeasurement other)
		{
			return ScheduleTime.CompareTo(other.ScheduleTime);
		}

		public bool Equals(ScheduledMeasurement other)
		{
			return Measurement.Id == other.Measurement.Id;
		}

		public void UpdateConfig(MeasurementBase measurement)
		{
			var period = Measurement == null || Measurement.Period != measurement.Period;

			if (Measurement == null)
			{
				Measurement = measurement;
			}
			else
			{
				Measurement.Update(measurement);
			}

			if (period)
			{
				var priority = 0;
				if (measurement.Desc.Flags.HasFlag(MeasurementSettings.eRemote))
                {
					//calculate priority only for remote sources
					priority = measurement.Source.SourcePriority;
				}
				InitializeSchedule(priority);
			}
		}

		public void UpdateSchedule()
		{
			ScheduleTime = ScheduleTime.AddSeconds(Measurement.Period);
		}

		private void InitializeSchedule(int priority)
		{
			var randomOffset = Measurement.Period <= 15 ? 3 : 1;//jitter multiplier is 3 for periods up to 15 seconds, otherwise 1
			// Priority 0 gives a factor of 1/0.5-1 = 1, so a 10 s period gets up to 10*3*1 = 30 s
			// of delay. Priority 1 gives |1/1.5-1| = 1/3, so a 60 s period gets up to 60*1/3 = 20
			// s.
			var offset = Math.Abs(m_randomJitter.NextDouble() * Measurement.Period * randomOffset * ((1.0 / (priority + 0.5)) - 1.0));
			ScheduleTime = DateTime.Now.AddSeconds(offset);
		}
	}
}
