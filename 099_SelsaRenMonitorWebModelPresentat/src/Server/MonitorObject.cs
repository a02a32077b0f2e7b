/*
 * An Id and Name pair; the constructor requires both, but the setters stay public.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Server
{
    public class MonitorObject
    {
        public MonitorObject(Guid id, string name)
        {
            Id = id;
            Name = name; 
        }
        public Guid Id { get; set; }
        public string Name { get; set; }
   }
}
