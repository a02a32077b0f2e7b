/*
 * Maps a package object to a new PackageVersion element for this loader's version.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class PackageVersionCreator : DtsElementCreator
    {
        public PackageVersionCreator(SsisVersion version)
            : base(version)
        {
        }

        #region Overrides of ElementCreator

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).PackageType;
        }

        /// <summary>
        /// Neither ssisObject nor type is read, and each call returns a new PackageVersion.
        /// </summary>
        public override Element CreateElement(object ssisObject, Type type)
        {
            return new PackageVersion(Version);
        }

        #endregion
    }
}
