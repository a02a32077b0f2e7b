/*
 * Defines three string constants whose values are spelled exactly like their member names.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class RemoteServiceBindingOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
