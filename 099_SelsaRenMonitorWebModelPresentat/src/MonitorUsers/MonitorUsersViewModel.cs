/*
 * Lists MonitorUserViewModel entries together.
 */
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers
{
    public class MonitorUsersViewModel
    {
        public MonitorUsersViewModel()
        {
            // Starts empty, so a new instance holds a list rather than null until the setter
            // replaces it.
            UserViews = new List<MonitorUserViewModel>();
        }

        public List<MonitorUserViewModel> UserViews { set; get; }
    }
}
