/*
 * Wraps a pair of aligned left and right lines plus an optional user-edited line, and answers
 * text, null-ness, differences and diff level from whichever one PanelSide selects. Setting Text
 * creates or clears the user line, and it moves the selection to Output when the new text differs
 * from what was shown, so later reads of Text, IsNullLine and DiffLevel follow the edit. Index
 * writes go to both wrapped lines, while reads come from the right one.
 */
using System;
using System.Collections.Generic;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	[Serializable]
	public class MergedLineWrapper : IMergedLineWrapper
	{
		/// <summary>
		/// Starts as a null line, so Output reads give empty text until Text is set to a non-null
		/// value.
		/// </summary>
		public ILineWrapper UserLine { get; private set; } = new NullLineWrapper();

		public MergedLineWrapper(ILineWrapper leftLine, ILineWrapper rightLine, PanelSides panelSide = PanelSides.Right)
		{
			LeftLine = leftLine;
			RightLine = rightLine;
			PanelSide = panelSide;
		}

		private DifferenceType m_diff;
		/// <summary>
		/// Difference type 
		/// </summary>
		public DifferenceType Diff
		{
			get { return m_diff; }
			set { m_diff = value; }
		}

		public bool IsConflict
		{
			get { return m_diff == DifferenceType.MODIFIED; }
		}

		public void AddValidDifference(IDifference diff)
		{
			throw new NotImplementedException();
		}

		private List<IDifference> m_differences = new List<IDifference>();
		public List<IDifference> Differences
		{
			// The Left side reads the left line's own list, and every other side, Output included,
			// reads the right line's list.
			get => PanelSide == PanelSides.Left ? LeftLine.Differences : RightLine.Differences;
			set
			{
				if (m_differences == null)
				{
					m_differences = new List<IDifference>();
				}
				m_differences.Clear();
				m_differences.AddRange(value);
			}
		}

		public int Index
		{
			get { return RightLine.Index; }
			set
			{
				RightLine.Index = value;
				LeftLine.Index = value;
			}
		}

		public bool IsNullLine
		{
			get
			{
				switch (PanelSide)
				{
					case PanelSides.Left:
						return LeftLine.IsNullLine;

					case PanelSides.Right:
						return RightLine.IsNullLine;

					case PanelSides.Output:
						return UserLine.IsNullLine;

					case PanelSides.NotSet:
						return false;

					default:
						return false;
				}
			}
		}

		private int m_RawIndex = -1;
		public int RawIndex
		{
			get { return m_RawIndex; }
			set { m_RawIndex = value; }
		}

		public string Text
		{
			get
			{
				switch (PanelSide)
				{
					case PanelSides.Left:
						return LeftLine.Text;

					case PanelSides.Right:
						return RightLine.Text;

					case PanelSides.Output:
						return UserLine.Text;

					default:
						return string.Empty;
				}
			}
			set
			{
				if (value == null)
				{
					UserLine = new NullLineWrapper();
				}
				else if (UserLine is NullLineWrapper)
				{
					UserLine = new LineWrapper();
				}
				UserLine.Text = value;

				// The comparison runs after UserLine is updated: with PanelSide Left and LeftLine
				// text "a", setting "b" switches to Output, while setting "a" keeps Left.
				if (value != Text)
				{
					PanelSide = PanelSides.Output;
				}
			}
		}

		public DiffLevels DiffLevel
		{
			get
			{
				// Merged is combined with one side flag, and Left and Right also gain Modified
				// when neither wrapped line is a null line; e.g. Right with both lines real yields
				// Merged, Added and Modified.
				var result = DiffLevels.Merged;

				if (IsEqualLine)
					return DiffLevels.Equal;

				if (PanelSide == PanelSides.Left)
				{
					result |= DiffLevels.Deleted;
				}
				else if (PanelSide == PanelSides.Right)
				{
					result |= DiffLevels.Added;
				}
				else if (PanelSide == PanelSides.Output)
				{
					result |= DiffLevels.ModifiedByUser;
					return result;
				}
				else if (PanelSide == PanelSides.NotSet)
				{
					result |= DiffLevels.Modified;
					return result;
				}


				if (!LeftLine.IsNullLine && !RightLine.IsNullLine)
				{
					result |= DiffLevels.Modified;
				}


				return result;
			}
		}

		public bool IsEqualLine => PanelSide != PanelSides.Output && LeftLine.Equals(RightLine);

		public ILineWrapper LeftLine { get; }

		public PanelSides PanelSide { get; set; }

		public ILineWrapper RightLine { get; }

		public override string ToString()
		{
			return $"{Index} {Text} {PanelSide}";
		}
	}
}
