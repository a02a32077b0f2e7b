namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// A content view that reloads itself when it is shown or its object changes, with no refresh asked for.
	/// </summary>
	public interface IAutoRefreshableControl : IRefreshableControl
	{
	}
}
