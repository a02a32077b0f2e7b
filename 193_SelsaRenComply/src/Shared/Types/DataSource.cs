using System;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Types
{
	/// <summary>
	/// The data source.
	/// </summary>
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class DataSource
	{
		/// <summary>
		/// The name of the Current CRD data source. This string is used
		/// to copy current CRD data source connection to other configuration
		/// objects.
		/// </summary>
		public const string CURRENT_CRD_NAME = "Current CRD";

		/// <summary>
		/// Gets or sets the Id of the datasource.
		/// </summary>
		/// <value>
		/// The Id of the datasource.
		/// </value>
		[Obfuscation(Exclude = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Gets or sets the name of the datasource.
		/// </summary>
		/// <value>
		/// The name of the datasource.
		/// </value>
		[Obfuscation(Exclude = true)]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the connection string of the datasource.
		/// </summary>
		/// <value>
		/// The connection string of the datasource.
		/// </value>
		[Obfuscation(Exclude = true)]
		public string ConnectionString { get; set; }
	} // class DataSource
}
