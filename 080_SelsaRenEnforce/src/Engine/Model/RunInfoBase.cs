/*
 * Tracks error, impact and violation counters for a named run and latches a suspended state once a
 * configured threshold is reached. Every counter setter calls UpdateSuspended, which reads each
 * limit and its on/off switch from the controller's options.
 */
namespace SelsaRen.Enforce.Engine.Model
{
	public abstract class RunInfoBase
	{
		public enum SuspendReasonTypes
		{
			None,
			Impact,
			Errors,
			Violations
		} //SuspendReasonTypes

		protected Controller    dc                  = Controller.Instance;
		public readonly string  Name;
		private uint            errors              = 0;
		private uint            impact              = 0;
		private uint            violations          = 0;
		/// <summary>
		/// Set only by UpdateSuspended and never cleared afterwards.
		/// </summary>
		public bool             Suspended           { get; private set; }
		public SuspendReasonTypes SuspendReason     { get; private set; }

		public RunInfoBase(string name)
		{
			Name        = name;
		} //CTOR

		public uint Errors
		{
			get
			{
				return errors;
			}

			set
			{
				errors      = value;
				UpdateSuspended();
			}
		} //Errors

		public uint Impact
		{
			get
			{
				return impact;
			}

			set
			{
				impact      = value;
				UpdateSuspended();
			}
		} //Impact

		public uint Violations
		{
			get
			{
				return violations;
			}

			set
			{
				violations  = value;
				UpdateSuspended();
			}
		} //Violations

		/******************************** Methods ********************************/
		private void UpdateSuspended()
		{
			// Suspension is one-way: once it is set, later counter changes, even back to zero,
			// leave it in place. Checks run in the order impact, errors, violations, and the first
			// limit hit sets the reason. For example, with impact and errors both over their
			// limits, the reason is Impact.
			if (Suspended)
			{
				return;
			}

			// first detect impacts and update suspended
			if (dc.Options.ImpactCounterIndicators.ConfigValue &&
				impact >= dc.Options.ImpactCount.ConfigValue)
			{
				Suspended       = true;
				SuspendReason   = SuspendReasonTypes.Impact;

				return;
			}

			// then detect errors and update suspended
			if (dc.Options.ErrorCounterIndicators.ConfigValue &&
				errors >= dc.Options.ErrorCount.ConfigValue)
			{
				Suspended       = true;
				SuspendReason   = SuspendReasonTypes.Errors;

				return;
			}

			// then detect violations and update suspended
			if (dc.Options.ViolationCounterIndicators.ConfigValue &&
				violations >= dc.Options.ViolationCount.ConfigValue)
			{
				Suspended       = true;
				SuspendReason   = SuspendReasonTypes.Violations;
			}
		} //UpdateSuspended
	} //class RunInfoBase
} //namespace SelsaRen.Enforce.Engine.Model
