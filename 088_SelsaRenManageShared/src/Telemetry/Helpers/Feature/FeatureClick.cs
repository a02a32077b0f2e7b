/*
 * Reports a click on a feature by passing the category and name given to the constructor, plus the
 * base helper's AdditionalInfo, to Telemetry.FeatureClick.
 */
using SelsaRen.Manage.Shared.Telemetry.Helpers.Base;

namespace SelsaRen.Manage.Shared.Telemetry.Helpers.Feature
{
    public class FeatureClick : BaseFeatureTelemetryHelper
    {
        public FeatureClick(string category, string featureName) : base(category, featureName)
        {
        }
        public override void SendData()
        {
            Telemetry.FeatureClick(FeatureCategory, FeatureName, AdditionalInfo);
        }
    }
}
