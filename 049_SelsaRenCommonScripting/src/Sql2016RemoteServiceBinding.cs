namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Sql object representing remote server binding that link to creating remote service
    /// </summary>
    public class Sql2016RemoteServiceBinding : Sql2014RemoteServiceBinding, ISql2016ServerScopedObject
    {
    }
}
