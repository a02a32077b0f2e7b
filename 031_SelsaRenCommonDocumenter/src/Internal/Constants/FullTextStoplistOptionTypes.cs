/*
 * Groups three string constants, each one's value identical to its identifier.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class FullTextStoplistOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
