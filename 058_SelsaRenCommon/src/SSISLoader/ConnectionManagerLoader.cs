using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class ConnectionManagerLoader.
    /// Implements the <see cref="TaskHostLoader" />
    /// </summary>
    /// <seealso cref="TaskHostLoader" />
    internal class ConnectionManagerLoader : TaskHostLoader
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionManagerLoader"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public ConnectionManagerLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>The type of an object loadable by the receiver.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ConnectionManagerType;
        }

        /// <summary>
        /// Gets the inner object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>Object.</returns>
        protected override object GetInnerObject(object obj)
        {
            // Reads InnerObject through the connection manager type so the wrapped connection is
            // loaded instead of its host.
            return SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).ConnectionManagerType, obj, "InnerObject");
        }
    }
}
