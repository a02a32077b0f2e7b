/*
 * Contract for types tagged with a settable MeasurementType kind.
 */
namespace SelsaRen.Monitor.Shared
{
    public interface IMonitorType
    {
        MeasurementType Type { get; set; }
    }
}
