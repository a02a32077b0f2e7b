/*
 * Full-text stoplist choice: Off is zero, System one, a named list two.
 */
namespace SelsaRen.Enforce.SqlServer
{
    public enum StopListOption
    {
        Name = 2,
        Off = 0,
        System = 1
    }
}
