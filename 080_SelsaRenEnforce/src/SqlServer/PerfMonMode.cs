/*
 * Performance monitor mode; Continuous, not None, is the zero default.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum PerfMonMode
    {
        Continuous = 0,        
        None = 1,
        OnDemand = 2
    }
}
