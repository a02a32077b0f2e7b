namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  /// <summary>
  /// Enforced comment type
  /// </summary>
  public enum EnforceCommentType { Line, Block };
}
