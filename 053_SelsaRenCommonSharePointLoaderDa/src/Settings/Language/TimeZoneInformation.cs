/*
 * Wraps the bias data of a time zone: the standard bias and the daylight bias as ints, plus the
 * daylight and standard dates.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Language
{
    public class TimeZoneInformation : BaseMetadata
    {
        #region Constructor

        internal TimeZoneInformation(object spObject) : base (spObject)
        {
        }

        #endregion

        #region Properties

        public int Bias { get; internal set; }

        public int DaylightBias { get; internal set; }

        /// <summary>
        /// DaylightDate is typed as SystemTime, while StandardDate is held as plain BaseMetadata.
        /// </summary>
        public SystemTime DaylightDate { get; internal set; }

        public BaseMetadata StandardDate { get; internal set; }

        #endregion
    }
}
