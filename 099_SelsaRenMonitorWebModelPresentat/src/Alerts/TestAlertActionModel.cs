/*
 * Holds a test request for an alert action: text, integer type, parameter values and an optional
 * server Guid.
 */
using System;

namespace SelsaRen.Monitor.Web.Model.PresentationModel.Alerts
{
    public class TestAlertActionModel
    {
        public string ActionText { get; set; }

        public int ActionType { get; set; }

        public string[] TestParamValues { get; set; }

        public Guid? TestServerId { get; set; }
    }
}
