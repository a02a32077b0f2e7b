namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Type of the value a measurement returns, as stored in the CRD.
    /// </summary>
    [System.Serializable]
    public enum MeasurementReturnType
    {
        Integer = 0,
        Big_Integer = 1,
        Tinyint = 2,
        String = 3,
        Datetime_offset = 4,
        Simple = 5
    }
}
