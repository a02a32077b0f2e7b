using System;
namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Base abstract class for element loader and creator algorithms
    /// </summary>
    public abstract class ElementAlgorithm
    {
        /// <summary>
        /// Fixed at construction; creators and loaders use it to resolve version-specific SSIS
        /// types.
        /// </summary>
        private readonly SsisVersion version;

        /// <summary>
        /// Gets object type.
        /// </summary>
        /// <returns></returns>
        public abstract Type GetObjectType();

        /// <summary>
        /// Initializes a new instance of the <see cref="ElementAlgorithm"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        protected ElementAlgorithm(SsisVersion version)
        {
            this.version = version;
        }

        /// <summary>
        /// Gets the SSIS version
        /// </summary>
        public SsisVersion Version
        {
            get
            {
                return version;
            }
        }
    }
}
