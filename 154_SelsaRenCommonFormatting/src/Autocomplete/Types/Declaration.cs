using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	internal class Declaration
	{
		#region Fields

		protected string m_name;

		#endregion Fields

		/// <summary>
		/// Required by the new() constraint of DeclarationList, which builds search probes holding
		/// only a Location; Name stays null.
		/// </summary>
		public Declaration()
		{

		}

		#region Constructors

		/// <summary>
		/// Initialize new instance of <see cref="Declaration"/> class.
		/// </summary>
		internal Declaration(string name, Location location)
		{
			this.m_name = name;
			this.Location = location;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets declaration location
		/// </summary>
		public Location Location { get; set; }

		/// <summary>
		/// Gets declaration name
		/// </summary>
		public string Name { get { return this.m_name; } }

		#endregion Properties
	}
}
