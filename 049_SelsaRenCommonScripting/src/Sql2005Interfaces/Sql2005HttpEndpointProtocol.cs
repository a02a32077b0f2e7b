/*
 * Gives this endpoint protocol subclass its class name, the CLASS_NAME string, and inherits every
 * other behaviour from Sql2005EndpointProtocol.
 */
using SelsaRen.Common.Scripting.Sql2005Interfaces;

namespace SelsaRen.Common.Scripting.Sql2005Interfaces
{
    class Sql2005HttpEndpointProtocol:Sql2005EndpointProtocol
    {
        public const string CLASS_NAME = "HttpEndpointProtocol";
        #region ISqlServerScopedObject Members
        public override string ObjectClassName
        {
            get { return CLASS_NAME; }
        }
        #endregion
    }
}
