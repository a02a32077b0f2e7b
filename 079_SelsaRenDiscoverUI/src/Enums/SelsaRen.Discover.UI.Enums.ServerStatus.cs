namespace SelsaRen.Discover.UI.Enums
{
	/// <summary>
	///  Specifies the server connection status
	/// </summary>
	public enum ServerStatus
	{
		/// <summary>
		/// Server is being connected
		/// </summary>
		Connecting,
		/// <summary>
		/// Server is currently connected
		/// </summary>
		Online,
		/// <summary>
		/// Server is currently disconnected
		/// </summary>
		Offline,
		/// <summary>
		/// Server is currently re-connected
		/// </summary>
		Refreshing,
		/// <summary>
		/// Login error occurred while connecting to server
		/// </summary>
		LoginError,
		/// <summary>
		/// Unknown status which may occur in extreme cases when some other error happened while connecting to server
		/// </summary>
		Unknown,
	}
}
