namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// How a custom metric's value is computed; the numbers are the codes the custom metric form sends.
    /// </summary>
    public enum MetricReturnType
    {
        RawValue = 0,
        BasicPerSec = 1,
        NumericValue = 2,
        PercentageUtilization = 3
    }
}
