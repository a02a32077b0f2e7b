/*
 * Fills the label list for one item. It asks the server for every label on the item's content
 * path, then queries the file at path@label for each label to find the change id shown as that
 * label's revision.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using System.Linq;
using P4 = Perforce.P4;

namespace SelsaRen.SourceControl.Perforce
{
    /// <summary>
    /// Implements the <see cref="SourceControlLabelList"/>
    /// </summary>
    public class PerforceControlLabelList : SourceControlLabelList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerforceControlLabelList"/> class
        /// </summary>
        /// <param name="item">The <see cref="PerforceControlItem"/></param>
        public PerforceControlLabelList(PerforceControlItem item) : base(item)
        {
            var localPath = new P4.LocalPath(item.GetContentPath(true));

            var labels = item.PerforceImplementor.ServerRepository
                .GetLabels(null, localPath);

            // A null result from the server leaves the list empty.
            if (labels == null)
                return;

            foreach (P4.Label label in labels)
            {
                // For example, C:\ws\a.txt with label rel1 queries C:\ws\a.txt@rel1. Only the
                // first returned file's ChangeId is used, and First throws if the result is empty.
                var file = item.PerforceImplementor.ServerRepository
                    .GetFiles(null, new P4.LocalPath(string.Format("{0}@{1}", item.GetContentPath(true), label.Id))).First();

                Add(new PerforceControlLabel(label, file.ChangeId));
            }
        }
    }
}
