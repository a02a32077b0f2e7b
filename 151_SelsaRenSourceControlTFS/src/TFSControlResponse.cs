/*
 * Turns TFS operation results into response messages: get failures become errors, while label
 * results and pending changes become successes. Each Add ignores a null argument and otherwise
 * adds at most one message per entry.
 */
using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.SourceControl;
using SelsaRen.SourceControl.TFS.Properties;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Defines the response to use in TFS operations
    /// </summary>
    public class TFSControlResponse : SourceControlResponse
    {
        /// <summary>
        /// Adds the status
        /// </summary>
        /// <param name="status">Get operation statuses</param>
        internal void Add(GetStatus status)
        {
            if (status != null)
            {
                foreach (Failure failure in status.GetFailures())
                {
                    // Each failure is reported with its message and the server item it concerns.
                    AddError(Resources.FORITEM, failure.Message, failure.ServerItem);
                }
            }
        }

        /// <summary>
        /// Adds the status
        /// </summary>
        /// <param name="status">Label result</param>
        internal void Add(LabelResult[] status)
        {
            if (status != null)
            {
                foreach (LabelResult result in status)
                {
                    // Only created, updated and deleted labels add a message, naming the label and
                    // its scope; any other status adds nothing.
                    switch (result.Status)
                    {
                        case LabelResultStatus.Created:
                            AddSuccess(Resources.CREATELABEL, result.Label, result.Scope);
                            break;
                        case LabelResultStatus.Updated:
                            AddSuccess(Resources.UPDATELABEL, result.Label, result.Scope);
                            break;
                        case LabelResultStatus.Deleted:
                            AddSuccess(Resources.DELETELABEL, result.Label, result.Scope);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the changes
        /// </summary>
        /// <param name="changes">Changes</param>
        internal void Add(PendingChange[] changes)
        {
            if (changes != null)
            {
                foreach (PendingChange change in changes)
                {
                    // Reports the change type together with the server path and local path of each
                    // change.
                    AddSuccess(Resources.SERVERITEM, change.ChangeTypeName, change.ServerItem, change.LocalItem);
                }
            }
        }
    }
}
