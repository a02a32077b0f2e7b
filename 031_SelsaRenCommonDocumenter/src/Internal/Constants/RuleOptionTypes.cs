/*
 * Defines three string constants whose values match their member names exactly.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class RuleOptionTypes
	{
		public const string Columns = "Columns";
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Properties = "Properties";
	}
}
