using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using static SelsaRen.Common.MergeDiff.UI.Classes.Elements;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Used to execute a Use from Left/Right Text Side command
    /// </summary>
    internal abstract class UseLineSideBaseCommandType : UndoableDelegateCommand
    {
        /// <summary>
        /// Holds the original panel side of each line moved into the middle block, in line order,
        /// so undo can restore them one by one.
        /// </summary>
        private List<PanelSides> m_panelSidesBuffer = new List<PanelSides>();
        private List<IMergeBlock> m_mergedBlocks;
        private List<CombinedMergeBlock> m_overlappingBlocks;
        private PanelSides m_panelSide;
        private int m_smallArrowButtLine;
        private int m_selectionStartLine;
        private int m_selectionEndLine;
        private int m_nrOfUpdatedLines;

        /// <summary>
        /// Pairs a merge block with its position in the merged block list, so the split blocks can
        /// be inserted back at the same place.
        /// </summary>
        private class CombinedMergeBlock
        {
            public IMergeBlock block;
            public int index;
        }

        public UseLineSideBaseCommandType()
        {
        }

        public UseLineSideBaseCommandType(PanelSides panelSide)
        {
            m_panelSide = panelSide;
        }

        /// <summary>
        /// Check if Use Left/Right Text Side can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        protected override bool canExecute(object parameter)
        {
            try
            {
                // Only fills the overlap list when it is empty, so the blocks found here are
                // reused by execute and undo.
                GetMergeBlock();
                // With no selected line inside any merge block there is nothing to split, so the
                // command stays disabled.
                if (m_overlappingBlocks == null || m_overlappingBlocks.Count == 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (InvalidCastException invalidCastException)
            {
                Logger.Error($"Invalid cast {invalidCastException}");
                return false;
            }
            catch (NullReferenceException nullReferenceException)
            {
                Logger.Error($"Null pointer {nullReferenceException}");
                return false;
            }
        }

        /// <summary>
        /// Check if Use Left/Right Text Side can be undone
        /// </summary>
        /// <returns></returns>
        protected override bool canUndo()
        {
            return m_panelSidesBuffer.Count > 0;
        }

        /// <summary>
        /// Execute Use Left/Right Text Side command
        /// </summary>
        /// <param name="parameter"></param>
        protected override void execute(object parameter)
        {
            base.execute(parameter);
            // The parameter must be a boxed int holding the line of the clicked arrow button;
            // anything else throws here.
            m_smallArrowButtLine = (int)parameter;
            // Empty parts are dropped, so the list may hold one, two or three blocks depending on
            // where the arrow line and selection end fall.
            m_mergedBlocks = splitOverlappingBlocks(m_overlappingBlocks).Where(m => m.Lines.Count > 0).ToList();

            foreach (var item in m_overlappingBlocks)
            {
                MergedTextUI.MergeBlocks.Remove(item.block);
            }

            // The new blocks take the place of the first removed block; this relies on the
            // overlapping blocks being adjacent in the list.
            MergedTextUI.MergeBlocks.InsertRange(m_overlappingBlocks[0].index, m_mergedBlocks);
            updateLinesAndButtons();
        }

        /// <summary>
        /// Undo Use Left/Right Text Side command
        /// </summary>
        protected override void undo()
        {
            base.undo();
            int i = 0;
            // Picks the block that received the new panel side: the one whose first line lies
            // between the arrow line and the selection end.
            int itemIndex = m_mergedBlocks.FindIndex(b => b.Lines[0].Index >= m_smallArrowButtLine && b.Lines[0].Index <= m_selectionEndLine);

            // Removes exactly the blocks execute inserted, starting at the same index.
            MergedTextUI.MergeBlocks.RemoveRange(m_overlappingBlocks[0].index, m_mergedBlocks.Count);
            // The counter walks the buffer in the same order the snapshot was taken in
            // splitOverlappingBlocks.
            m_mergedBlocks[itemIndex].Lines.ForEach(l => l.PanelSide = m_panelSidesBuffer[i++]);

            MergedTextUI.MergeBlocks.InsertRange(m_overlappingBlocks[0].index, m_overlappingBlocks.Select(o => o.block));
            updateLinesAndButtons();
        }

        /// <summary>
        /// Get selected from result area merge blocks
        /// </summary>
        private void GetMergeBlock()
        {
            if (m_overlappingBlocks == null || m_overlappingBlocks.Count == 0)
            {
                //Get merge block based on selection 
                m_selectionStartLine = MergedTextViewerUI.SelectionLineStart;
                m_selectionEndLine = MergedTextViewerUI.SelectionLineEnd;
                // Inclusive range, e.g. a selection from line 4 to line 6 gives 3 lines.
                m_nrOfUpdatedLines = m_selectionEndLine - m_selectionStartLine + 1;

                List<CombinedMergeBlock> overlaping = MergedTextUI.MergeBlocks.Select((b, i) => new CombinedMergeBlock() { block = b, index = i }).Where(m =>
                {
                    // A block overlaps when it starts at or before the selection end and does not
                    // end before the selection start.
                    return
                    m.block.Lines[0].Index <= m_selectionEndLine && !
                    (m.block.Lines[m.block.Lines.Count - 1].Index < m_selectionStartLine);
                }).ToList();
                m_overlappingBlocks = overlaping;

            }
        }


        /// <summary>
        /// Split selected blocks
        /// </summary>
        /// <param name="m_overlappingBlockslock"></param>
        /// <returns></returns>
        private List<IMergeBlock> splitOverlappingBlocks(List<CombinedMergeBlock> m_overlappingBlockslock)
        {
            var newMergeBlocks = new Utils.ObservableList<IMergeBlock>(3)
            {
                new MergeBlock()
                {
                    // Lines before the arrow line keep the side of the first overlapping block.
                    Lines = m_overlappingBlocks.SelectMany(m => m.block.Lines).ToList().Where(l => l.Index < m_smallArrowButtLine).ToList(),
                    PanelSide = m_overlappingBlocks[0].block.PanelSide
                },
                new MergeBlock()
                {
                    Lines = m_overlappingBlocks.SelectMany(m => m.block.Lines).ToList().Where(l => l.Index >= m_smallArrowButtLine && !(l.Index > m_selectionEndLine)).ToList(),
                    PanelSide = m_panelSide
                },
                new MergeBlock()
                {
                    Lines = m_overlappingBlocks.SelectMany(m => m.block.Lines).ToList().Where(l => l.Index > m_selectionEndLine).ToList(),
                    PanelSide = m_overlappingBlocks[m_overlappingBlocks.Count - 1].block.PanelSide
                }
            };

            //Take a snapshot of current IMergedLineWrapper[] PanelSide property
            newMergeBlocks[1].Lines.ForEach(s => m_panelSidesBuffer.Add(s.PanelSide));

            //Update IMergedLineWrapper[] PanelSide in newly created merge blocks
            newMergeBlocks[1].Lines.ForEach(l => l.PanelSide = m_panelSide);

            return newMergeBlocks;
        }

        /// <summary>
        /// Update the changed lines and focus the editor
        /// </summary>
        private void updateLinesAndButtons()
        {
            MergedTextUI.TextViewer.UpdateLines(m_selectionStartLine, m_nrOfUpdatedLines);
            MergedTextUI.TextViewer.ScintillaCtrl.Focus();
        }
    }
}
