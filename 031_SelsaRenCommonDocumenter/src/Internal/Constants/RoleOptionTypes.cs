/*
 * Holds five string constants whose values equal their own names, fixed at compile time as const
 * fields.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class RoleOptionTypes
	{
		public const string DbPermissions = "DbPermissions";
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
		public const string Users = "Users";
	}
}
