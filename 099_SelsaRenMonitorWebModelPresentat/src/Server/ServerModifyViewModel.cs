/*
 * Carries a server Id with its Enabled and IsAlwaysOn flags to change.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class ServerModifyViewModel
    {
        public Guid Id { get; set; }
        public bool Enabled { get; set; }
        public bool IsAlwaysOn { get; set; }
    }
}
