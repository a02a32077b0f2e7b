/*
 * Loads package objects with the container rules and also hides the Project property, on top of
 * every name the container loader already hides.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Dts package loader
    /// </summary>
    internal class DtsPackageLoader : DtsContainerLoader
    {
        private static readonly string[] hiddenProperties = {"Project"};

        public DtsPackageLoader(SsisVersion version) : base(version)
        {
        }

        /// <summary>
        /// Gets type of Dts package
        /// </summary>
        /// <returns>Dts package type</returns>
        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).PackageType;
        }

        #region Internal methods

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            // A property survives only if the container rules allow it and its name is not
            // Project.
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && (Array.IndexOf(hiddenProperties, propertyName) < 0);
        }
        #endregion
    }
}
