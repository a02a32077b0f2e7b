/*
 * A plain holder of four flags, all false until set, which DatabaseOptions reads and writes
 * through pass-through properties.
 */
namespace SelsaRen.Common.Documenter.Internal.Options
{
	internal class AdditionalGrouping2
	{
		public bool GroupFilegroup { get; set; }
		public bool GroupOwner { get; set; }
		public bool GroupPartitionScheme { get; set; }
		public bool ShowWordToc { get; set; }
	}
}
