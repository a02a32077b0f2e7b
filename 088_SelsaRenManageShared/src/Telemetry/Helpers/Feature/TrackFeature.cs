/*
 * Brackets one use of a feature: Start reports entry with the current details and keeps the
 * returned token, and SendData reports exit with that token. Start must run first, or the exit is
 * sent with an empty Guid.
 */
using System;
using SelsaRen.Manage.Shared.Telemetry.Helpers.Base;

namespace SelsaRen.Manage.Shared.Telemetry.Helpers.Feature
{
    public class TrackFeature : BaseFeatureTelemetryHelper
    {
        public Guid FeatureToken;

        public TrackFeature(string category, string featureName) : base(category, featureName)
        {
            AdditionalInfo = new System.Collections.Generic.Dictionary<string, string>();
        }

        public override void SendData()
        {
            Telemetry.FeatureExit(FeatureToken, AdditionalInfo);
        }

        public void Start()
        {
            FeatureToken = Telemetry.FeatureEnter(FeatureCategory, FeatureName, AdditionalInfo);       
        }
    }
}
