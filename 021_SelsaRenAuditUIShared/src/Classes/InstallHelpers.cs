/*
 * Turns an install error code into text for the user: zero gives an empty string, known negative
 * codes give resource messages, -1 reads as unknown, and any other code as an internal error.
 */
using SelsaRen.Audit.UI.Shared.Properties;

namespace SelsaRen.Audit.UI.Shared.Classes
{
	public static class InstallHelpers
	{
		public static string ErrorCodeToMessage(int errorCode)
		{
			switch (errorCode)
			{
				case 0:
					return "";
				case -102:
				case -101:
					return GuiStrings.CommunicationError;
				case -103:
					return GuiStrings.CannotConnectToSqlServer;
				case -104:
					return GuiStrings.TempFolderInaccessible;
				case -1:
					return $"Unknown error {errorCode}";
				default:
					return $"Internal error {errorCode}";
			}
		}
	}
}
