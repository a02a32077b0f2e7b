/*
 * Requests wait statistics for one server between DateFrom and DateTo.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.WaitStats
{
    public class WaitStatsDetailsRequest
    {
        public Guid ServerId { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }
    }
}
