/*
 * Groups the enums the merge UI uses for panel sides, difference severity, cleanup modes and merge
 * tools.
 */
namespace SelsaRen.Common.MergeDiff.UI.Classes
{
	public static class Enums
	{
		public enum PanelSides
		{
			NotSet,
			Left,
			Right,
			Output
		}

		/// <summary>
		/// Left and Right variants are their base level plus 1 or 2, so ImportantDiffRight is 8 + 2
		/// = 10; Added onward are separate powers of two.
		/// </summary>
		public enum DiffLevels
		{
			Equal = 0,
			UnimportantDiff = 4,
			UnimportantDiffLeft = 5,
			UnimportantDiffRight = 6,
			ImportantDiff = 8,
			ImportantDiffLeft = 9,
			ImportantDiffRight = 10,
			Added = 16,
			Deleted = 32,
			Modified = 64,
			Merged = 128,
			ModifiedByUser = 256
		}

		public enum DifferenceReaderCleanupMode
		{
			None,
			Efficiency,
			Semantic,
			SemanticLossless
		};

		public enum MergeTool
		{
			Integrated,
			BeyComp,
			ExamDiff,
			KDiff
		}
	}
}
