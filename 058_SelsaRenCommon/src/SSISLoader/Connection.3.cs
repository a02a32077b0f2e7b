/*
 * Supplies the shared package-loading loop for SSIS connections. Derived classes decide how one
 * package is loaded, how a failure is reported and which data source names the connection. This
 * base walks the list, updates progress and checks for cancellation. Initialize must run in a
 * derived constructor before Version or SsisEngine is read, because it stores the version and
 * builds the engine around this connection. Comparison-engine exceptions are stamped and rethrown
 * here, and every other failure goes to the derived handler. A break provider decides whether a
 * failure stops the load.
 */
using System;
using SelsaRen.Common.SsisLoader.Helpers;
using Microsoft.Win32;

namespace SelsaRen.Common.SsisLoader
{	
	public abstract class Connection : IDisposable
	{
		private SsisEngine ssisEngine;
		private SsisVersion version;

		public SsisEngine SsisEngine
		{
			get { return ssisEngine; }
		}
		
		public SsisVersion Version
		{
			get { return version; }
		}

		/// <summary>
		/// Loads one package into its list item. LoadPackages calls it once per item inside its
		/// error handling.
		/// </summary>
		internal abstract void LoadPackage(IPackagePasswordProvider passwordProvider,  ILoadBreakProvider loadBreakProvider, IProgressInfo progressInfo,
										   ICancelStateProvider cancelStateProvider, SsisPackagesListItem package);

		/// <summary>
		/// Receives every failure that is not a comparison-engine exception. It either throws to
		/// stop the loop or returns so the loop moves on.
		/// </summary>
		internal abstract void HandlePackageLoadingError(Exception exception, PackagesListItem package, ILoadBreakProvider loadBreakProvider);

		internal abstract PackagesListItemList LoadPackagesList();

		internal abstract void LoadSinglePackageInformation(IPackagePasswordProvider passwordProvider, PackagesListItem singlePackage);

		internal abstract PackagesListItemList LoadPackagesInformation(IPackagePasswordProvider passwordProvider, IProgressInfo progressInfo);

		internal void LoadPackages(IPackagePasswordProvider passwordProvider, ILoadBreakProvider loadBreakProvider, IProgressInfo progressInfo, 
								   ICancelStateProvider cancelStateProvider, PackagesListItemList list)
		{
			ResetProgressInfo(progressInfo, list);
			// Each entry is cast to SsisPackagesListItem while it is enumerated, outside the try,
			// so the list must hold only that type.
			foreach (SsisPackagesListItem item in list)
			{
				// The cancel check sits before the try, so its plain Exception escapes the
				// handlers below and ends the whole loop.
				CheckIfCanceld(cancelStateProvider);

				try
				{
					if (progressInfo != null)
					{
						progressInfo.SetText(MessageFormatter.Format(String.Format(SelsaRen.Common.SsisLoader.Properties.Resources.PROCESSINGPACKAGE,
																  item.Name, Version)));
					}

					LoadPackage(passwordProvider, loadBreakProvider, progressInfo, cancelStateProvider, item);

					if (progressInfo != null)
					{
						progressInfo.SetText(MessageFormatter.Format(String.Format(SelsaRen.Common.SsisLoader.Properties.Resources.LOADEDPACKAGEINFORMATION,
																  item.Name)));
					}
				}
				catch(SsisPackageComparisonEngineException ex)
				{
					ex.DataSource = GetDataSource();
					ex.PackageName = item.PackagePath;
					// A null provider, or one that returns true, stops the load by rethrowing with
					// the original stack. False moves on to the next package.
					if (loadBreakProvider == null || loadBreakProvider.BreakLoad(ex))
						throw;
				}
				catch (Exception ex)
				{
					// The bar is advanced here only when the derived handler returns instead of
					// throwing.
					HandlePackageLoadingError(ex, item, loadBreakProvider);
					if (progressInfo != null)
						progressInfo.Inc();
				}
			}
			if (progressInfo != null)
				progressInfo.SetTo(0);
		}

		internal PackageVersion LoadPackageVersion(PackagesListItem item, IProgressInfo progressInfo, int reloadTimeout, 
												   ElementFilter filter)
		{
			return SsisEngine.LoadPackageVersion(item, progressInfo, reloadTimeout, filter); 
		}	

		protected virtual PackagesListItem FindPackageInList(PackagesListItem listItem, 
															 PackagesListItemList list)
		{
			foreach (PackagesListItem item in list)
			{
				// A match is either the same reference, or equal package and version GUIDs (both
				// non-null) together with an equal path.
				if (item == listItem || (item.PackageGUID != null && item.VersionGUID != null &&
					item.PackageGUID == listItem.PackageGUID && item.VersionGUID == listItem.VersionGUID &&
					item.PackagePath.Equals(listItem.PackagePath)))
				{
					return item;
				}
			}
			return null;
		}		

		protected static void ResetProgressInfo(IProgressInfo progressInfo, PackagesListItemList list)
		{
			if (progressInfo != null)
			{
				progressInfo.SetMin(0);
				progressInfo.SetMax(list.Count);
				progressInfo.SetTo(0);
			}
		}

		protected static void CheckIfCanceld(ICancelStateProvider cancelStateProvider)
		{
			if (cancelStateProvider != null && cancelStateProvider.GetLoadingState())
				throw new Exception("Canceled");
		}

		protected void Initialize(SsisVersion inVersion)
		{
			version = inVersion;
			// The engine receives this connection, so every later SsisEngine call depends on this
			// having run.
			ssisEngine = new SsisEngine(this);
		}

		public void Dispose()
		{
			 Dispose(true);
			 GC.SuppressFinalize(this);
		}
		
		/// <summary>
		/// Only the engine is released, and the field is cleared so a second Dispose does nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && ssisEngine != null)
			{
				ssisEngine.Dispose();
				ssisEngine = null;
			}
		}
		internal abstract string GetDataSource();
	}
}
