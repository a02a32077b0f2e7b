/*
 * Loads an item's history. Folders get one version per changelist on their content path, and other
 * items get one version per file revision. A null history from the server leaves the list empty.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Interfaces;
using System.Linq;
using P4 = Perforce.P4;

namespace SelsaRen.SourceControl.Perforce
{
    /// <summary>
    /// Implements the <see cref="SourceControlVersionList"/>
    /// </summary>
    public class PerforceControlVersionList : SourceControlVersionList
    {
        public PerforceControlVersionList(PerforceControlItem item) : base(item)
        {
            // This type test picks the PerforceControlVersion constructor, and that choice decides
            // whether later property reads use changelist fields or file-history fields.
            if (item is PerforceControlFolder)
            {
                var history = item.PerforceImplementor.ServerRepository
                    .GetChangelists(null, new P4.LocalPath(item.GetContentPath((true))));
              
                if (history != null)
                    history.ToList().ForEach(c => Add(new PerforceControlVersion(c)));
            }
            else
            {
                var history = item.PerforceImplementor.ServerRepository
                    .GetFileHistory(null, new P4.LocalPath(item.GetContentPath(true)));

                if (history != null)
                    history.ToList().ForEach(r => Add(new PerforceControlVersion(r)));
            }
        }
    }
}
