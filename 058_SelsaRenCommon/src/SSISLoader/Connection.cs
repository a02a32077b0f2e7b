using System;
using System.Collections.Generic;
using System.IO.Compression;

namespace SelsaRen.Common.SsisLoader
{
    /// <summary>
    /// Defines API for loading package information
    /// </summary>
    public abstract class Connection : IDisposable
    {
        /// <summary>
        /// This object performs actual package loading providing
        /// complete representation of a single package.
        /// </summary>
        public SsisEngine SsisEngine { get; private set; }
        /// <summary>
        /// This property is set by a constructor. Identify SQL Server version
        /// </summary>
        public SsisVersion Version { get; private set; }

        /// <summary>
        /// Dispose resources
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Checks if loading is canceled
        /// </summary>
        /// <param name="cancelStateProvider">object implementing the ICancelStateProvider interface or null</param>
        protected static void CheckIfCanceld(ICancelStateProvider cancelStateProvider)
        {
            // A null provider means loading is never canceled.
            if (cancelStateProvider != null && cancelStateProvider.GetLoadingState())
            {
                // Throwing is how a cancel request unwinds the current load.
                throw new Exception("Canceled");
            }
        }

        /// <summary>
        /// Dispose resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The null check and the reset below make repeated Dispose calls do nothing.
            if (disposing && SsisEngine != null)
            {
                SsisEngine.Dispose();
                SsisEngine = null;
            }
        }

        /// <summary>
        /// Locates corresponding package in the list
        /// </summary>
        /// <param name="listItem">item to locate</param>
        /// <param name="list">list to search</param>
        /// <returns>
        /// <see cref="PackagesListItem"/>
        /// </returns>
        protected virtual PackagesListItem FindPackageInList(PackagesListItem listItem, PackagesListItemList list)
        {
            foreach (PackagesListItem p in list)
            {
                // A reference match always wins; otherwise an entry matches only when it has both
                // GUIDs and its GUIDs and path all equal those of the searched item.
                if (p == listItem || (p.PackageGUID != null && p.VersionGUID != null && (p.PackageGUID == listItem.PackageGUID && p.VersionGUID == listItem.VersionGUID && p.PackagePath.Equals(listItem.PackagePath))))
                {
                    return p;
                }
            }
            // not found
            return null;
        }

        /// <summary>
        /// Initializes local variables
        /// </summary>
        /// <param name="inVersion">SsisVersion</param>
        protected void Initialize(SsisVersion inVersion)
        {
            Version = inVersion;
            // The engine keeps a reference back to this connection; until Initialize runs, or
            // after Dispose, SsisEngine is null and LoadPackageVersion fails.
            this.SsisEngine = new SsisEngine(this);
        }

        /// <summary>
        /// Resets progress information
        /// </summary>
        /// <param name="progressInfo">The object implementing the <see cref="IProgressInfo"/> interface or null. 
        /// It provides feedback when processing take a long perioid of time</param>
        /// <param name="list">List of packages</param>
        protected static void ResetProgressInfo(IProgressInfo progressInfo, PackagesListItemList list)
        {
            if (progressInfo != null)
            {
                progressInfo.SetMin(0);
                // One progress step per package, so the maximum is the list count.
                progressInfo.SetMax(list.Count);
                progressInfo.SetTo(0);
            }
        }

        internal abstract string GetDataSource();

        internal void LoadPackages(IPackagePasswordProvider passwordProvider, ILoadBreakProvider loadBreakProvider, IProgressInfo progressInfo, ICancelStateProvider cancelStateProvider, PackagesListItemList list)
        {
            ResetProgressInfo(progressInfo, list);
            foreach (PackagesListItem p in list)
            {
                // The list must hold only SsisPackagesListItem objects; any other item type throws
                // here, outside the try, and stops the load.
                var item = (SsisPackagesListItem)p;
                // Checked before each package and outside the try, so the cancellation exception
                // is never caught by the per-package handlers and ends the whole loop.
                CheckIfCanceld(cancelStateProvider);
                try
                {
                    if (progressInfo != null)
                    {
                        progressInfo.SetText(MessageFormatter.Format(string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.PROCESSINGPACKAGE, item.Name, Version)));
                    }

                    LoadPackage(passwordProvider, loadBreakProvider, progressInfo, cancelStateProvider, item);
                    if (progressInfo != null)
                    {
                        progressInfo.SetText(MessageFormatter.Format(string.Format(SelsaRen.Common.SSISLoader.Properties.Resources.LOADEDPACKAGEINFORMATION, item.Name)));
                    }
                }
                catch (SsisPackageComparisonEngineException ex)
                {
                    // Source and package path are set before the break decision, so a rethrown
                    // exception and the break provider both see which package failed.
                    ex.DataSource = GetDataSource();
                    ex.PackageName = item.PackagePath;
                    // With no break provider, the first engine error always stops the load;
                    // otherwise the provider chooses whether to continue with the next package.
                    if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
                    {
                        // A bare throw keeps the original stack trace.
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    // Any other error is handed to the derived class, which decides through the
                    // break provider whether loading goes on.
                    HandlePackageLoadingError(ex, p, loadBreakProvider);
                    if (progressInfo != null)
                    {
                        progressInfo.Inc();
                    }
                }
            }
            if (progressInfo != null)
            {
                // Progress is cleared only when the loop finishes; it stays as it was if an
                // exception leaves the loop.
                progressInfo.SetTo(0);
            }
        }

        internal abstract void HandlePackageLoadingError(Exception exception, PackagesListItem package,
                                                ILoadBreakProvider loadBreakProvider);

        internal abstract void LoadPackage(IPackagePasswordProvider passwordProvider, ILoadBreakProvider loadBreakProvider,
                                           IProgressInfo progressInfo, ICancelStateProvider cancelStateProvider,
                                           SsisPackagesListItem package);

        /// <summary>
        /// Loads list of packages
        /// </summary>
        /// <param name="passwordProvider"></param>
        /// <param name="progressInfo">The object implementing the <see cref="IProgressInfo"/> interface or null. It provides feedback when processing take a long perioid of time</param>
        /// <returns>
        /// <see cref="PackagesListItemList"/>
        /// </returns>
        internal abstract PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider, IProgressInfo progressInfo);

        /// <summary>
        /// Loads list of packages
        /// </summary>
        /// <returns>
        /// <see cref="PackagesListItemList"/>
        /// </returns>
        internal abstract PackagesListItemList LoadPackagesList();

        /// <summary>
        /// Loads single package
        /// </summary>
        /// <param name="passwordProvider"></param>
        /// <param name="singlePackage">single package</param>
        internal abstract void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider,
                                                          PackagesListItem singlePackage);

        /// <summary>
        /// Loads single package
        /// </summary>
        /// <param name="item">single package list item</param>
        /// <param name="progressInfo">The object implementing the IProgressInfo interface or null. It provides feedback when processing take a long perioid of time</param>
        /// <returns></returns>
        internal PackageVersion LoadPackageVersion(PackagesListItem item, IProgressInfo progressInfo,
                                                          int reloadTimeout, ElementFilter filter)
        {
            return SsisEngine.LoadPackageVersion(item, progressInfo, reloadTimeout, filter);
        }
    }
}
