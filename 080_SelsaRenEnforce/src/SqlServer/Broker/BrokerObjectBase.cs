/*
 * Wraps a broker metadata object that belongs to a server and produces its DDL on demand. It keeps
 * its own reference to the metadata object so that Script can pass it to the inherited
 * GetDdlScript helper.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlServer.Broker
{
    /// <summary>
    /// 
    /// </summary>
    public abstract class BrokerObjectBase : SqlServerSubObject, IScriptable
    {
        /// <summary>
        /// Set once in the constructor to the same object given to the base class, and read only by
        /// Script.
        /// </summary>
        private readonly SqlObject scripterObject;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="server"></param>
        /// <param name="obj"></param>
        internal BrokerObjectBase(Server server, SqlObject obj)
            : base(server, obj)
        {
            scripterObject = obj;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string Script()
        {
            return GetDdlScript(scripterObject);
        }
    }
}
