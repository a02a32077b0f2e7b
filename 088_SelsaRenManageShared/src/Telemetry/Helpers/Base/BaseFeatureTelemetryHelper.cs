/*
 * Gives feature telemetry a fresh key-value dictionary at construction and an upsert into it. A
 * repeated key replaces the earlier value instead of throwing as Dictionary.Add would.
 */
namespace SelsaRen.Manage.Shared.Telemetry.Helpers.Base
{
    public class BaseFeatureTelemetryHelper : BaseTelemetryHelper
    {
        public BaseFeatureTelemetryHelper(string category, string featureName) : base(category, featureName)
        {
            AdditionalInfo = new System.Collections.Generic.Dictionary<string, string>();
        }

        public void AddOrChangeFeature(string feature, string value)
        {
            if (AdditionalInfo.ContainsKey(feature))
            {
                AdditionalInfo[feature] = value;
            }
            else
            {
                AdditionalInfo.Add(feature, value);
            }
        }
    }
}
