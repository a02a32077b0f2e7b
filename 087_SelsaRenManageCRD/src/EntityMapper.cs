/*
 * Converts activity records between the shared Activity model and the activitiesSQL row. Enums are
 * stored as short numbers, and the instance and argument lists are stored as comma-joined text.
 */
using System.Linq;
using SelsaRen.Manage.Shared.Activities;
using Activity = SelsaRen.Manage.Shared.Activities.Activity;

namespace SelsaRen.Manage.CRD
{
  public static class EntityMapper
  {
    public static activitiesSQL ConvertFromViewModel(Activity activity)
    {
      // The id is left at its default here, and only ConvertToViewModel copies it. An empty list
      // is stored as an empty string rather than passed to Aggregate.
      return new activitiesSQL
      {
        status = (short)activity.Status,
        date_started = activity.DateStarted,
        date_finished = activity.DateFinished,
        message = activity.Message,
        action = (short)activity.Action,
        arguments = activity.Arguments.Count > 0 ? activity.Arguments.Aggregate((a, b) => a + "," + b) : string.Empty,
        initialization = (short)activity.Initialization,
        instance = activity.Instances.Count > 0 ? activity.Instances.Aggregate((a, b) => a + "," + b) : string.Empty
      };
    }

    public static Activity ConvertToViewModel(activitiesSQL activity)
    {
      var result = new Activity();
      result.Id = activity.id;
      result.Status = (StatusType)activity.status;
      result.Initialization = (InitializationType)activity.initialization;
      result.Action = (ActionType)activity.action;
      result.DateStarted = activity.date_started;
      result.Message = activity.message;
      // Split reverses the comma join, so "srv1,srv2" becomes ["srv1","srv2"]. An item that itself
      // held a comma comes back as two items.
      result.Instances = activity.instance.Split(',').ToList();
      result.Arguments = activity.arguments.Split(',').ToList();
      result.DateFinished = activity.date_finished;

      return result;
    }
  }
}
