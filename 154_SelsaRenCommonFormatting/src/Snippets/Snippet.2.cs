namespace SelsaRen.Common.Formatting.Snippets
{
	/// <summary>
	/// Class used to represent the snippet
	/// </summary>
	public class Snippet
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Snippet"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="description">The description.</param>
		/// <param name="text">The text.</param>
		public Snippet(string name, string description, string text)
		{
			this.Name = name;
			this.Description = description;
			this.Text = text;
		}

		/// <summary>
		/// Initializes a new empty instance of the <see cref="Snippet"/> class.
		/// </summary>
		public Snippet()
		{ }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text
		{
			get;
			set;
		}

	}
}
