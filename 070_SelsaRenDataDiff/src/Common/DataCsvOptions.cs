using System;
using System.Reflection;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// This class holds all parameters that are needed to create data comparison CSV reports. 
    /// These are the enabled report types
    /// </summary>
    [Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class DataCsvOptions : ICloneable
    {
        #region Fields

        /// <summary>
        /// By default, destination-only, source-only and different rows are exported, and equal
        /// rows are not.
        /// </summary>
        private bool destinationOnlyRecords = true;
        private bool different = true;
        private bool differentRecords = true;
        private bool sourceOnlyRecords = true;
        bool equal = false;
        bool equalRecords = false;
        bool checkedOnly = false;
        #endregion Fields
        #region Properties

        /// <summary>
        /// Gets or sets the flag that specifies if CSV for only checked objects in the metadata-level data comparion should be exported.
        /// </summary>
        public bool CheckedOnly
        {
            get { return checkedOnly; }
            set { checkedOnly = value; }
        }

        /// <summary>
        /// Gets or sets the destination only records.
        /// </summary>
        /// <value>Destination only records.</value>
        public bool DestinationOnlyRecords
        {
            get { return destinationOnlyRecords; }
            set { destinationOnlyRecords = value; }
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
        /// Gets or sets the different records.
        /// </summary>
        /// <value>The different records.</value>
        public bool DifferentRecords
        {
            get { return differentRecords; }
            set { differentRecords = value; }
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
        /// Gets or sets the equal records.
        /// </summary>
        /// <value>The equal records.</value>
        public bool EqualRecords
        {
            get { return equalRecords; }
            set { equalRecords = value; }
        }
        /// <summary>
        /// Gets or sets the source only records.
        /// </summary>
        /// <value>Source only records.</value>
        public bool SourceOnlyRecords
        {
            get { return sourceOnlyRecords; }
            set { sourceOnlyRecords = value; }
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
            // A shallow copy is enough because every field is a value type.
            return this.MemberwiseClone();
        }
        #endregion ICloneable Members
        #endregion Methods
    }
}
