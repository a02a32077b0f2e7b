using System;

namespace SelsaRen.Monitor.Shared.CRD.Types
{
    /// <summary>
    /// Week days as bit flags, Monday first; the names match System.DayOfWeek.
    /// </summary>
    [Serializable]
    [Flags]
    public enum DaysOfWeek
    {
        None = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64
    }
}
