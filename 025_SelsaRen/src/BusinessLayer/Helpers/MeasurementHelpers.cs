/*
 * Looks up a measurement's group by id, returning Unknown when the lookup yields null, and formats
 * a measurement's display name.
 */
using SelsaRen.Monitor.Shared;
using SelsaRen.Monitor.Communication;
using System;

namespace SelsaRen.BusinessLayer.Helpers
{
    public class MeasurementHelpers
    {
        public static MeasurementGroup GetMeasurementGroupById(Guid measurementId)
        {
            var measurement = Communication.Invoke.GetMeasurmentById(measurementId);
            if (measurement == null)
            {
                return MeasurementGroup.Unknown;
            }
            return measurement.Group;
        }

        public static string GetMeasurementName(MonitorMeasurement measurement)
        {
            // For example, caption "CPU" with unit "%" gives "CPU [%]"; an empty or null unit
            // gives "CPU [-]".
            return String.Format("{0} [{1}]", measurement.Caption,
                                  (!String.IsNullOrEmpty(measurement.UnitOfMeasurement)
                                       ? measurement.UnitOfMeasurement
                                       : "-"));
        }
    }
}
