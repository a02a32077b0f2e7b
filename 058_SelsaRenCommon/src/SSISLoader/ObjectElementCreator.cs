using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Class ObjectElementCreator.
    /// Implements the <see cref="ElementCreator" />
    /// </summary>
    /// <seealso cref="ElementCreator" />
    internal class ObjectElementCreator : ElementCreator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectElementCreator"/> class.
        /// </summary>
        /// <param name="version">The version.</param>
        public ObjectElementCreator(SsisVersion version) : base(version)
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
            // Pipeline objects that implement IDTSObject90 get a NamedElement, presumably so they
            // can be matched by name; all others get a plain Element.
            if (type.GetInterface("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject90") != null)
            {
                return new NamedElement(this.Version);
            }

            return base.CreateElement(ssisObject, type);
        }

        /// <summary>
        /// Returns the type of an object loadable by the receiver.
        /// </summary>
        /// <returns>Type.</returns>
        public override Type GetObjectType()
        {
            return typeof(object);
        }
    }
}
