namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Progress info action handler.
  /// </summary>
  /// <param name="progress">Current progress.</param>
  /// <since>3.0.1</since>
  public delegate void ProgressInfoActionHandler(long progress);
}
