/*
 * Flag set that ReportOptions uses for its Excel, Xml and structure HTML sections. Every flag
 * starts true except CheckedOnly, and Clone returns a MemberwiseClone that copies all of them.
 */
using System;

namespace SelsaRen.Diff.Common
{
    /// <summary>
    /// Report options for structure report
    /// </summary>
    [Serializable]
    public class StructureHtmlOptions : ICloneable
    {
        /// <summary>
        /// XmlSerializer builds objects with the parameterless constructor, so a flag absent from
        /// the XML keeps the value it is initialized with here.
        /// </summary>
        private bool checkedOnly;
        private bool comparisonOptions = true;
        private bool comparisonResultsByObject = true;
        private bool comparisonSummary = true;
        private bool destinationOnly = true;
        private bool differencesByObject = true;
        private bool different = true;
        private bool equal = true;
        private bool includeScripts = true;
        private bool objectsCompared = true;
        private bool reportOptions = true;
        private bool sourceOnly = true;
        private bool summaryReport = true;

        /// <summary>
        /// The property names are the XML element names that GetAsXml writes and SetXml reads.
        /// Renaming one means XML saved before the rename no longer fills that flag, and it stays
        /// at its default.
        /// </summary>
        public bool CheckedOnly
        {
            get { return checkedOnly; }
            set { checkedOnly = value; }
        }

        public bool ComparisonOptions
        {
            get { return comparisonOptions; }
            set { comparisonOptions = value; }
        }

        public bool ComparisonResultsByObject
        {
            get { return comparisonResultsByObject; }
            set { comparisonResultsByObject = value; }
        }

        public bool ComparisonSummary
        {
            get { return comparisonSummary; }
            set { comparisonSummary = value; }
        }

        public bool DestinationOnly
        {
            get { return destinationOnly; }
            set { destinationOnly = value; }
        }

        /// <summary>
        /// SetXml's rename list pairs "DifferencesbyObject" with this property's name.
        /// </summary>
        public bool DifferencesByObject
        {
            get { return differencesByObject; }
            set { differencesByObject = value; }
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

        public bool IncludeScripts
        {
            get { return includeScripts; }
            set { includeScripts = value; }
        }

        public bool ObjectsCompared
        {
            get { return objectsCompared; }
            set { objectsCompared = value; }
        }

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

        public bool SummaryReport
        {
            get { return summaryReport; }
            set { summaryReport = value; }
        }

        /// <summary>
        /// A shallow copy is complete since every field is a bool. The ReportOptions setters call
        /// this, so the sections they store never alias the caller's object.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
