/*
 * Groups three string constants whose values are spelled exactly like their own names.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class AssemblyOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
