/*
 * Holds four string constants, each with a value that exactly matches its own name.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class SchemaOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Objects = "Objects";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
