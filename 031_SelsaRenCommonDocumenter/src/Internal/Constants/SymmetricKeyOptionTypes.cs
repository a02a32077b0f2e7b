/*
 * Groups three string constants, each valued with exactly its own name.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class SymmetricKeyOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
