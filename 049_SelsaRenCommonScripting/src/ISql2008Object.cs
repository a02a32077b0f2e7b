namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Represents a SQL Server 2008 instance object.
    /// </summary>
    public interface ISql2008Object : ISqlObject
    {

    }
}
