/*
 * Throttle levels with implicit values, from Normal as 0 to NotSet as 4; reordering the members
 * renumbers them.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Settings.Utilities
{
    public enum RequestThrottleLevel
    {
      Normal,
      FirstStage,
      SecondStage,
      Never,
      NotSet,
    }
}
