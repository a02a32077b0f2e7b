/*
 * Keeps one XML plan string in a static property shared by all callers.
 */
using System.Web;

namespace SelsaRen.Api.api
{
    public class PlanHolder
    {
        /// <summary>
        /// Null until some caller assigns it.
        /// </summary>
        static public string CurrentPlanXML { get; set; }
    }
}
