using SelsaRen.Common.Scripting;

namespace SelsaRen.DataDiff.Engine
{
	/// <summary>
	/// Specifies that a class may be commentable (dropping and creating) by the 
	/// script generator
	/// </summary>

	public interface ICommentableObject
	{
		/// <summary>
		/// Gets the name of the object that the comment will include
		/// </summary>
		/// <value>Commented object name.</value>
		string CommentableName { get; }

		/// <summary>
		/// Gets name of the Object's type
		/// </summary>
		/// <value>The name of the <see cref="Object"/>'s class.</value>
		string CommentableObjectClassName { get; }

        /// <summary>
        /// Generates a comment that will be rendered in the COMPARE script. 
        /// </summary>
        /// <param name="action">Specifies whether the DROP or CREATE comment should be written</param>
        /// <returns>Generated comment</returns>
		string Comment(ScriptActionType action);

        /// <summary>
        /// Gets an object's SQL create statement
        /// </summary>
        /// <param name="action">Specifies whether it should be generated a CREATE or a DROP script.</param>
        /// <returns>SQL script that represents the object</returns>
        string Print(ScriptActionType action);

		/// <summary>
		/// Gets short object's description
		/// </summary>
        /// <param name="action">Specifies whether the short description should be written for DROP or CREATE operation.</param>
        /// <returns>Object's short description.</returns>
        string Summary(ScriptActionType action);
	}
}
