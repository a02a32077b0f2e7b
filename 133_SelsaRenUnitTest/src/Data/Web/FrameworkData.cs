using System;

namespace SelsaRen.UnitTest.Data.Web
{
    /// <summary>
    /// Framework data.
    /// </summary>
    public class FrameworkData : FrameworkVersion
    {
        /// <summary>
        /// Gets or sets framework text.
        /// </summary>
        public string Framework { get; set; }
        /// <summary>
        /// Gets or sets CLR enable text.
        /// </summary>
        public string SetClrEnabled { get; set; }       
    }

    /// <summary>
    /// Framework information.
    /// </summary>
    public class FrameworkInformation : FrameworkData
    {
        /// <summary>
        /// Gets or sets link for web site.
        /// </summary>
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets last update time in UTC.
        /// </summary>
        public DateTime? LastUpdatedUTC { get; set; }
    }
}
