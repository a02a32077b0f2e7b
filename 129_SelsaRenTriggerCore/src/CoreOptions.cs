/*
 * Holds process-wide static settings read elsewhere, such as the timeout the report queries give
 * each SqlCommand. The static constructor sets the timeout to 600 seconds and then calls Reset for
 * the delta settings.
 */
namespace SelsaRen.Trigger.Core
{
	public class CoreOptions
	{
		public enum RefPoint : int
		{
			Start = 0,
				Hour = 1,
				Day = 2,
				Week = 3
		}

		private static int connectionTimeout;

		private static bool deltaForNonAudited;

		private static RefPoint deltaInfoPoint;

		private static uint deltaInfoValidPoints;

		private static int projectCode;

		/// <summary>
		/// Runs once before first use, so these defaults hold until a caller assigns a property.
		/// </summary>
		static CoreOptions()
		{
			connectionTimeout = 600;
			Reset();
		}


		public static int ConnectionTimeout
		{
			get { return connectionTimeout; }
			set { connectionTimeout = value; }
		}

		public static bool DeltaForNonAudited
		{
			get { return deltaForNonAudited; }
			set { deltaForNonAudited = value; }
		}

		public static RefPoint DeltaInfoPoint
		{
			get { return deltaInfoPoint; }
			set { deltaInfoPoint = value; }
		}

		public static uint DeltaInfoValidPoints
		{
			get { return deltaInfoValidPoints; }
			set { deltaInfoValidPoints = value; }
		}

		public static int ProjectCode
		{
			get
			{
				return projectCode;
			}

			set
			{
				projectCode = value;
			}
		}

		/// <summary>
		/// Restores only the delta settings; ConnectionTimeout and ProjectCode keep their current
		/// values.
		/// </summary>
		public static void Reset()
		{
			deltaForNonAudited = false;

			deltaInfoValidPoints = 1;
			deltaInfoPoint = RefPoint.Start;
		}
	}
}
