/*
 * Holds one machine's Guid identifier, name, Ip string and enabled flag as plain settable
 * properties for the presentation layer.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Machines
{
    public class MachineViewModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public bool Enabled { set; get; }
    }
}
