/*
 * A Project whose document keeps a version and a Processed time attribute, and whose save can
 * optionally swallow I/O and access errors.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Misc;

namespace SelsaRen.Diff.Common
{
    internal class SampleProject : Project
    {
        private string version;
        private bool suppressException;

        public override void FillProjectDocument()
        {
            Version = version;
        }

        public override string CurrentExt
        {
            get { return String.Empty; }
        }

        public override string Filter
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Caches Version in a field; FillProjectDocument writes it back, so a read followed by a
        /// fill keeps the version unchanged.
        /// </summary>
        public override bool ReadProjectDocument(bool firstTime)
        {
            version = Version;
            return true;
        }

        protected override void DoSave(string filePath)
        {
            try
            {
                base.DoSave(filePath);
            }
            catch (System.IO.IOException)
            {
                // With SuppressException set, a failed save returns silently and the caller sees
                // no error.
                if (!SuppressException)
                    throw;
            }
            catch (System.UnauthorizedAccessException)
            {
                if (!SuppressException)
                    throw;
            }
        }

        public DateTime Processed
        {
            get
            {
                DateTime ret = DateTime.MinValue;
                try
                {
                    // Tries the current culture first, then the invariant culture the setter
                    // writes with; if both fail the result stays DateTime.MinValue, e.g. a missing
                    // attribute gives an empty string and so MinValue.
                    ret = DateTime.Parse(ProcessedAsString);
                }
                catch 
                {
                    try
                    {
                        ret = DateTime.Parse(ProcessedAsString, CultureInfo.InvariantCulture);
                    }
                    catch (ArgumentException)
                    {
                    }
                    catch (FormatException)
                    {
                    }
                }

                return ret;
            }
            set
            {
                // Invariant formatting keeps the stored text parseable whatever the reader's
                // culture.
                ProcessedAsString = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Gets or sets the time when document was processed string representation
        /// </summary>
        public string ProcessedAsString
        {
            get
            {
                // A missing attribute yields a new, unattached attribute whose Value is empty, so
                // reading never adds Processed to xe.
                return (xe.Attributes["Processed"] ?? doc.CreateAttribute("Processed")).Value;
            }
            set
            {
                xe.SetAttribute("Processed", value);
            }
        }

        internal bool SuppressException
        {
            get
            {
                return suppressException;
            }
            set
            {
                suppressException = value;
            }
        }
    }
}
