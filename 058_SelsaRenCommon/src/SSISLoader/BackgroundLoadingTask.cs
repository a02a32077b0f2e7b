namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Implementation of queen of background tasks
    /// </summary>
    internal class BackgroundLoadingTask
    {
        private readonly PackagesListItem packagesListItem;

        /// <summary>
        /// The item is kept by reference, so changes made to it while loading show up to anyone
        /// holding the same item.
        /// </summary>
        public BackgroundLoadingTask(PackagesListItem packagesListItem)
        {
            this.packagesListItem = packagesListItem;
        }

        /// <summary>
        /// Package description and attributes
        /// </summary>
        public PackagesListItem Package
        {
            get { return packagesListItem; }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">Examinee</param>
        /// <returns>True, if objects are equal</returns>
        public override bool Equals(object obj)
        {
            BackgroundLoadingTask backgroundLoading = obj as BackgroundLoadingTask;
            if (null == backgroundLoading)
            {
                return false;
            }

            // Two tasks count as equal when their packages have the same VersionGUID, even if they
            // are different items with different paths. Two tasks whose GUIDs are both null are
            // also equal.
            return Package.VersionGUID == backgroundLoading.Package.VersionGUID;
        }

        /// <summary>
        /// Hash function
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // A null VersionGUID hashes to 0, which keeps this consistent with Equals, where two
            // null GUIDs are equal.
            return packagesListItem.VersionGUID == null ? 0 : packagesListItem.VersionGUID.GetHashCode();
        }
    }
}
