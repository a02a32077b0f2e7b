namespace SelsaRen.Comply.Shared
{
	/// <summary>
	/// Constants that are shared between the client and the API
	/// </summary>
	public class OperationConstants
	{ 
		/// <summary>
		/// Group title used for the menus that don't have any group.
		/// </summary>
		public const string Other_GroupTitle = "OTHER";
	}
}
