/*
 * Asks for detail over the range from DateFrom to DateTo for the given config ids, which are
 * passed as strings.
 */
using System;
using System.Collections.Generic;
namespace SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem
{
    public class SingleSubsytemDetailRequest
    {
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
        public List<string> ConfigIds { get; set; }
    }
}
