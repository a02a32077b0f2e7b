/*
 * Holds a deadlock count and a DeadlockView list; the list starts null and the count is set
 * separately from it.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class DeadlockViewModel
    {
        public int DeadlockCount { get; set; }

        public List<DeadlockView> DeadlockViews { get; set; }
    }
}
