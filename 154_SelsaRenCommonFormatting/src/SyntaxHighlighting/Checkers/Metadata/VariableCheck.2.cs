using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
	/// <summary>
	/// Represents Variable check.
	/// </summary>
	internal class VariableCheck : SyntaxErrorCheck
	{
		#region Fields

		private readonly CheckerContext.Variable m_variable;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="VariableCheck"/> class.
		/// </summary>
		/// <param name="variable">The variable should be checked.</param>
		/// <param name="error">The <see cref="SyntaxError"/></param>
		/// <param name="baseLocation">The base token position.</param>
		public VariableCheck(CheckerContext.Variable variable, SyntaxError error, Location baseLocation)
			: base(error, baseLocation)
		{
			m_variable = variable;
		}

		#endregion

		/// <summary>
		/// Checks for exist metadata for variable.
		/// </summary>
		/// <param name="metadataHelper">Instance of <see cref="MetadataHelper"/> which will be used for check.</param>
		/// <returns></returns>
		internal override bool NeedAddErrors(MetadataHelper metadataHelper)
		{
			// The error is raised when no table variable of that name is found in metadata.
			return metadataHelper.FindObject(new ObjectName(m_variable.Name), SqlTypes.TableVariable) == null;
		}
	}
}
