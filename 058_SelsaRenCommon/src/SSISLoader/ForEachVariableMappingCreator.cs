using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class ForEachVariableMappingCreator.
    /// Implements the <see cref="ElementCreator" />
    /// </summary>
    /// <seealso cref="ElementCreator" />
    internal class ForEachVariableMappingCreator : ElementCreator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForEachVariableMappingCreator"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public ForEachVariableMappingCreator(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            // Uses the default element creation, so mappings get a plain Element rather than a
            // NamedElement.
            return SsisLibraryManager.GetInstance(Version).ForEachVariableMappingType;
        }
    }
}
