using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Implement class GoBlock collections.
    /// </summary>
    internal class GoBlockCollector :
        IEnumerable<GoBlock>
    {
        /// <summary>
        /// Internal Go blocks list.
        /// </summary>
        private readonly List<GoBlock> m_data = new List<GoBlock>();

        /// <summary>
        /// Constructs instance.
        /// </summary>
        internal GoBlockCollector()
        {
            // The list always starts with one block covering the whole text, from 0,0,0 to
            // int.MaxValue in every field, marked Modified, so lookups never hit an empty list.
            Clear();
        }

        /// <summary>
        /// Returns iterator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// An iterator that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A IEnumerator with GoBlock items.
        /// </returns>
        public IEnumerator<GoBlock> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        /// <summary>
        /// Mark as modified go block in which specified insert operation exists.
        /// </summary>
        /// <param name="location">Is inserted go location.</param>
        /// <returns>
        /// Return broken go block.
        /// </returns>
        internal KeyValuePair<GoBlock, GoBlock> AddGoLine(Location location)
        {
            var findBlock = new GoBlock(location, location);
            int index = m_data.BinarySearch(findBlock);

            if (index < 0)
            {
                // A negative BinarySearch result is the bitwise complement of the insertion index;
                // -index - 1 gives the same value as ~index.
                index = -index - 1;

                // When no block starts at the location, the block just before the insertion point
                // holds it. An index of 0 here would read m_data[-1] and throw, so a miss is
                // expected only after the first block, which starts at 0,0,0.
                GoBlock incorrectBlock = m_data[index - 1]; //previous block is incorrect
                // The new block takes over the tail of the old one, from the inserted location to
                // the old end, and keeps its status.
                findBlock = new GoBlock(location, incorrectBlock.EndLocation,
                    incorrectBlock.Status);
                // A fresh Location is used so the old block's end and the new block's begin do not
                // share one object that Change would move twice.
                incorrectBlock.EndLocation = new Location(location);
                m_data.Insert(index, findBlock); //Insert corrected block
                return new KeyValuePair<GoBlock, GoBlock>(incorrectBlock, findBlock);
            }
            // A block already starts exactly here, so nothing is split and the same block is
            // returned as both halves.
            return new KeyValuePair<GoBlock, GoBlock>(m_data[index], m_data[index]);
        }

        /// <summary>
        /// Clear Go block collection.
        /// </summary>
        internal void Clear()
        {
            m_data.Clear();
            m_data.Add(new GoBlock(
                new Location(0, 0, 0), new Location(int.MaxValue, int.MaxValue, int.MaxValue), GoBlockState.Modified));
        }

        /// <summary>
        /// Clone go block collection.
        /// </summary>
        /// <returns></returns>
        internal GoBlockCollector Clone()
        {
            var goBlockCollection = new GoBlockCollector();
            // The constructor seeded the whole-text block; it is removed so the copy holds exactly
            // the source blocks.
            goBlockCollection.m_data.Clear();
            foreach (var block in m_data)
            {
                // The locations are cloned because UpdatePosition changes them in place; shared
                // objects would move both collections.
                var newBlock = new GoBlock(
                    block.BeginLocation.Clone(), block.EndLocation.Clone(), block.Status);
                goBlockCollection.m_data.Add(newBlock);
            }

            return goBlockCollection;
        }

        /// <summary>
        /// Return State of blocks which is before location.
        /// </summary>
        /// <param name="location">Location in a text</param>
        /// <returns>
        /// Return Unmodified, if all is right. Return also Modified, if
        /// found Modified go block or Processed, if found Processed block.
        /// </returns>
        internal GoBlockState GetBlocksStatusBefore(Location location)
        {
            var stateBlocksBefore = GoBlockState.Unmodified;
            for (var i = 0; i < m_data.Count; ++i)
            {
                // This relies on GoBlockState being ordered Unmodified < Modified < Processed, so
                // the loop keeps the highest status seen.
                if (stateBlocksBefore < m_data[i].Status)
                {
                    stateBlocksBefore = m_data[i].Status;
                }
                // The block holding the location is counted too; the scan stops after it, so only
                // blocks up to and including it decide the result.
                if (location.CompareTo(m_data[i].EndLocation) <= 0)
                {
                    break;
                }
            }
            return stateBlocksBefore;
        }

        /// <summary>
        /// Finds the go block which includes specified location.
        /// </summary>
        /// <param name="location">Location in a text</param>
        /// <returns>Go block that contains location.</returns>
        internal GoBlock GetGoBlock(Location location)
        {
            var goBlock = new GoBlock(location, location);
            int index = m_data.BinarySearch(goBlock);

            //found independent block.
            if (index >= 0)
            {
                return m_data[index];
            }
            //location between blocks.
            index = ~index;
            // A location before the first block's begin falls back to index 0 rather than -1.
            if (index > 0)
            {
                --index;
            }
            return m_data[index];
        }

        /// <summary>
        /// Return first modified go block.
        /// </summary>
        /// <returns>
        /// A GoBlock item.
        /// </returns>
        internal GoBlock GetModifiedBlock()
        {
            foreach (var item in m_data)
            {
                if (item.Status == GoBlockState.Modified)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Process change operations with went text.
        /// </summary>
        /// <param name="range">Range contains went text with change operation.</param>
        /// <param name="beginUpdate">Fist location of section to be updated.</param>
        /// <param name="endUpdate">Last location of section to be updated.</param>
        internal void ProcessTextChange(TextRange range, out Location beginUpdate,
            out Location endUpdate)
        {
            beginUpdate = null;
            endUpdate = null;
            // Operation types other than Add and Remove leave both out locations null.
            switch (range.OperationType)
            {
                case Enum.OperationTypes.Add:
                    ProcessInsertAction(range, out beginUpdate, out endUpdate);
                    break;
                case Enum.OperationTypes.Remove:
                    ProcessDeleteText(range, out beginUpdate, out endUpdate);
                    break;
            }
        }

        /// <summary>
        /// Merge blocks from index1 to index2
        /// </summary>
        /// <param name="beginIndex">Index of first block.</param>
        /// <param name="endIndex">Index of second block.</param>
        private void MergeBlocks(int beginIndex, int endIndex)
        {
            for (int i = beginIndex; i <= endIndex; i++)
            {
                if (m_data[i].Status == GoBlockState.Processed)
                {
                    m_data[i].Status = GoBlockState.Modified;
                }
                if (i != beginIndex)
                {
                    // The merged block runs to the end of the last block in the range.
                    m_data[beginIndex].EndLocation = m_data[i].EndLocation;
                    if (m_data[i].Status == GoBlockState.Modified)
                    {
                        m_data[beginIndex].Status = GoBlockState.Modified;
                    }
                }
            }
            // Every removal is at beginIndex + 1, because each removal shifts the later blocks
            // down by one; running endIndex - beginIndex times removes exactly the merged range.
            for (int i = beginIndex + 1; i <= endIndex; ++i)
            {
                m_data.RemoveAt(beginIndex + 1);
            }
        }

        /// <summary>
        /// Mark blocks between begin and end index as modified.
        /// </summary>
        /// <param name="beginIndex">Index of first go block.</param>
        /// <param name="endIndex">Index of last block.</param>
        private void ModifiedBlock(int beginIndex, int endIndex)
        {
            for (int i = beginIndex; i <= endIndex; i++)
            {
                if (m_data[i].Status == GoBlockState.Processed)
                {
                    m_data[i].Status = GoBlockState.Modified;
                }
                // Every block in the range ends up Modified whatever its earlier status, so the
                // Processed check above changes nothing in the result.
                m_data[i].Status = GoBlockState.Modified;
            }
        }

        /// <summary>
        /// Process action of text Deleting.
        /// </summary>
        /// <param name="deletedTextRange">Range of deleted text.</param>
        /// <param name="startLocationNew">Location of first line of modified blocks.</param>
        /// <param name="endLocationNew">Location of last line of modified blocks.</param>
        private void ProcessDeleteText(TextRange deletedTextRange,
            out Location startLocationNew, out Location endLocationNew)
        {
            var findBlockBegin = new GoBlock(deletedTextRange.Start, deletedTextRange.Start);
            int indexFirst = m_data.BinarySearch(findBlockBegin);
            var findBlockEnd = new GoBlock(deletedTextRange.End, deletedTextRange.End);
            int indexLast = m_data.BinarySearch(findBlockEnd);
            if (indexFirst < 0)
            {
                // On a miss, ~index - 1 is the block that starts before the deletion start and so
                // holds it.
                indexFirst = ~indexFirst - 1;
            }
            else if (indexFirst > 0)
            {
                // On an exact hit the deletion starts at a block boundary, so the block before it
                // is merged in as well; its end touches the deleted text.
                --indexFirst;
            }

            if (indexLast < 0)
            {
                // The same rule puts the deletion end in the block that holds it.
                indexLast = ~indexLast - 1;
            }
            if (indexLast >= m_data.Count)
            {
                indexLast = m_data.Count - 1;
            }

            MergeBlocks(indexFirst, indexLast);
            // After the merge only one block covers the whole deleted range, so the last index
            // equals the first.
            indexLast = indexFirst;
            ModifiedBlock(indexFirst, indexLast);
            startLocationNew = new Location(m_data[indexFirst].BeginLocation);
            endLocationNew = new Location(m_data[indexLast].EndLocation);
            // Positions shift after the merge so that the merged block's end also moves by the
            // removed amount.
            UpdatePosition(indexFirst, deletedTextRange.Start, deletedTextRange);
        }

        /// <summary>
        /// Process action of text inserting.
        /// </summary>
        /// <param name="insertedTextRange">Range of inserted text.</param>
        /// <param name="startLocationNew">Location of first line of modified blocks.</param>
        /// <param name="endLocationNew">Location of last line of modified blocks.</param>
        private void ProcessInsertAction(TextRange insertedTextRange,
            out Location startLocationNew, out Location endLocationNew)
        {
            var findBlock = new GoBlock(insertedTextRange.Start, insertedTextRange.Start);
            int index = m_data.BinarySearch(findBlock);
            if (index < 0)
            {
                // The insertion falls inside a block, the one before the insertion point.
                index = ~index - 1;
            }
            else if (index > 0)
            {
                // An insert exactly at a block's begin may join it to the block before, so the two
                // are merged and both are re-highlighted.
                MergeBlocks(index - 1, index);
                --index;
            }

            int indexLast = index;
            ModifiedBlock(index, indexLast);
            startLocationNew = new Location(m_data[index].BeginLocation);
            endLocationNew = new Location(m_data[indexLast].EndLocation);
            UpdatePosition(index, insertedTextRange.Start, insertedTextRange);
        }

        /// <summary>
        /// Update position go blocks. If Position > BeginLocation then
        /// move to = ChangeCount.
        /// </summary>
        private void UpdatePosition(int beginIndex, Location beginLocation,
            TextRange textRange)
        {
            // The first block's begin (i == 0) stays at 0,0,0 and the last block's end stays at
            // the int.MaxValue sentinel; only locations at or after the change point move.
            for (int i = beginIndex; i < m_data.Count; ++i)
            {
                //Update position First location of go block.
                if (i > 0 && m_data[i].BeginLocation.CompareTo(beginLocation) >= 0)
                {
                    m_data[i].BeginLocation.Change(textRange);
                }
                //Update position Last location of go block.
                if (i != m_data.Count - 1
                    && m_data[i].EndLocation.CompareTo(beginLocation) >= 0)
                {
                    m_data[i].EndLocation.Change(textRange);
                }
            }
        }
    }
}
