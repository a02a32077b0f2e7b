/*
 * Pairs a user Guid with an integer session timeout.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.MonitorUsers
{
    public class SessionModel
    {
        #region Properties

        public Guid UserId { get; set; }
        public int Timeout { get; set; }

        #endregion
    }
}
