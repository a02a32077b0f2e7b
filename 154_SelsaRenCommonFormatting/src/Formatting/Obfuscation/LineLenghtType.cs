namespace SelsaRen.Common.Formatting.Formatting.Obfuscation
{
  /// <summary>
  /// Line lenght type - Line length selection Single/Fixed/Random
  /// </summary>
  public enum LineLenghtType { Single, Fixed, Random };
}
