/*
 * WAITFOR form: DELAY waits for a duration, TIME waits until a clock time.
 */
namespace SelsaRen.Enforce.SqlScript
{
    public enum WaitforKind
    {
        Delay = 0,
        Time
    }
}
