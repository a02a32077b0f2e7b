using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class ForEachEnumeratorHostLoader.
    /// Implements the <see cref="TaskHostLoader" />
    /// </summary>
    /// <seealso cref="TaskHostLoader" />
    internal class ForEachEnumeratorHostLoader : TaskHostLoader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ForEachEnumeratorHostLoader" /> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public ForEachEnumeratorHostLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>The type of an object loadable by the receiver.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ForEachEnumeratorHostType;
        }

        /// <summary>
        /// Gets the inner object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>Object.</returns>
        protected override object GetInnerObject(object obj)
        {
            // The wrapped inner object is read through the enumerator host type by reflection, so
            // it loads through its own type's loader.
            return SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).ForEachEnumeratorHostType, obj, "InnerObject");
        }
    }
}
