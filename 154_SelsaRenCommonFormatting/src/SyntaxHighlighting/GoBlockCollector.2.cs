/*
 * Keeps an ordered list of GoBlock spans that together cover the script, splits them at GO lines,
 * and tracks which spans text edits have invalidated. A new or cleared collector holds one
 * Modified block from (0,0,0) to int.MaxValue on every field. ProcessTextChange merges the blocks
 * an edit touches, marks the result Modified, reports its range and then shifts stored locations
 * past the edit. Lookups rely on BinarySearch using GoBlock's own ordering.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Enum;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
	internal class GoBlockCollector : IEnumerable<GoBlock>
	{
		private readonly List<GoBlock> m_data = new List<GoBlock>();

		internal GoBlockCollector()
		{
			Clear();
		}

		internal void Clear()
		{
			m_data.Clear();
			m_data.Add(new GoBlock(new Location(0, 0, 0),
				new Location(int.MaxValue, int.MaxValue, int.MaxValue),
				GoBlockState.Modified));
		}

		/// <summary>
		/// Walks blocks from the start, keeping the numerically largest status, and stops after the
		/// first block whose end is at or after location, so every block up to and including the
		/// one holding location counts.
		/// </summary>
		internal GoBlockState GetBlocksStatusBefore(Location location)
		{
			GoBlockState status = GoBlockState.Unmodified;

			foreach (GoBlock goBlock in m_data)
			{
				if ((int)status < (int)goBlock.Status)
				{
					status = goBlock.Status;
				}

				if (location.CompareTo(goBlock.EndLocation) <= 0)
				{
					break;
				}
			}
			return status;
		}

		internal GoBlock GetGoBlock(Location location)
		{
			var searchObject = new GoBlock(location, location);

			int index = m_data.BinarySearch(searchObject);
			if (index >= 0)
			{
				return m_data[index];
			}

			// With no exact match the complement gives the insertion point, and the block before
			// it is taken, falling back to the first block.
			index = ~index;
			if (index > 0)
			{
				--index;
			}

			return m_data[index];
		}

		internal KeyValuePair<GoBlock, GoBlock> AddGoLine(Location location)
		{
			var searchObject = new GoBlock(location, location);

			int index = m_data.BinarySearch(searchObject);
			if (index < 0)
			{
				index = ~index;

				// Splits the block before the insertion point: the new block runs from location to
				// that block's old end and inherits its status, and the old block now ends at a
				// copy of location. A location that already matches a block returns that block as
				// both halves.
				GoBlock prevGoBlock = m_data[index - 1];
				var curGoBlock = new GoBlock(location,
					prevGoBlock.EndLocation, prevGoBlock.Status);
				prevGoBlock.EndLocation = new Location(location);
				m_data.Insert(index, curGoBlock);

				return new KeyValuePair<GoBlock, GoBlock>(prevGoBlock, curGoBlock);
			}
			return new KeyValuePair<GoBlock, GoBlock>(m_data[index], m_data[index]);
		}

		internal void ProcessTextChange(TextRange range,
			out Location beginUpdate,
			out Location endUpdate)
		{
			beginUpdate = null;
			endUpdate = null;
		    switch (range.OperationType)
			{
				case OperationTypes.Add:
					ProcessInsertAction(range, out beginUpdate, out endUpdate);
					break;
				case OperationTypes.Remove:
					ProcessDeleteText(range, out beginUpdate, out endUpdate);
					break;
				default:
					break;
			}
		}

		internal GoBlock GetModifiedBlock()
		{
			foreach (GoBlock golock in m_data)
			{
				if (golock.Status == GoBlockState.Modified)
				{
					return golock;
				}
			}

			return null;
		}

		private void ProcessInsertAction(TextRange insertedTextRange,
			out Location startLocationNew, out Location endLocationNew)
		{
			var searchObject = new GoBlock(insertedTextRange.Start,
				insertedTextRange.Start);

			int startIndex = m_data.BinarySearch(searchObject);
			if (startIndex < 0)
			{
				startIndex = ~startIndex - 1;
			}
			else if (startIndex > 0)
			{
				// An insertion exactly on a block boundary also invalidates the preceding block,
				// so the two are merged.
				MergeBlocks(startIndex - 1, startIndex);
				--startIndex;
			}

			int endIndex = startIndex;
			ModifiedBlock(startIndex, endIndex);

			// The returned range is copied before UpdatePosition, so it is in coordinates from
			// before the edit.
			startLocationNew = new Location(m_data[startIndex].BeginLocation);
			endLocationNew = new Location(m_data[endIndex].EndLocation);

			UpdatePosition(startIndex, insertedTextRange.Start, insertedTextRange);
		}

		private void ProcessDeleteText(TextRange deletedTextRange,
			out Location startLocationNew, out Location endLocationNew)
		{
			var beginIndexDummy = new GoBlock(deletedTextRange.Start,
			    deletedTextRange.Start);

			int beginIndex = m_data.BinarySearch(beginIndexDummy);

			var endIndexDummy = new GoBlock(deletedTextRange.End,
				deletedTextRange.End);

			int endIndex = m_data.BinarySearch(endIndexDummy);

			if (beginIndex < 0)
			{
				beginIndex = ~beginIndex - 1;
			}
			else if (beginIndex > 0)
			{
				--beginIndex;
			}

			if (endIndex < 0)
			{
				endIndex = ~endIndex - 1;
			}

			if (endIndex >= m_data.Count)
			{
				endIndex = m_data.Count - 1;
			}


			// Every block from the one holding the start of the deletion to the one holding its
			// end collapses into one.
			MergeBlocks(beginIndex, endIndex);

			endIndex = beginIndex;
			ModifiedBlock(beginIndex, endIndex);

			startLocationNew = new Location(m_data[beginIndex].BeginLocation);
			endLocationNew = new Location(m_data[endIndex].EndLocation);
			UpdatePosition(beginIndex, deletedTextRange.Start, deletedTextRange);
		}

		private void MergeBlocks(int beginIndex, int endIndex)
		{
			for (int i = beginIndex; i <= endIndex; ++i)
			{
				if (m_data[i].Status == GoBlockState.Processed)
				{
					m_data[i].Status = GoBlockState.Modified;
				}

				if (i != beginIndex)
				{
					m_data[beginIndex].EndLocation = m_data[i].EndLocation;
					if (m_data[i].Status == GoBlockState.Modified)
					{
						m_data[beginIndex].Status = GoBlockState.Modified;
					}
				}
			}

			for (int i = beginIndex + 1; i <= endIndex; ++i)
			{
				// Each RemoveAt shifts the later blocks down, so the same index is removed
				// endIndex - beginIndex times; merging indexes 1 to 3 removes index 2 twice.
				m_data.RemoveAt(beginIndex + 1);
			}
		}

        private void UpdatePosition(int beginIndex, Location beginLocation, TextRange textRange)
		{
			for (int i = beginIndex; i < m_data.Count; ++i)
			{
				// The first block's begin and the last block's end are never shifted, keeping the
				// list anchored at both ends of the text.
				if (i > 0 && m_data[i].BeginLocation.CompareTo(beginLocation) >= 0)
				{
				    m_data[i].BeginLocation.Change(textRange);
				}
				if (i != m_data.Count - 1 &&
					m_data[i].EndLocation.CompareTo(beginLocation) >= 0)
				{
                    m_data[i].EndLocation.Change(textRange);
				}
			}
		}

		private void ModifiedBlock(int beginIndex, int endIndex)
		{
			for (int i = beginIndex; i <= endIndex; ++i)
			{
				if (m_data[i].Status == GoBlockState.Processed)
				{
					m_data[i].Status = GoBlockState.Modified;
				}

				m_data[i].Status = GoBlockState.Modified;
			}
		}

		public IEnumerator<GoBlock> GetEnumerator()
		{
			return m_data.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		internal GoBlockCollector Clone()
		{
			// The constructor adds the default block, so the list is emptied before each block's
			// locations are deep-copied.
			var res = new GoBlockCollector();
			res.m_data.Clear();
			foreach (GoBlock goBlock in m_data)
			{
				var newBlock = new GoBlock(goBlock.BeginLocation.Clone(),
					goBlock.EndLocation.Clone(), goBlock.Status);
				res.m_data.Add(newBlock);
			}
			return res;
		}
	}
}
