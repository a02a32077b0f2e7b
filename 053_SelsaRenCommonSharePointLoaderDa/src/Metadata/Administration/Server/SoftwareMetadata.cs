/*
 * Describes installed software by name, vendor and version, and turns an internal install-date
 * string into a DateTime each time Installed is read.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Server
{
    public class SoftwareMetadata
    {
        #region Properties

        internal string InstallDate { get; set; }

        /// <summary>
        /// Computed on every read: the first eight characters are taken as four digits of year, two
        /// of month and two of day, so "20140315" gives 15 March 2014.
        /// </summary>
        [Ignore]
        public DateTime Installed
        {
            get
            {
                // DateTime.MinValue is returned when the string is null, empty or shorter than
                // eight characters. Non-digits or an impossible date such as month 13 throw
                // instead.
                DateTime retVal = DateTime.MinValue;

                if ((!String.IsNullOrEmpty(this.InstallDate)) && (this.InstallDate.Length >= 8))
                {
                    int year = Convert.ToInt32(this.InstallDate.Substring(0, 4));
                    int month = Convert.ToInt32(this.InstallDate.Substring(4, 2));
                    int day = Convert.ToInt32(this.InstallDate.Substring(6, 2));

                    retVal = new DateTime(year, month, day);
                }

                return retVal;
            }
        }

        public string Name { get; internal set; }
        public string Vendor { get; internal set; }
        public string Version { get; internal set; }

        #endregion
    }
}
