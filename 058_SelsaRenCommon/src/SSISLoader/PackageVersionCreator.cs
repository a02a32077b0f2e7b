/*
 * Element creator for the package type that always returns a new PackageVersion for the loader's
 * Version.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class PackageVersionCreator : DtsElementCreator
    {
        public PackageVersionCreator(SsisVersion version) : base(version)
        {
        }

        public override Element CreateElement(object ssisObject, Type type)
        {
            // Ignores ssisObject and type; only Version goes into the new element.
            return new PackageVersion(Version);
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).PackageType;
        }
    }
}
