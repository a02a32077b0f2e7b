/*
 * Pairs a list of merged lines with the panel side they belong to; both properties are plain
 * settable values.
 */
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    [Serializable]
    public class MergeBlock : IMergeBlock
    {
        public List<IMergedLineWrapper> Lines { get; set; }

        public PanelSides PanelSide { get; set; }
    }
}
