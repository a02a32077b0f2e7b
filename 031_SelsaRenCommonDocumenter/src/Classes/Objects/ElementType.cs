/*
 * Holds string constants that name element kinds: connections, event handlers, executables, log
 * providers, precedence constraints and variables.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public sealed class ElementType
    {
        #region Constants
        public const string CONNECTION_MANAGER = "Connections";
        public const string EVENT_HANDLER = "EventHandler";
        public const string EXECUTABLE = "Executables";
        public const string LOG_PROVIDER = "LogProviders";
        public const string PRECEDENCE_CONSTRAINT = "PrecedenceConstraint";
        public const string VARIABLE = "Variables";
        #endregion
    }
}
