/*
 * Holds six string constants, each value identical to its name; as const fields, their values are
 * fixed at compile time.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class FunctionOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string OptionsSection = "OptionsSection";
		public const string Parameters = "Parameters";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
		public const string Recordset = "Recordset";
	}
}
