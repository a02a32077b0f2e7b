/*
 * Wraps one request throttle classifier and exposes only its throttle level; only this assembly
 * can create one.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata.Administration;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Utilities
{
    public class RequestThrottleClassifier : AutoSerializingBaseItem
    {
        internal RequestThrottleClassifier(object spObject) : base(spObject)
        {
        }

        #region Properties

        public RequestThrottleLevel ThrottleLevel { get; internal set; }

        #endregion
    }
}
