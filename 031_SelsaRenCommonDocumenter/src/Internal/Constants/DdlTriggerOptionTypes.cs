/*
 * Defines three string constants, each one's value identical to its identifier.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class DdlTriggerOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string OptionsSection = "OptionsSection";
		public const string Properties = "Properties";
	}
}
