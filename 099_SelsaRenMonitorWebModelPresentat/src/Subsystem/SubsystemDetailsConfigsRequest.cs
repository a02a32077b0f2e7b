/*
 * Names a server, a database and a subsystem type, with an IsAlwaysOn flag, to fetch configs for.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem
{
    public class SubsystemDetailsConfigsRequest
    {
        public Guid ServerId { get; set; }
        public Guid DatabaseId { get; set; }
        public SubsystemEnum SubsystemType { get; set; }
        public bool IsAlwaysOn { get; set; }
    }
}
