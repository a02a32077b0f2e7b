/*
 * Holds two string constants, each valued with exactly its name.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class PartitionFunctionOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Properties = "Properties";
	}
}
