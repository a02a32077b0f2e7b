extern alias dmp;

using System.Collections.Generic;
using System.Linq;

using Dmp = dmp::DiffMatchPatch;

namespace SelsaRen.Common.MergeDiff.Algorithm
{
    /// <summary>
    /// Diff, match and patch operations on the project's Diff and Patch types, run by the DiffMatchPatch package.
    /// </summary>
    public class DiffMatchPatch
    {
        #region Fields

        private readonly Dmp.diff_match_patch m_dmp = new Dmp.diff_match_patch();

        #endregion

        #region Methods

        public List<Diff> DiffMain(string text1, string text2, bool checklines = true)
        {
            return m_dmp.diff_main(text1, text2, checklines).Select(ToDiff).ToList();
        }

        public void DiffCleanup(List<Diff> diffs, UI.Classes.Enums.DifferenceReaderCleanupMode mode)
        {
            if (mode == UI.Classes.Enums.DifferenceReaderCleanupMode.None)
            {
                return;
            }

            var dmpDiffs = diffs.Select(FromDiff).ToList();
            switch (mode)
            {
                case UI.Classes.Enums.DifferenceReaderCleanupMode.Efficiency:
                    m_dmp.diff_cleanupEfficiency(dmpDiffs);
                    break;
                case UI.Classes.Enums.DifferenceReaderCleanupMode.Semantic:
                    m_dmp.diff_cleanupSemantic(dmpDiffs);
                    break;
                case UI.Classes.Enums.DifferenceReaderCleanupMode.SemanticLossless:
                    m_dmp.diff_cleanupSemanticLossless(dmpDiffs);
                    break;
            }
            diffs.Clear();
            diffs.AddRange(dmpDiffs.Select(ToDiff));
        }

        public List<Patch> PatchMake(List<Diff> diffs)
        {
            return m_dmp.patch_make(diffs.Select(FromDiff).ToList()).Select(ToPatch).ToList();
        }

        public string PatchToText(List<Patch> patches)
        {
            return m_dmp.patch_toText(patches.Select(FromPatch).ToList());
        }

        public List<Patch> PatchFromText(string textline)
        {
            return m_dmp.patch_fromText(textline).Select(ToPatch).ToList();
        }

        public object[] PatchApply(List<Patch> patches, string text)
        {
            return m_dmp.patch_apply(patches.Select(FromPatch).ToList(), text);
        }

        private static Diff ToDiff(Dmp.Diff diff)
        {
            return new Diff((Operation)(int)diff.operation, diff.text);
        }

        private static Dmp.Diff FromDiff(Diff diff)
        {
            return new Dmp.Diff((Dmp.Operation)(int)diff.operation, diff.text);
        }

        private static Patch ToPatch(Dmp.Patch patch)
        {
            return new Patch
            {
                diffs = patch.diffs.Select(ToDiff).ToList(),
                start1 = patch.start1,
                start2 = patch.start2,
                length1 = patch.length1,
                length2 = patch.length2
            };
        }

        private static Dmp.Patch FromPatch(Patch patch)
        {
            return new Dmp.Patch
            {
                diffs = patch.diffs.Select(FromDiff).ToList(),
                start1 = patch.start1,
                start2 = patch.start2,
                length1 = patch.length1,
                length2 = patch.length2
            };
        }

        #endregion
    }
}
