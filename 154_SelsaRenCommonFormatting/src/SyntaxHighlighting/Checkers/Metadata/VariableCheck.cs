using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
    /// <summary>
    ///     Check item for metadata for variable
    /// </summary>
    internal class VariableCheck : SyntaxErrorCheck
    {
        private readonly CheckerContext.Variable m_variable;

        public VariableCheck(CheckerContext.Variable variable, SyntaxError error, Location baseLocation)
            : base(error, baseLocation)
        {
            m_variable = variable;
        }

        /// <summary>
        ///     Checks we need check for tableVariableName in metadata helper sql objects
        /// </summary>
        /// <param name="metadataHelper">The metadata helper</param>
        /// <returns>True or false</returns>
        internal override bool NeedAddErrors(MetadataHelper metadataHelper)
        {
            // Errors are raised only when metadata has no table variable of that name.
            return metadataHelper.FindObject(new ObjectName(m_variable.Name),
                       Common.Refactoring.Enums.SqlTypes.TableVariable) == null;
        }
    }
}
