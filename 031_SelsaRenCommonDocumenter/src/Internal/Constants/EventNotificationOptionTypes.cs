/*
 * Holds two string constants, each value identical to its name.
 */
namespace SelsaRen.Common.Documenter.Internal.Constants
{
	internal class EventNotificationOptionTypes
	{
		public const string ExtendedProperties = "ExtendedProperties";
		public const string Properties = "Properties";
	}
}
