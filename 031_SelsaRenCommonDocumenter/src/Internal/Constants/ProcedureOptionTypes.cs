/*
 * Holds five string constants whose values equal their names, fixed at compile time as const
 * fields.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class ProcedureOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string OptionsSection = "OptionsSection";
		public const string Parameters = "Parameters";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
