namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  /// <summary>
  /// Case features
  /// </summary>
  public enum CaseType
  {
    Upper, Lower, Proper, ProperOffset, LowerCamelCase, UpperCamelCase
  };
}
