using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Represents column definition check.
	/// </summary>
	/// <remarks>Used to skip error generation for timestamp columns.</remarks>
	internal class ColumnDefinitionCheck : SyntaxErrorCheck
	{
		/// <summary>
		/// Name of table column.
		/// </summary>
		private readonly ObjectName m_columnName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnDefinitionCheck"/> class.
		/// </summary>
		/// <param name="error">Error to be generated</param>
		/// <param name="baseLocation">Base location on which error position will be calculated.</param>
		/// <param name="columnName">Name of column to be checked.</param>
		public ColumnDefinitionCheck(SyntaxError error, Location baseLocation, ObjectName columnName)
			: base(error, baseLocation)
		{
			m_columnName = columnName;
		}

		/// <summary>
		/// Checks whether error should be generated or not.
		/// </summary>
		/// <param name="metadataHelper"><see cref="MetadataHelper"/> which should be used to get metadata.</param>
		/// <returns>True if error should be generated.</returns>
		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			// A column named timestamp raises no error; the match uses the metadata helper's
			// string comparison.
			return !metadataHelper.EqualsString(m_columnName.Name, "timestamp");
		}
	}
}
