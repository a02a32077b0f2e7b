namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  /// <summary>
  /// Spaces or tabs
  /// </summary>
  public enum IndentType { Spaces, Tabs };
}
