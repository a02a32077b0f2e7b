namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
  /// <summary>
  /// Token kinds that matter for autocomplete. Comment and String tokens are treated apart from all
  /// other tokens.
  /// </summary>
  public enum TokenType
  {
    Comment,

    String,

    /// <summary>Value that represent tokens from which metadata hints(tables, columns) are not filled.</summary>
    Other
  }
}
