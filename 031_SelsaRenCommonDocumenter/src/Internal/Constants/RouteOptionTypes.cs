/*
 * Groups three string constants, each one's value identical to its name.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class RouteOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
