using SelsaRen.Common.Db;
using SelsaRen.Common.Scripting;
using SelsaRen.Complete.Helpers;

namespace SelsaRen.Complete.Ssms
{
    /// <summary>
    /// The name of the object a wrapped object belongs to.
    /// </summary>
    internal static class SqlObjectWrapperExtensions
    {
        /// <summary>
        /// The parent object's name of a sub-object (column, index, parameter...) or trigger; empty for other objects
        /// </summary>
        internal static string GetParentName(this SqlObjectWrapper objectWrapper, CurrentSession currentSession)
        {
            var subObject = objectWrapper.SqlObject as ISqlSubObject;
            if (subObject != null) return subObject.ParentName;

            var trigger = objectWrapper.SqlObject as SqlTrigger;
            if (trigger != null) return trigger.ParentName;

            return string.Empty;
        }
    }
}
