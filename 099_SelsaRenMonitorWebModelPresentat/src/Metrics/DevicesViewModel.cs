/*
 * Holds the devices of the selected server; the constructor starts the list empty rather than
 * null.
 */
using SelsaRen.Monitor.Shared.CRD.Types;
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Metrics
{
    public class DevicesViewModel
    {
        public Guid SelectedServer { get; set; }
        public List<DeviceModel> Devices { get; set; }
        public DevicesViewModel()
        {
            Devices = new List<DeviceModel>();
        }
    }
}
