/*
 * Holds an alert Guid and the comment to store when resolving it.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class SingleAlertResolveModel
    {
        public Guid AlertId { get; set; }

        public string Comment { get; set; }
    }
}
