using System;
namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Dts element creator
    /// </summary>
    internal class DtsElementCreator : ElementCreator
    {
        public DtsElementCreator(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets type of Dts
        /// </summary>
        /// <returns></returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).DtsObjectType;
        }

        /// <summary>
        /// Creates element
        /// </summary>
        /// <param name="ssisObject"></param>
        /// <param name="type"></param>
        /// <returns>instance of element</returns>
        public override Element CreateElement(object ssisObject, Type type)
        {
            // Matched by interface name: objects implementing it get a NamedElement, all others a
            // plain Element.
            return (type.GetInterface("Microsoft.SqlServer.Dts.Runtime.IDTSName") == null)
                ? new Element(Version)
                : new NamedElement(Version);
        }
    }
}
