/*
 * Names one object by Id and the MaintenanceAction to apply to it.
 */
using System;
using SelsaRen.Monitor.Shared.CRD.Types;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class MaintenanceModifyViewModel
    {
        public Guid Id { get; set; }
        public MaintenanceAction MaintenanceAction { get; set; }
    }
}
