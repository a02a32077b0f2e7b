using System;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Week days as bit flags; the names match System.DayOfWeek.
    /// </summary>
    [Serializable]
    [Flags]
    public enum DaysOfWeek
    {
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64
    }
}
