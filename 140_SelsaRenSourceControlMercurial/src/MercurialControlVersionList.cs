/*
 * Loads an item's history as a version list. The repository root gets the whole log, while any
 * other item gets the log limited to its path, both including removed files. For a file, when
 * withFollowRenamesAndCopies is set, the log that follows renames and moves is appended and
 * duplicates are dropped. Each changeset then becomes a MercurialControlVersion.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.SourceControl.Mercurial.Utils.Extensions;
using Mercurial;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.SourceControl.Mercurial
{
    public class MercurialControlVersionList : SourceControlVersionList
    {
        public MercurialControlVersionList(MercurialControlItem item, bool withFollowRenamesAndCopies = true) : base(item)
        {
            var repository = item.MercurialImplementor.CreateRepository();
            var changesets = SourceControlHelper.IsRoot(item) ? repository.Log(new LogCommand().WithDisplayRemoved()).ToList() :
                                                                repository.Log(new LogCommand().WithPath(item.LocalPath).WithDisplayRemoved()).ToList();

            if(item is MercurialControlFile && withFollowRenamesAndCopies)
            {
                changesets.AddRange(repository.Log(new LogCommand().WithPath(item.LocalPath).WithFollowRenamesAndMoves(true)).ToList());
                // Distinct relies on the Changeset type's own equality to drop changesets that
                // appear in both logs.
                changesets = changesets.Distinct().ToList();
            }

            foreach (var changeset in changesets)
            {
                Add(new MercurialControlVersion(changeset));
            }
        }
    }
}
