/*
 * Holds a format string for sp_settriggerorder: {0} is the trigger name, {1} the order and {2} the
 * statement type.
 */
using SelsaRen.Common.Logging;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation.InstallationOperations
{
    public static class SharedCommands
    {
        public const string SET_TRIGGER_ORDER = @"EXEC sp_settriggerorder @triggername=N'{0}', @order=N'{1}', @stmttype=N'{2}'";
    }
}
