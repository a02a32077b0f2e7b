/*
 * Defines the internal names of element categories: connection managers, event handlers,
 * executables, log providers, precedence constraints and variables.
 */
namespace SelsaRen.Common.SsisLoader
{
    public class ElementType
    {
        #region Fields

        internal const string ConnectionManager = "Connections";
        internal const string EventHandler = "EventHandler";
        internal const string Executable = "Executables";
        internal const string LogProvider = "LogProviders";
        internal const string PrecedenceConstraint = "PrecedenceConstraint";
        internal const string Variable = "Variables";
        #endregion
    }
}
