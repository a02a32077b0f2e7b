/*
 * Fills a label list with every tag in the item's repository except "tip", pairing each tag with
 * the changeset found by running hg log for that tag's revision.
 */
using SelsaRen.Common.SourceControl;
using SelsaRen.SourceControl.Mercurial.Utils.Extensions;
using System.Linq;

namespace SelsaRen.SourceControl.Mercurial
{
    public class MercurialControlLabelList : SourceControlLabelList
    {
        public MercurialControlLabelList(MercurialControlItem item) : base(item)
        {
            var repository = item.MercurialImplementor.CreateRepository();
            var allTags = repository.Tags();

            foreach (var tag in allTags)
            {
                // "tip" is skipped because it is Mercurial's moving pointer to the newest
                // changeset, not a user-created tag.
                if (tag.Name == "tip") continue;

                // Quoting the tag name keeps names with spaces as one revision; First throws if
                // the log returns nothing.
                var changeset = item.MercurialImplementor.CreateRepository().Log(new global::Mercurial.LogCommand()
                                                   .WithAdditionalArgument($"-r \"{tag.Name}\"")
                                                   .WithDisplayRemoved()).First();

                Add(new MercurialControlLabel(tag, changeset));
            }
        }
    }
}
