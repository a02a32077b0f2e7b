/*
 * Looks up a measurement by id through Communication.Invoke and returns its group, or the zero
 * value of MeasurementGroup when no measurement comes back.
 */
using System;
using SelsaRen.Monitor.Communication;
using SelsaRen.Monitor.Shared;

namespace SelsaRen.BusinessLayer.Helpers
{
    public class MeasurmentHelpers
    {
        public MeasurementGroup GetMeasurementGroupById(Guid measurementId)
        {
            var measurement = Communication.Invoke.GetMeasurmentById(measurementId);
            if (measurement == null)
            {
                return 0;
            }
            return measurement.Group;
        }
    }
}
