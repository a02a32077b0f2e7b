using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using System;
using System.Collections.Generic;
using SelsaRen.SourceControl.TFS.Properties;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Defines the source control label list for TFS
    /// </summary>
    public class TFSControlLabelList : SourceControlLabelList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlLabelList"/> class
        /// </summary>
        /// <param name="item">Item</param>
        public TFSControlLabelList(TFSControlItem item) : base(item)
        {
            // Sorting follows the full load, so labels appear in sorted order rather than in
            // server query order.
            Load(item);
            Sort();
        }

        /// <summary>
        /// Loads labels from TFS
        /// </summary>
        /// <param name="tfsItem">TFS item</param>
        private void Load(TFSControlItem tfsItem)
        {
            Logger.Trace(string.Format(Resources.LOGGERLOADINGLABELS, tfsItem.FullRepositoryPath));

            try
            {
                // This starts as the item's own version; CheckLabel may overwrite it, and the
                // value carries over to later labels that have no changeset of their own.
                long version = tfsItem.Version.VersionNumber;
                // The item id is taken at the latest version, so a label matches by id even when
                // the item has since been renamed.
                int itemId = tfsItem.TFSImplementor.VersionControl.GetItem(tfsItem.FullRepositoryPath, VersionSpec.Latest).ItemId;
                foreach (VersionControlLabel label in QueryLabels(tfsItem))
                {
                    if (CheckLabel(label, itemId, tfsItem is TFSControlFolder, ref version))
                    {
                        Add(new TFSControlLabel(label, version));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a missing item, is rethrown as OperationException with
                // only the message; the original exception object is not kept.
                throw new OperationException(Resources.COULDNTGETLABELLIST, ex.Message);
            }
        }

        /// <summary>
        /// Connects labels to items
        /// </summary>
        /// <param name="item">File item</param>
        /// <returns>All labels</returns>
        private static VersionControlLabel[] QueryLabels(TFSControlItem item)
        {
            // All labels on the server are fetched with their items included, then filtered
            // locally by scope.
            VersionControlLabel[] labels = item.TFSImplementor.VersionControl.QueryLabels(null, null, null, true);
            List<VersionControlLabel> scopedLabels = new List<VersionControlLabel>();

            string[] itemSegments = item.FullRepositoryPath.Split('/');

            foreach (VersionControlLabel label in labels)
            {
                string[] scopeSegments = label.Scope.Split('/');
                // A label applies when its scope segments are a case-insensitive prefix of the
                // item path; for example, scope "$/A" matches "$/A/B/c.sql", but "$/A/B/C/D" does
                // not.
                if (scopeSegments.Length > itemSegments.Length || !AreEquals(scopeSegments, itemSegments, scopeSegments.Length))
                {
                    continue;
                }

                scopedLabels.Add(label);
            }

            return scopedLabels.ToArray();
        }

        /// <summary>
        /// Checks whether item is same as label
        /// </summary>
        /// <param name="ar1">Label path items</param>
        /// <param name="ar2">Item path items</param>
        /// <param name="comparingItemsCount">Number of items to compare</param>
        /// <returns>True if item and label are connected otherwise falase</returns>
        private static bool AreEquals(string[] ar1, string[] ar2, int comparingItemsCount)
        {
            if (ar1.Length < comparingItemsCount || ar2.Length < comparingItemsCount)
            {
                return false;
            }

            for (int i = 0; i < comparingItemsCount; i++)
            {
                if (!StringHelper.CompareIgnoreCase(ar1[i], ar2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks whether item is same as label
        /// </summary>
        /// <param name="label">TFS label</param>
        /// <param name="itemId">TFS item ID</param>
        /// <param name="isFolder">True for a folder item</param>
        /// <param name="version">Item version</param>
        private static bool CheckLabel(VersionControlLabel label, int itemId, bool isFolder, ref long version)
        {
            bool result = false;
            long labelVersion = -1;

            foreach (Item item in label.Items)
            {
                // The loop does not stop at a match, because a folder's version is the highest
                // changeset among the label's items; a file takes its own changeset.
                result |= item.ItemId == itemId;
                if ((isFolder || item.ItemId == itemId) && item.ChangesetId > labelVersion)
                {
                    labelVersion = item.ChangesetId;
                }
            }

            // The label version is applied only on a match.
            if (result && (labelVersion != -1))
            {
                version = labelVersion;
            }

            return result;
        }
    }
}
