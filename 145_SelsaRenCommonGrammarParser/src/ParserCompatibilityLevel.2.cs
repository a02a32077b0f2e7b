namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Defines parser compatibility level
  /// </summary>
  /// <since>2017R1</since>
  public enum ParserCompatibilityLevel
  {
    /// <summary>
    /// 2014 compatibility level
    /// </summary>
    /// <since>2017R1</since>
    Sql2014 = 120,

    /// <summary>
    /// 2016 compatibility level
    /// </summary>
    /// <since>2017R1</since>
    Sql2016 = 130,
    
    /// <summary>
    /// 2017 compatibility level
    /// </summary>
    /// <since>2017R1</since>
    Sql2017 = 140,

    /// <summary>
    /// 2018 compatibility level
    /// </summary>
    /// <since>2017R1</since>
    Sql2018 = 150,

    /// <summary>
    /// Azure compatibility level
    /// </summary>
    /// <since>2017R1</since>
    SqlAzure = -110
  }
}
