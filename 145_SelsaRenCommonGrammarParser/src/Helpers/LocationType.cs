namespace SelsaRen.Common.GrammarParser.Helpers
{
  /// <summary>
  /// Which end of a subtree <see cref="TokenHelper.FindTerminal"/> searches from.
  /// </summary>
  internal enum LocationType
  {
    Start,

    Rightmost,
  }
}
