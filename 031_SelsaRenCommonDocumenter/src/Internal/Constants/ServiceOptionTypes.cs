/*
 * Holds three string constants whose values match their member names exactly.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class ServiceOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
