namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Specifies that a class may be a subpart of commentable object (dropping and creating) by the 
	/// script generator
	/// </summary>
	public interface ICommentableSubObject : ICommentableObject
	{
		/// <summary>
		/// Gets the name of the parent object that the comment will include
		/// </summary>
		string CommentableParentName { get;}
	}	
}
