/*
 * Defines two string constants whose values equal their own names.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class PartitionSchemeOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Properties = "Properties";
	}
}
