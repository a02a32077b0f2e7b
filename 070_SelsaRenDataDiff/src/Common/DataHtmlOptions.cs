using System;
using System.Reflection;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// This class holds all parameters that are needed to create data comparison HTML reports. 
    /// These are the enabled report types
    /// </summary>
    [Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class DataHtmlOptions : ICloneable
    {
        #region Fields

        private bool comparisonOptions = true;
        private bool different = true;
        private bool equal = true;
        /// <summary>
        /// Default of 100 for the blob length limit used in reports.
        /// </summary>
        private int lengthBlobData = 100;
        private bool reportOptions = true;
        /// <summary>
        /// Row filtering and splitting into individual files are off by default; DataRows and
        /// CheckedOnly default to false as well.
        /// </summary>
        private bool checkedRowsOnly = false;
        private bool individualFiles = false;
        private bool dataRows;
        private bool checkedOnly;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the flag that specifies if HTML for only checked objects in the metadata-level data comparion should be exported.
        /// </summary>
        public bool CheckedOnly
        {
            get { return checkedOnly; }
            set { checkedOnly = value; }
        }

        /// <summary>
        /// Show only checked rows
        /// </summary>
        public bool CheckedRowsOnly
        {
            get { return checkedRowsOnly; }
            set { checkedRowsOnly = value; }
        }

        /// <summary>
        /// Gets or sets the comparison options.
        /// </summary>
        /// <value>The comparison options.</value>
        public bool ComparisonOptions
        {
            get { return comparisonOptions; }
            set { comparisonOptions = value; }
        }

        /// <summary>
        /// Specifies if data rows will be shown in script
        /// </summary>
        public bool DataRows
        {
            get { return dataRows; }
            set { dataRows = value; }
        }

        /// <summary>
        /// Gets or sets the different.
        /// </summary>
        /// <value>The different.</value>
        public bool Different
        {
            get { return different; }
            set { different = value; }
        }

        /// <summary>
        /// Gets or sets the equal.
        /// </summary>
        /// <value>The equal.</value>
        public bool Equal
        {
            get { return equal; }
            set { equal = value; }
        }

        /// <summary>
        /// Separate summary in individual files
        /// </summary>
        public bool IndividualFiles
        {
            get { return individualFiles; }
            set { individualFiles = value; }
        }

        /// <summary>
        /// Gets or sets the the blob length.
        /// </summary>
        /// <value>The length.</value>
        public int LengthBlobData
        {
            get { return lengthBlobData; }
            set { lengthBlobData = value; }
        }
        
        /// <summary>
        /// Gets or sets the report options.
        /// </summary>
        /// <value>The report options.</value>
        public bool ReportOptions
        {
            get { return reportOptions; }
            set { reportOptions = value; }
        }

        #endregion Properties

        #region Methods

        #region ICloneable Members

        /// <summary>
        /// Creates the copy of this object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public object Clone()
        {
            // A shallow copy is enough because every field is a bool or an int.
            return this.MemberwiseClone();
        }
        
        #endregion ICloneable Members
        #endregion Methods
    }

}
