using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class DtsElementCreator.
    /// Implements the <see cref="ElementCreator" />
    /// </summary>
    /// <seealso cref="ElementCreator" />
    internal class DtsElementCreator : ElementCreator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DtsElementCreator"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public DtsElementCreator(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Creates an element representing the serialization of a particular object.
        /// </summary>
        /// <param name="ssisObject">The object that gets represented by the returned <see cref="Element" />.</param>
        /// <param name="type"></param>
        /// <returns>Element.</returns>
        public override Element CreateElement(object ssisObject, Type type)
        {
            // Runtime objects with IDTSName become NamedElement; everything else gets a plain
            // Element.
            if (type.GetInterface("Microsoft.SqlServer.Dts.Runtime.IDTSName") != null)
            {
                return new NamedElement(Version);
            }

            return new Element(Version);
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsObjectType;
        }
    }
}
