using System;

using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// I suppose that user permissions list may be different for different objects.
    /// Database, database user or login usually doesn't have Execute permission.
    /// So, I introduced here a specific permission order for each object type. That
    /// order will sort only column permission. Column permission will be last for that type,
    /// If order isn't defined.
    /// </summary>
    internal class PermissionOrderHelper
    {
        /// <summary>
        /// Object classes.
        /// </summary>
        private static readonly SqlObjClass[] s_orderList =
        {
            SqlObjClass.EventNotification,
            SqlObjClass.User,
            SqlObjClass.Login,
            SqlObjClass.Table,
            SqlObjClass.View,
            SqlObjClass.Procedure,
            SqlObjClass.Function,

            SqlObjClass.Schema,
            SqlObjClass.DDLTrigger,
            SqlObjClass.Queue,
            
            SqlObjClass.RemoteServiceBinding,
            SqlObjClass.Route,
            SqlObjClass.Service,

            SqlObjClass.Synonym,
            SqlObjClass.Sequence,
            SqlObjClass.SymmetricKey,
            SqlObjClass.AsymmetricKey,

            SqlObjClass.FulltextCatalog,
            SqlObjClass.Assembly,

            SqlObjClass.Role,
            SqlObjClass.Certificate,

            SqlObjClass.DataType,
            SqlObjClass.Credential,
            SqlObjClass.Contract,

            SqlObjClass.XmlSchemaCollection,
            SqlObjClass.MessageType,
            SqlObjClass.SearchPropertyList
        };

        /// <summary>
        /// A private constructor. This class contains only static methods, so it is useless calling
        /// constructor.
        /// </summary>
        private PermissionOrderHelper()
        { }

        /// <summary>
        /// Gets ordering number for object.
        /// </summary>
        /// <param name="obj">Object to order.</param>
        /// <returns>Int value of ordering.</returns>
        internal static int GetPermissionOrder(object obj)
        {
            SqlObject scriptingObject = obj as SqlObject;
            // A value that is not a SqlObject, or is null, falls back to class 0 and is looked up
            // like any other class.
            SqlObjClass type = scriptingObject?.ObjectClass ?? 0;
            int res = Array.IndexOf(s_orderList, type);
            // Classes missing from the list all share the position just past its end, so they sort
            // after every listed class.
            if (res < 0)
                return s_orderList.Length;
            return res;
        }
    }
}
