using SelsaRen.Common.GrammarParser;
namespace SelsaRen.Common.Formatting.Formatting;

/// <summary>
///     A warning description, including message severity 
/// </summary>
public class Warning
{
    #region Fields

    /// <summary>
    ///     Warning severity.
    /// </summary>
    readonly MessageSeverity severity;

    /// <summary>
    ///     Warning caption.
    /// </summary>
    readonly string caption;

    /// <summary>
    ///     Warning description.
    /// </summary>
    readonly string description;

    /// <summary>
    ///     Warning error line.
    /// </summary>
    readonly int errorLine = int.MinValue;

    /// <summary>
    ///     Warning error column.
    /// </summary>
    readonly int errorColumn = int.MinValue;

    #endregion

    #region Constructors

    /// <summary>
    /// Plain-text warning: caption and description are the same, and line and column stay
    /// int.MinValue, meaning no position.
    /// </summary>
    internal Warning(string text, MessageSeverity severity)
    {
        caption = text;
        description = text;
        this.severity = severity;
    }

    /// <summary>
    /// Parser errors are always Medium severity and carry the parser's line and column.
    /// </summary>
    internal Warning(ParserError error)
    {
        caption = error.Message;
        description = error.Message;
        severity = MessageSeverity.Medium;

        errorLine = error.Line;
        errorColumn = error.Column;
    }

    #endregion

    #region Properties

    /// <summary>
    ///     Severity of this warning.
    /// </summary>
    public MessageSeverity Severity { get { return severity; } }

    /// <summary>
    ///     Warning caption.
    /// </summary>
    public string Caption { get { return caption; } }

    /// <summary>
    ///     Warning description.
    /// </summary>
    public string Description { get { return description; } }

    /// <summary>
    ///     Warning error line.
    /// </summary>
    public int ErrorLine { get { return errorLine; } }

    /// <summary>
    ///     Warning error column.
    /// </summary>
    public int ErrorColumn { get { return errorColumn; } }

    #endregion

    #region Nested enums

    /// <summary>
    /// Error message severity
    /// </summary>
    public enum MessageSeverity
    {
        /// <summary>
        /// High
        /// </summary>
        High = 1,
        /// <summary>
        /// Medium
        /// </summary>
        Medium,
        /// <summary>
        /// Low
        /// </summary>
        Low,
        /// <summary>
        /// None
        /// </summary>
        None = 0
    }

    #endregion
}
