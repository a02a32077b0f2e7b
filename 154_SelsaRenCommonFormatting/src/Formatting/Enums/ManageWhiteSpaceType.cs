namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  /// <summary>
  /// Whitespaces
  /// </summary>
  public enum ManageWhiteSpaceType { RemoveEmptyLines, ChangeSeveralEmptyLinesIntoOneEmptyLine };
}
