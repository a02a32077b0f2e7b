/*
 * Adds a virtual Name to SMO-backed wrappers. The base returns an empty string, so wrappers that
 * carry a name override it.
 */
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public abstract class SqlNamedObject<T> : SqlObject<T>, ISqlObject where T: SqlSmoObject
    {
        internal SqlNamedObject(T OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        public SqlNamedObject() 
        {
        }

        #region API
        public virtual string Name { get { return ""; } }
        #endregion
    }
}
