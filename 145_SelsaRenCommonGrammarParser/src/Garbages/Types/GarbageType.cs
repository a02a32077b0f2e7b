namespace SelsaRen.Common.GrammarParser.Garbages.Types
{
  /// <summary>
  /// Whitespace characters a <see cref="GarbageCharSequence"/> may repeat; each value is the
  /// character itself.
  /// </summary>
  public enum GarbageType
  {
    Tab = '\t',

    LineBreak = '\n',

    CarriageReturn = '\r',

    Space = ' ',

    WhiteSpace = Space,

    Whitespace = Space,
  }
}

