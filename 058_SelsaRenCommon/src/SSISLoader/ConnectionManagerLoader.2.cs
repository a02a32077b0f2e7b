using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// ConnectionManager loader
    /// </summary>
    internal class ConnectionManagerLoader : TaskHostLoader
    {
        public ConnectionManagerLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets type of loaded objects
        /// </summary>
        /// <returns>Type of connection manager</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).ConnectionManagerType;
        }

        /// <summary>
        /// Gives the object wrapped by the connection manager, read through reflection by the name
        /// InnerObject.
        /// </summary>
        protected override object GetInnerObject(object obj)
        {
            return SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).ConnectionManagerType, obj, "InnerObject", new object[0]);
        }
    }
}
