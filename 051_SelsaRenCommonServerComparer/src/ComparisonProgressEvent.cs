using System;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Comparison progress event arguments
    /// </summary>
    public class ComparisonProgressEvent : EventArgs
    {
        /// <summary>
        /// Creates a new instance of <see cref="ComparisonProgressEvent"/> class
        /// </summary>
        /// <param name="obj">Current comparison subject</param>
        public ComparisonProgressEvent(ComparedObject obj)
        {
            // The argument is stored as given; a null result is not rejected.
            CompareResult = obj;
        }

        /// <summary>
        /// Gets the data base comparison object.
        /// </summary>
        public ComparedObject CompareResult { get; internal set; }
    }
}
