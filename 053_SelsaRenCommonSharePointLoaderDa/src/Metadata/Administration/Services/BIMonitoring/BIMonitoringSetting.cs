/*
 * Wraps one setting object through the BaseMetadata constructor and exposes its key, current
 * value, default value and type for reading only.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.BIMonitoring
{
    public class BIMonitoringSetting : BaseMetadata
    {
        #region Properties

        public string DefaultValue { get; internal set; }
        public string Key { get; internal set; }
        public BIMonitoringSettingType Type { get; internal set; }
        public string Value { get; internal set; }

        #endregion

        #region Methods

        /// <summary>
        /// Renders as Key=Value (Type). A null Key or Value is formatted as empty text rather than
        /// throwing.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}={1} ({2})", Key, Value, Type);
        }

        #endregion

        #region Constructor

        public BIMonitoringSetting(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
