/*
 * Lists the available source control systems as drivers, keyed by each descriptor's UniqueName,
 * and keeps one core object per link. SourceControlDriver wraps a descriptor and creates its
 * implementor on first use. SourceControlDriverCollection is a process-wide collection, built on
 * first access, that registers the built-in systems with fixed sort orders 0 to 5. The
 * working-folder system is left out of it under two product names. Driver maps a link's
 * SourceControlType to a registered driver, falls back to a separate working-folder driver, and
 * caches a SourceControlCore for each type, connection string and working folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using SelsaRen.Common.ISourceControl;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.SourceControlCore;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Git;
using SelsaRen.SourceControl.Mercurial;
using SelsaRen.SourceControl.Perforce;
using SelsaRen.SourceControl.Subversion;
using SelsaRen.SourceControl.TFS;
using SelsaRen.SourceControl.WorkingFolder;

namespace SelsaRen.Common.SC
{
    public class SourceControlDriver
    {
        internal readonly int SortOrder;

        private readonly ISourceControlImplementorDescriptor m_descriptor;
        private ISourceControlImplementor m_implementor;

        public SourceControlDriver(ISourceControlImplementorDescriptor d)
        {
            m_descriptor = d;
            // The public constructor uses 1000, so drivers created outside the collection sort
            // after the built-in ones at 0 to 5.
            SortOrder = 1000;
        }

        internal SourceControlDriver(ISourceControlImplementorDescriptor d, int sortOrder)
        {
            m_descriptor = d;
            SortOrder = sortOrder;
        }

        public ISourceControlImplementorDescriptor Descriptor => m_descriptor;

        /// <summary>
        /// The descriptor is asked for an implementor once, and this driver then keeps reusing that
        /// same instance.
        /// </summary>
        public ISourceControlImplementor Implementor => m_implementor ?? (m_implementor = m_descriptor.ImplementorInstance());

        public override string ToString()
        {
            return m_descriptor.UniqueName;
        }

        /// <summary>
        /// Links are only ever added to this cache; nothing here removes them.
        /// </summary>
        private static readonly Dictionary<string, ISourceControlCore> s_linkDrivers = new Dictionary<string, ISourceControlCore>();

        /// <summary>
        /// Gen B: the driver of one link (its type, connection and working folder), on an implementor
        /// of its own that logs in with the link's connection string and working folder on first use;
        /// the same link gets the same driver.
        /// </summary>
        public static ISourceControlCore Driver(ScConnectionInfo connectionInfo)
        {
            // Because ConnectionString includes the password, changing the password gives a new
            // key and therefore a new core for the same link.
            string key = connectionInfo.SourceControlType + "|" + connectionInfo.ConnectionString + "|" + connectionInfo.WorkingFolder;
            lock (s_linkDrivers)
            {
                if (s_linkDrivers.TryGetValue(key, out ISourceControlCore linkDriver))
                    return linkDriver;

                SourceControlDriver driver;
                // A null type is looked up as "". An unknown type, or a working folder that is not
                // registered, falls back to the shared working-folder driver.
                if (!SourceControlDriverCollection.Instance.TryGetValue(connectionInfo.SourceControlType ?? string.Empty, out driver))
                    driver = SourceControlDriverCollection.GetWorkingFolderDriver();
                // The descriptor is wrapped in a new driver so the registered driver's cached
                // Implementor is never handed to a link.
                linkDriver = new SourceControlCore(new SourceControlDriver(driver.Descriptor), connectionInfo);
                s_linkDrivers.Add(key, linkDriver);
                return linkDriver;
            }
        }
    }

    public class SourceControlDriverCollection : KeyedCollection<string, SourceControlDriver>
    {
        private const string SELSAREN_DIFF = "SelsaRen Diff";
        private const string SELSAREN_DATA_DIFF = "SelsaRen Data Diff";
        private static SourceControlDriverCollection s_instance;
        private static SourceControlDriver s_workingFolderDriverInstance;

        internal SourceControlDriverCollection()
        {
            Add(new SubversionControlImplementorDescriptor(), 0);
            Add(new GitControlImplementorDescriptor(), 1);
            Add(new TFSControlImplementorDescriptor(), 2);
            Add(new MercurialControlImplementorDescriptor(), 3);
            Add(new PerforceControlImplementorDescriptor(), 4);
            // Under these two product names, a lookup of the working-folder type misses here and
            // so uses GetWorkingFolderDriver.
            if (!SelsaRen.Common.SourceControl.ProductInfoInternal.ProductName.Equals(SELSAREN_DIFF) && !SelsaRen.Common.SourceControl.ProductInfoInternal.ProductName.Equals(SELSAREN_DATA_DIFF))
            {
                Add(new WorkingFolderControlImplementorDescriptor(), 5);
            }
        }

        /// <summary>
        /// Retrieve the single instance of the SourceControlDriverCollection.
        /// This is a singleton so there will always only be a single instance
        /// of the SourceControlDriverCollection in any process
        /// </summary>
        public static SourceControlDriverCollection Instance => s_instance ?? (s_instance = new SourceControlDriverCollection());

        public static SourceControlDriver[] GetDrivers()
        {
            // The sort is done on a copy, so the collection's own order stays unchanged. The
            // result runs Subversion, Git, TFS, Mercurial, Perforce, then the working folder when
            // present.
            var drivers = new SourceControlDriver[Instance.Count];

            Instance.CopyTo(drivers, 0);

            Array.Sort(drivers, GetSortOrderComparer());

            return drivers;
        }

        public static SourceControlDriver GetWorkingFolderDriver()
        {
            // This instance is separate from any working-folder entry in the collection and has
            // sort order 1000.
            return s_workingFolderDriverInstance ??
                   (s_workingFolderDriverInstance = new SourceControlDriver(new WorkingFolderControlImplementorDescriptor()));
        }

        protected override string GetKeyForItem(SourceControlDriver item)
        {
            // KeyedCollection rejects a duplicate key. Driver looks types up by this name, so a
            // link's SourceControlType must equal a descriptor's UniqueName.
            return item.Descriptor.UniqueName;
        }

        private void Add(ISourceControlImplementorDescriptor d, int sordOrder)
        {
            var di = new SourceControlDriver(d, sordOrder);
            Add(di);
        }

        public bool TryGetValue(string key, out SourceControlDriver di)
        {
            // KeyedCollection has no lookup dictionary until it is populated, so an empty
            // collection returns false here instead of throwing.
            if (Dictionary == null)
            {
                di = null;
                return false;
            }

            return Dictionary.TryGetValue(key, out di);
        }

        internal static IComparer<SourceControlDriver> GetSortOrderComparer()
        {
            return new SortOrderComparer();
        }

        private class SortOrderComparer : IComparer<SourceControlDriver>
        {
            public int Compare(SourceControlDriver x, SourceControlDriver y)
            {
                // Sorts ascending. Array.Sort is not stable, so drivers with equal orders may come
                // out in any order.
                return Comparer<int>.Default.Compare(x.SortOrder, y.SortOrder);
            }
        }
    }
}
