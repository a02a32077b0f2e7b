namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
	/// <summary>
	/// Parent class of an event notification, as the catalog numbers it.
	/// </summary>
	internal static class NotificationType
	{
		internal const int Database = 0;
		internal const int Object = 1;
	}
}
