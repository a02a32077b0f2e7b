/*
 * Defines three string constants whose values equal their names.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class SynonymOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
