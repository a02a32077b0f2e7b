namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Represents one thraded task whose role is to load packages' components in the background.
    /// </summary> 
    class BackgroundLoadingTask
    {
        #region Fields

        private readonly PackagesListItem packagesListItem;

        #endregion

        #region Constructor

        /// <summary>
        /// The package is held by reference, so the package's version GUID is read each time
        /// equality is tested.
        /// </summary>
        public BackgroundLoadingTask(PackagesListItem packagesListItem)
        {
            this.packagesListItem = packagesListItem;
        }

        #endregion

        #region Propetries

        /// <summary>
        /// Gets the package which is the subject of the task.
        /// </summary>
        public PackagesListItem Package => packagesListItem;

        #endregion

        #region Override methods

        /// <summary>
        /// Determines whether the specified <see cref="BackgroundLoadingTask"/> is equal to the current <see cref="BackgroundLoadingTask"/>.
        /// </summary>
        /// <param name="obj">The specified object to compare</param>
        /// <returns><see langword="true"/> if the specified <see cref="BackgroundLoadingTask"/> is equal to the current <see cref="BackgroundLoadingTask"/>; otherwise, <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            // Two tasks are equal when their packages have the same VersionGUID, which lets a set
            // or queue treat them as duplicates. Throws if either Package is null.
            return obj is BackgroundLoadingTask item && Package.VersionGUID == item.Package.VersionGUID;
        }

        /// <summary>
        /// Serves as a hash function for a <see cref="BackgroundLoadingTask"/> type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="BackgroundLoadingTask"/> type.</returns>
        public override int GetHashCode()
        {
            // This hash is the package's own hash and not the VersionGUID's. Equal tasks give the
            // same hash only if PackagesListItem also hashes by VersionGUID.
            return packagesListItem.GetHashCode();
        }
        #endregion
    }
}
