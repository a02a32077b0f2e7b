/*
 * Flag set for the SSIS report, in which every flag starts true except Equal. Clone returns a
 * MemberwiseClone, which copies every flag, including the backing field of IncludeProperties.
 */
using System;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Report options for SSIS html report
    /// </summary>
    [Serializable]
    public class SSISHtmlOptions : ICloneable
    {
        /// <summary>
        /// Left at the bool default of false, unlike the other flags.
        /// </summary>
        private bool equal;
        private bool comparisonOptions = true;
        private bool destinationOnly = true;
        private bool different = true;
        private bool reportOptions = true;
        private bool sourceOnly = true;

        public SSISHtmlOptions()
        {
            // IncludeProperties is an auto-property, so its true default comes from this
            // constructor. XmlSerializer also runs this constructor when it creates instances.
            IncludeProperties = true;
        }


        public bool ComparisonOptions
        {
            get { return comparisonOptions; }
            set { comparisonOptions = value; }
        }


        public bool DestinationOnly
        {
            get { return destinationOnly; }
            set { destinationOnly = value; }
        }

        public bool Different
        {
            get { return different; }
            set { different = value; }
        }

        public bool Equal
        {
            get { return equal; }
            set { equal = value; }
        }

        public bool IncludeProperties { get; set; }

        public bool ReportOptions
        {
            get { return reportOptions; }
            set { reportOptions = value; }
        }

        public bool SourceOnly
        {
            get { return sourceOnly; }
            set { sourceOnly = value; }
        }

        /// <summary>
        /// A shallow copy is complete because all of the state is bool.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
