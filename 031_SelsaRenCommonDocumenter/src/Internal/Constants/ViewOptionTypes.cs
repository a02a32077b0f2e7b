/*
 * Holds eleven alphabetically ordered string constants, each value identical to its name.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class ViewOptionTypes
	{
		public const string Columns = "Columns";
		/// <summary>
		/// The Explicit-prefixed keys are separate values from the plain Indexes, Statistics and
		/// Triggers keys; this set has no ExplicitRelationships entry.
		/// </summary>
		public const string ExplicitIndexes = "ExplicitIndexes";
		public const string ExplicitStatistics = "ExplicitStatistics";
		public const string ExplicitTriggers = "ExplicitTriggers";
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Indexes = "Indexes";
		public const string OptionsSection = "OptionsSection";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
		public const string Statistics = "Statistics";
		public const string Triggers = "Triggers";
	}
}
