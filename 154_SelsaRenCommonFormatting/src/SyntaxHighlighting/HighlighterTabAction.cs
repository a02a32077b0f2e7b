/*
 * Immutable task messages that callers queue for a syntax highlighter tab's worker to run later.
 * The base class carries only an action type, which the worker switches on. The subclasses add the
 * payload that some actions need. Both connection subclasses report the same ChangeConnection
 * type, so the worker must tell them apart by their runtime class rather than by ActionType.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    /// <summary>
    /// Used directly for actions that need no data, such as Activate, Deactivate, SetOptions,
    /// FullReparse and UpdateMetadataErrors.
    /// </summary>
    internal class HighlighterTabAction
    {
        #region Fields

        private readonly HighlighterTabActionType m_actionType;

        #endregion

        #region Constructor

        internal HighlighterTabAction(HighlighterTabActionType actionType)
        {
            m_actionType = actionType;
        }

        #endregion

        #region Properties

        public HighlighterTabActionType ActionType
        {
            get { return m_actionType; }
        }

        #endregion
    }

    /// <summary>
    /// Requests a tab rebuild from a connection string. A null or empty string makes the worker
    /// build a default scripting object instead of asking the loader.
    /// </summary>
    internal class HighlighterTabChangeConnectionStringAction : HighlighterTabAction
    {
        #region Fields

        private readonly string m_connectionString;

        #endregion
        #region Constructor

        public HighlighterTabChangeConnectionStringAction(string connectionString)
            : base(HighlighterTabActionType.ChangeConnection)
        {
            m_connectionString = connectionString;
        }

        #endregion

        #region Properties

        public string ConnectionString
        {
            get { return m_connectionString; }
        }

        #endregion
    }

    /// <summary>
    /// Requests a tab rebuild from a ready scripting object. It shares its action type with the
    /// connection-string action, so it is recognised only by an `as` cast.
    /// </summary>
    internal class HighlighterTabChangeConnectionAction : HighlighterTabAction
    {
        #region Fields

        private readonly IScripting m_scripting;

        #endregion
        #region Constructor

        public HighlighterTabChangeConnectionAction(IScripting scripting)
            : base(HighlighterTabActionType.ChangeConnection)
        {
            m_scripting = scripting;
        }

        #endregion

        #region Properties

        public IScripting Scripting
        {
            get { return m_scripting; }
        }

        #endregion
    }

    /// <summary>
    /// Carries the new visible text span for the highlighter. The two locations are stored as
    /// given, with no ordering check.
    /// </summary>
    internal class HighlighterTabChangeVisibleRangeAction : HighlighterTabAction
    {
        #region Fields

        private readonly Location m_beginLocation;
        private readonly Location m_endLocation;

        #endregion

        #region Constructor

        public HighlighterTabChangeVisibleRangeAction(Location beginLocation, Location endLocation)
            : base(HighlighterTabActionType.ChangeVisibleRange)
        {
            m_beginLocation = beginLocation;
            m_endLocation = endLocation;
        }

        #endregion

        #region Properties

        public Location BeginLocation
        {
            get { return m_beginLocation; }
        }

        public Location EndLocation
        {
            get { return m_endLocation; }
        }

        #endregion
    }
}
