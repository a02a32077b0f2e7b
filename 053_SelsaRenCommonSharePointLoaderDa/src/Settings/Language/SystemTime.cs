/*
 * Holds a point in time as eight unsigned 16-bit fields, from year down to milliseconds plus the
 * day of the week, the same field set as the Windows SYSTEMTIME structure; only this assembly can
 * construct or fill it.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Language
{
    public class SystemTime : BaseMetadata
    {
        #region Constructor

        internal SystemTime(object spObject) : base (spObject)
        {
        }

        #endregion

        #region Properties

        public ushort Day { get; internal set; }

        public ushort DayOfWeek { get; internal set; }

        public ushort Hour { get; internal set; }

        public ushort Milliseconds { get; internal set; }

        public ushort Minute { get; internal set; }

        public ushort Month { get; internal set; }

        public ushort Second { get; internal set; }

        public ushort Year { get; internal set; }

        #endregion
    }
}
