using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Object element creator
    /// </summary>
    internal class ObjectElementCreator : ElementCreator
    {
        public ObjectElementCreator(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets type of objects
        /// </summary>
        /// <returns><see cref="Object"/> type</returns>
        public override Type GetObjectType()
        {
            return typeof (object);
        }

        /// <summary>
        /// Creates element
        /// </summary>
        /// <param name="ssisObject"></param>
        /// <param name="type"></param>
        /// <returns>instance of element</returns>
        public override Element CreateElement(object ssisObject, Type type)
        {
            // Pipeline objects that implement the named interface get a NamedElement; the check is
            // by name, so no pipeline assembly reference is needed.
            return (type.GetInterface("Microsoft.SqlServer.Dts.Pipeline.Wrapper.IDTSObject90") == null)
                ? base.CreateElement(ssisObject, type)
                : new NamedElement(Version);
        }
    }
}
