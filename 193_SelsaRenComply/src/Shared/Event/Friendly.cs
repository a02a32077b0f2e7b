using System.Linq;
using SelsaRen.Comply.Shared.Event.Old;

namespace SelsaRen.Comply.Shared.Event
{
    /// <summary>
    /// class to query friendly names for event interpretation
    /// </summary>
    public class Friendly
    {
        /// <summary>
        /// Get a friendly type name as the user would see it
        /// </summary>
        /// <param name="t">Name of the type</param>
        /// <returns>User readable name of the type or null if not found</returns>
        public static string GetFriendlyEventType(string t)
        {
            // Returns whatever StringHelper.GetFriendlyName yields for the EventTypes resources,
            // which per the documented contract is null when the name is unknown.
            return StringHelper.GetFriendlyName(t, EventTypes.ResourceManager);
        }

        /// <summary>
        /// Get a friendly event class name
        /// </summary>
        /// <param name="c">Event class name</param>
        /// <returns>User readable event class name</returns>
        public static string GetFriendlyEventClass(string c)
        {
            return StringHelper.GetFriendlyName(c, EventClasses.ResourceManager);
        }

        /// <summary>
        /// Get a friendly sql operation category name
        /// </summary>
        /// <param name="c">Sql operation category name</param>
        /// <returns>User readable Sql operation category name</returns>
        public static string GetFriendlySqlOperationCategory(string c)
        {
            return StringHelper.GetFriendlyName(c, SqlOperationCategories.ResourceManager);
        }

        /// <summary>
        /// Get a friendly event sub class
        /// </summary>
        /// <param name="eventClassEnum">Event class enum</param>
        /// <param name="eventSubClass">Event sub class</param>
        /// <returns>Friendly event sub class</returns>
        public static string GetFriendlyEventSubClass(TraceEventId eventClassEnum, int? eventSubClass)
        {
            // A null sub class yields an empty string rather than null, so callers can concatenate
            // the result directly.
            if (eventSubClass != null)
            {
                if (EventSubClass.EventSubClasses.ContainsKey(eventClassEnum))
                {
                    var subs = EventSubClass.EventSubClasses[eventClassEnum];
                    // The value is narrowed to short to match SubClass; an int outside the short
                    // range wraps and may match an unrelated entry.
                    EventSubClass sub = subs.Where(sc => sc.SubClass == (short)eventSubClass.Value).FirstOrDefault();
                    if (sub != null)
                    {
                        return sub.FriendlyName;
                    }

                    // Unknown sub class values fall back to their number as text, so the user
                    // still sees something meaningful.
                    return eventSubClass.ToString();
                }

                return eventSubClass.ToString();
            }

            return string.Empty;
        }

    }
}
