namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represesnts the sql2012 specific statistics
    /// </summary>
    public class Sql2012Statistics : Sql2008Statistics
    {
    }
}
