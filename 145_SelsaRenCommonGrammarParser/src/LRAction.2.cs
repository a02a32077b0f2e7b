namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Lists the available types of LR-actions.
  /// </summary>
  /// <since>3.0.1</since>
  public enum LRAction
  {
    /// <summary>
    /// No action
    /// </summary>
    /// <since>4.1.1</since>
    None = 0,

    /// <summary>
    /// Shift action
    /// </summary>
    /// <since>3.0.1</since>
    Shift = 1,

    /// <summary>
    /// Reduce action
    /// </summary>
    /// <since>3.0.1</since>
    Reduce = 2,

    /// <summary>
    /// Go to action
    /// </summary>
    /// <since>3.0.1</since>
    Goto = 3,

    /// <summary>
    /// Accept action
    /// </summary>
    /// <since>3.0.1</since>
    Accept = 4,

    /// <summary>
    /// Error action
    /// </summary>
    /// <since>3.0.1</since>
    Error = 5
  }
}
