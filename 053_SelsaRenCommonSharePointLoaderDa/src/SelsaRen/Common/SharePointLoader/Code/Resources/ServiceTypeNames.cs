/*
 * Holds one service type name constant, a display-style string containing a space.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
	public static class ServiceTypeNames
	{
        public const string CentralAdministration = "Central Administration";
	}
}
