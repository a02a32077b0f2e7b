/*
 * Defines three string constants whose values match their member names character for character.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class CertificateOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
