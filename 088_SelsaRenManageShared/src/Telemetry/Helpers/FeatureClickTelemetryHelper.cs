using SelsaRen.Manage.Shared.Telemetry.Helpers.Base;

namespace SelsaRen.Manage.Shared.Telemetry.Helpers
{
    /// <summary>
    /// Provides capabilities to send telemetry data about feature clicks.
    /// </summary>
    public class FeatureClickTelemetryHelper : BaseFeatureTelemetryHelper
    {
        /// <summary>
        /// constructor for help methods
        /// </summary>
        /// <param name="category">Feature telemetry category</param>
        /// <param name="featureName">Feature telemetry name</param>
        public FeatureClickTelemetryHelper(string category, string featureName) : base(category, featureName)
        {
        }
        /// <summary>
        /// Method forward telemetry helper data to FeatureClick method of the Telemetry instance
        /// </summary>
        public override void SendData()
        {
            // Sends the category, name and extra info held by the base helper to the shared
            // Telemetry instance's FeatureClick. FeatureClick in the Feature namespace makes the
            // same call, so a change to either helper's forwarding must be matched in the other.
            Telemetry.FeatureClick(FeatureCategory, FeatureName, AdditionalInfo);
        }
    }
}
