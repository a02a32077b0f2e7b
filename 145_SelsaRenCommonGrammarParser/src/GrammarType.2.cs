namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Defines grammar type.
  /// </summary>
  /// <since>4.1.1</since>
  public enum GrammarType
  {
    /// <summary>
    /// The underscore is part of the member name, so it must be kept if names are matched as
    /// strings.
    /// </summary>
    MS_SQL,
    Expression
  }
}
