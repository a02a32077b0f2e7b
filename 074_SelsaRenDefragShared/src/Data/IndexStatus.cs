/*
 * Index states; Fragmented's explicit 8 matches its position, so later values continue at 9.
 */
namespace SelsaRen.Defrag.Shared.Data
{
	public enum IndexStatus
	{
		Ready,
		Analyzing,
		Reorganizing,
		Rebuilding,
		RebuildingOnline,
		DeleteDuplicate,
		IndexRebuildWithFillFactor,
		IndexRebuildOnlineWithFillFactor,
		Fragmented = 8,
		Corrupted,
		TimeOut,
		Completed
	}
}
