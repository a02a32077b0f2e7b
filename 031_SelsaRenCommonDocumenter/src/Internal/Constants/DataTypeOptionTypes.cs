/*
 * Holds three string constants whose values are spelled exactly like their names.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class DataTypeOptionTypes
	{
		public const string Columns = "Columns";
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Properties = "Properties";
	}
}
