/*
 * Groups three string constants, each value identical to its identifier.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class QueueOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Permissions = "Permissions";
		public const string Properties = "Properties";
	}
}
