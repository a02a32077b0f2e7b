namespace SelsaRen.Common.Documenter.Classes.Options;

/// <summary>
/// Database object option class
/// </summary>
public class DbObjectOption
{
    /// <summary>
    /// Is an option checked
    /// </summary>
    public bool Checked { get; set; }
    /// <summary>
    /// Describes what value does an option exports
    /// </summary>
    public string Display { get; set; }
    /// <summary>
    /// Option name
    /// </summary>
    public string Name { get; set; }
}
