namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Returns true when the two expressions are the same.
	/// </summary>
	public delegate bool CompareExpressions(string body1, string body2);
}
