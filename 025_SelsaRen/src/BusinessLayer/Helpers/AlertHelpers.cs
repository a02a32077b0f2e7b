/*
 * Works out whether an alert belongs to a subsystem and converts alert states to and from their
 * display text. Membership is found by fetching the alert's measurement and comparing its type
 * with the subsystem value as integers. The two conversions mirror each other, and unmatched input
 * falls back to the not-fixed state or text.
 */
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Web.Model.PresentationModel.Subsystem;
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Shared.CRD.PocoObjects;
using SelsaRen.Monitor.Shared.CRD.Types;
using System;

namespace SelsaRen.BusinessLayer.Helpers
{
    public class AlertHelpers
    {
        public bool IsAlertBelongToType(MonitorAlertView alert, SubsystemEnum subsystemType)
        {
            var alertMeasurement = Communication.Invoke.GetMeasurmentById(alert.MeasurementId);

            if (alertMeasurement != null)
            {
                // The two enums are compared by their numeric values, so a measurement type
                // matches a subsystem only when both members share the same number; a missing
                // measurement gives false.
                if (Convert.ToInt32(alertMeasurement.Type) == Convert.ToInt32(subsystemType))
                    return true;
            }

            return false;
        }

        public static AlertState GetAlertStateByString(string state)
        {
            switch (state)
            {
                case "Fixed":
                    return AlertState.Fixed;

                case "Ignored":
                    return AlertState.Ignored;

                case "Known issue":
                    return AlertState.KnownIssue;

                case "Not fixed":
                    return AlertState.NotFixed;

                // Any unmatched string, null included, maps to NotFixed, so an unknown state comes
                // back as "Not fixed" when converted back.
                default:
                    return AlertState.NotFixed;

            }
        }

        public static string GetStringByAlertState(AlertState alertState)
        {
            switch (alertState)
            {
                case AlertState.Fixed:
                    return "Fixed";

                case AlertState.Ignored:
                    return "Ignored";

                case AlertState.KnownIssue:
                    return "Known issue";

                case AlertState.NotFixed:
                    return "Not fixed";

                default:
                    return "Not fixed";

            }
        }
    }
}
