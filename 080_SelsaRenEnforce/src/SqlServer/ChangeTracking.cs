/*
 * Change tracking mode: Off is zero, Manual one, Automatic two.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum ChangeTracking
    {
        Automatic = 2,
        Manual = 1,
        Off = 0
    }
}
