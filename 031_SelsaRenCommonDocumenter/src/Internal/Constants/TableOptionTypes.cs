/*
 * Holds eighteen string constants in alphabetical order, each value identical to its name; as
 * const fields, their values are fixed at compile time.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class TableOptionTypes
	{
		public const string Checks = "Checks";
		public const string Collations = "Collations";
		public const string Columns = "Columns";
		public const string CreationOptions = "CreationOptions";
		/// <summary>
		/// The Explicit-prefixed keys are distinct strings from Indexes, Relationships, Statistics
		/// and Triggers, so each of these pairs has two separate values.
		/// </summary>
		public const string ExplicitIndexes = "ExplicitIndexes";
		public const string ExplicitRelationships = "ExplicitRelationships";
		public const string ExplicitStatistics = "ExplicitStatistics";
		public const string ExplicitTriggers = "ExplicitTriggers";
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Identity = "Identity";
		public const string Indexes = "Indexes";
		public const string OptionsSection = "OptionsSection";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
		public const string Relationships = "Relationships";
		public const string StatisticalDataAnalysis = "StatisticalDataAnalysis";
		public const string Statistics = "Statistics";
		public const string Triggers = "Triggers";
	}
}
