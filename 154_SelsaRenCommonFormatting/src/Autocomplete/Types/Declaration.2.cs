using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Provides getter and setter for everything related to declaration object
	/// </summary>
	internal class Declaration
	{
		/// <summary>
		/// Name of declaration object
		/// </summary>
		protected string m_name;

		/// <summary>
		/// Location of declaration object
		/// </summary>
		private Location m_location;

		/// <summary>
		/// Initialize instance of <see cref="Declaration"/>
		/// </summary>
		internal Declaration(string name, Location location)
		{
			m_name = name;
			// The location is stored by reference; DeclarationList later changes it in place.
			m_location = location;
		}

		/// <summary>
		/// Initialize instance of <see cref="Declaration"/>
		/// </summary>
		public Declaration()
		{
		}

		/// <summary>
		/// Gets the name of declaration
		/// </summary>
		public string Name
		{
			// Set only through the constructor or by subclasses via m_name; null for probe
			// instances.
			get { return m_name; }
		}

		/// <summary>
		/// Gets or sets the location of declaration
		/// </summary>
		public Location Location
		{
			get { return m_location; }
			set { m_location = value; }
		}
	}
}
