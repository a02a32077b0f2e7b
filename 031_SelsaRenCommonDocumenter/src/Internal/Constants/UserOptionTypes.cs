/*
 * Defines six string constants whose values equal their names, fixed at compile time as const
 * fields.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class UserOptionTypes
	{
		public const string DbPermissions = "DbPermissions";
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Objects = "Objects";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
		public const string Roles = "Roles";
	}
}
