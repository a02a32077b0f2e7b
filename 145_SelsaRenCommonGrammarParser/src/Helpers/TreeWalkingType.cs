namespace SelsaRen.Common.GrammarParser.Helpers
{
  /// <summary>
  /// Direction of a tree walk in <see cref="TokenHelper"/>. The walks that visit a parent before
  /// its children go left to right.
  /// </summary>
  public enum TreeWalkingType
  {
    LeftToRight,

    RightToLeft,

    BottomUpLeftRight = LeftToRight,

    WalkAsIs = LeftToRight,
  }
}
