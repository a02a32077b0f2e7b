/*
 * Abstract base that holds a feature's category and name and exposes the shared
 * Telemetry.Instance. Its protected details dictionary stays null until a subclass assigns it.
 * SendData does nothing unless a subclass overrides it.
 */
using System.Collections.Generic;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.Manage.Shared.Telemetry.Helpers.Base
{
    public abstract class BaseTelemetryHelper
    {
        protected BaseTelemetryHelper(string category, string featureName)
        {
            FeatureCategory = category;
            FeatureName = featureName;
        }

        protected Dictionary<string, string> AdditionalInfo { get; set; }
        protected string FeatureCategory { get; }
        protected string FeatureName { get; }

        public Common.ReactiveTelemetry.Telemetry Telemetry => Common.ReactiveTelemetry.Telemetry.Instance;

        public virtual void SendData()
        {
        }
    }
}
