/*
 * Exception for the SSIS package comparison engine. It carries a type, a severity, a cancel flag
 * and a location made of data source, package, element chain and property. Code in the same
 * assembly fills the location in after construction through the internal setters and
 * AddElementName. ExceptionSource renders that location as a bracketed path, and ToString joins it
 * with the other fields.
 */
using SelsaRen.Common.Licensing.Client;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.SsisLoader
{
    [Serializable]
    public class SsisPackageComparisonEngineException : ApplicationException
    {
        /// <summary>
        /// The string fields start as string.Empty rather than null, so that ExceptionSource can
        /// add up their lengths.
        /// </summary>
        private bool canceled;
        private readonly List<string> elementNames = new List<string>();
        private string dataSource = string.Empty;
        private string packageName = string.Empty;
        private string propertyName = string.Empty;

        public SsisPackageComparisonEngineException(ExceptionType type, ExceptionSeverity severity, string message) : base(message)
        {
            this.ExceptionType = type;
            this.ExceptionSeverity = severity;
        }

        public SsisPackageComparisonEngineException(ExceptionType type, ExceptionSeverity severity, string message, Exception innerException)
            : base(message, innerException)
        {
            this.ExceptionType = type;
            this.ExceptionSeverity = severity;

            // The exception is marked canceled only when the inner message equals "Canceled"
            // exactly, using the ordinal, case-sensitive string comparison of ==.
            if (innerException.Message == "Canceled")
            {
                this.canceled = true;
            }
        }

        public bool Canceled
        {
            get { return this.canceled; }
            set { this.canceled = value; }
        }

        internal string DataSource
        {
            get { return this.dataSource; }
            set { this.dataSource = value; }
        }

        public ExceptionSeverity ExceptionSeverity { get; }

        public string ExceptionSource
        {
            get
            {
                // A segment is written whenever it or any later segment is non-empty, so an empty
                // earlier part still appears as [] and keeps its position. Example: an empty data
                // source, package Pkg, elements A and B and no property give [][Pkg].[A].[B]. With
                // every part empty, the result is an empty string.
                var result = new StringBuilder();

                if (this.dataSource.Length + this.packageName.Length + this.elementNames.Count + this.propertyName.Length > 0)
                {
                    result.AppendFormat("[{0}]", this.dataSource);
                }

                if (this.packageName.Length + this.elementNames.Count + this.propertyName.Length > 0)
                {
                    result.AppendFormat("[{0}]", this.packageName);
                }

                if (this.elementNames.Count + this.propertyName.Length > 0)
                {
                    foreach (var elementName in this.elementNames)
                    {
                        result.AppendFormat(".[{0}]", elementName);
                    }
                }

                if (this.propertyName.Length > 0)
                {
                    result.AppendFormat(".[{0}]", this.propertyName);
                }

                return result.ToString();
            }
        }

        public ExceptionType ExceptionType { get; }

        public string PackageName
        {
            get { return this.packageName; }
            set { this.packageName = value; }
        }

        internal string PropertyName
        {
            get { return this.propertyName; }
            set { this.propertyName = value; }
        }

        public override string ToString()
        {
            // Fields are joined with | using the invariant culture, so the layout does not depend
            // on the current culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}|{4}", this.GetType().Name, this.ExceptionSeverity, this.ExceptionType, ExceptionSource, this.Message);
        }

        internal void AddElementName(string elementName)
        {
            // Inserting at index 0 reverses the call order. AddElementName("Task") followed by
            // AddElementName("Container") renders as .[Container].[Task].
            this.elementNames.Insert(0, elementName);
        }
    }
}
