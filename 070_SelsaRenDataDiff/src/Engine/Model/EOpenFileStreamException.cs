#region Uses

using System;
using System.Globalization;


#endregion

namespace SelsaRen.DataDiff.Engine.Model
{
    /// <summary>
    /// Exception - Specify the Exception to Stream File
    /// processes.
    /// </summary>

    [Serializable]
    public sealed class EOpenFileStreamException : ApplicationException
    {
        /// <summary>
        /// Initializes an instance of this exception class
        /// </summary>
        /// <param name="fileName">File name</param>
        /// <param name="innerException">The inner exception</param>
        public EOpenFileStreamException(string fileName, Exception innerException)
            : base(string.Format(CultureInfo.CurrentCulture, "Error during open the file \"{0}\"", fileName), innerException)
        {
        }

        /// <summary>
        /// Initializes an empty instance of this exception
        /// </summary>
        public EOpenFileStreamException()
        {
        }
    }
}
