/*
 * Defines the task objects queued to a highlighter tab's background worker. The base class carries
 * only the action kind, and the subclasses add a connection string, a scripting object, or a
 * begin/end location pair. Both connection subclasses report the same ChangeConnection kind, so
 * the consumer must tell them apart by type test rather than by ActionType.
 */
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    internal class HighlighterTabAction
    {
        internal HighlighterTabAction(HighlighterTabActionType actionType)
        {
            ActionType = actionType;
        }

        public HighlighterTabActionType ActionType { get; }
    }

    internal class HighlighterTabChangeConnectionStringAction : HighlighterTabAction
    {
        public HighlighterTabChangeConnectionStringAction(string connectionString)
            : base(HighlighterTabActionType.ChangeConnection)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }
    }

    /// <summary>
    /// Shares the ChangeConnection kind with the string variant, and
    /// SyntaxHighlighterTab.ProcessWork tests for this type first.
    /// </summary>
    internal class HighlighterTabChangeConnectionAction : HighlighterTabAction
    {
        public HighlighterTabChangeConnectionAction(IScripting scripting)
            : base(HighlighterTabActionType.ChangeConnection)
        {
            Scripting = scripting;
        }

        public IScripting Scripting { get; }
    }

    internal class HighlighterTabChangeVisibleRangeAction : HighlighterTabAction
    {
        /// <summary>
        /// Both locations are passed to SyntaxHighlighter.ChangeVisibleRange in this order, without
        /// any check or reordering.
        /// </summary>
        public HighlighterTabChangeVisibleRangeAction(Location beginLocation, Location endLocation)
            : base(HighlighterTabActionType.ChangeVisibleRange)
        {
            BeginLocation = beginLocation;
            EndLocation = endLocation;
        }

        public Location BeginLocation { get; }

        public Location EndLocation { get; }
    }
}
