using System;

namespace SelsaRen.Common.SsisLoader
{

    /// <summary>
    /// Abstract implementation of an algorithm applicable to an <see cref="Element" />.
    /// </summary>
    public abstract class ElementAlgorithm
    {
        /// <summary>
        /// Returns the type of an object loadable by the receiver <see cref="ElementLoader" />.
        /// </summary>
        /// <returns>The <see cref="Type" /> of the object that can be load by this class.</returns>
        public abstract Type GetObjectType();

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementAlgorithm" /> class.
        /// </summary>
        /// <param name="version">The version.</param>
        protected ElementAlgorithm(SsisVersion version)
        {
            // The version is fixed at construction so each algorithm resolves library types for
            // one SQL Server release only.
            Version = version;
        }

        /// <summary>Gets the SSIS version.</summary>
        /// <value>The SSIS version.</value>
        public SsisVersion Version { get; }
    }
}
