#region Using Directives

using System;

#endregion

namespace SelsaRen.Comply.Processor.Central
{
    /// <summary>
    ///     An exception that is thrown when trying to stop an integrity check that is not started
    /// </summary>
    [Serializable]
    public class CrdIntegrityException : Exception
    {
        /// <summary>
        /// Parameterless constructor kept for standard exception construction.
        /// </summary>
        public CrdIntegrityException()
        {
        }

        public CrdIntegrityException(string message) : base(message)
        {
        }

    }
}
