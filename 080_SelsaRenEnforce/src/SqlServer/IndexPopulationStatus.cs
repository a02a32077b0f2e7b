/*
 * Full-text index population state, from None (zero) through PausedOrThrottled (five).
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum IndexPopulationStatus
    {
        Background = 4,
        Full = 1,
        Incremental = 2,
        Manual = 3,
        None = 0,
        PausedOrThrottled = 5


    }


}
