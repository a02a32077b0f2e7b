using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Represents dml trigger check.
	/// </summary>
	/// <remarks>Generates an error when the trigger schema differs from the schema of its table.</remarks>
	internal class DmlTriggerCheck : SyntaxErrorCheck
	{
		/// <summary>
		/// Name of dml trigger.
		/// </summary>
		private readonly ObjectName m_triggerName;

		/// <summary>
		/// Name of table to be checked.
		/// </summary>
		private readonly ObjectName m_parentName;

		/// <summary>
		/// Initializes a new instance of the <see cref="DmlTriggerCheck"/> class.
		/// </summary>
		/// <param name="error">Error to be generated</param>
		/// <param name="baseLocation">Base location on which error position will be calculated.</param>
		/// <param name="triggerName">Name of dml trigger.</param>
		/// <param name="parentName">Name of table to be checked.</param>
		public DmlTriggerCheck(SyntaxError error, Location baseLocation, ObjectName triggerName, ObjectName parentName)
			: base(error, baseLocation)
		{
			m_triggerName = triggerName;
			m_parentName = parentName;
		}

		/// <summary>
		/// Checks whether error should be generated or not.
		/// </summary>
		/// <param name="metadataHelper"><see cref="MetadataHelper"/> which should be used to get metadata.</param>
		/// <returns>True if error should be generated.</returns>
		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			// The error is raised when the trigger and table schemas differ; schema names are
			// compared with the helper's comparer.
			return !metadataHelper.EqualsString(m_triggerName.SchemaName, m_parentName.SchemaName);
		}
	}
}
