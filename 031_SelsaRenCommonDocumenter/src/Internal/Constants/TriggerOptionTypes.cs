/*
 * Holds four string constants, each one's value exactly matching its own name.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class TriggerOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string OptionsSection = "OptionsSection";
		public const string Properties = "Properties";
		public const string Type = "Type";
	}
}
