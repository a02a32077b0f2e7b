/*
 * Enumerates the value types a measurement result can be returned as.
 */
namespace SelsaRen.Monitor.Core.Measurements
{
	public enum MeasurementReturnType
	{
		Double,
		Int,
		Long,
		String,
		DateTime
	}
}
