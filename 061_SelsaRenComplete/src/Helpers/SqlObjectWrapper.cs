/*
 * Flattens three kinds of object, SqlObject, SqlSubObject and DbDescription, into one shape with
 * Name, Owner and ObjectClass so they can be listed together. MergeSqlAndSqlSubObjects builds such
 * a list from objects and sub-objects.
 */
using SelsaRen.Common.Scripting;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Complete.Helpers
{
    [System.CLSCompliant(false)]
    public class SqlObjectWrapper
    {
        // Object class used for DbDescription objects, since SQL Server instances do not have one
        public const string DATABASE_OBJECT_CLASS = @"DATABASE";

        #region Properties
        public IScriptableObject SqlObject { get; set; }

        public string Name { get; set; }

        public string Owner { get; set; }

        public string ObjectClass { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// The three type checks are independent rather than else-if, so a later match overwrites
        /// earlier values. An object of none of these types keeps all three strings null, and
        /// SqlObject stays null unless the argument is an IScriptableObject.
        /// </summary>
        public SqlObjectWrapper(object sqlObj)
        {
            SqlObject = sqlObj as IScriptableObject;

            var sqlObject = sqlObj as SqlObject;
            if (sqlObject != null)
            {
                Name = sqlObject.Name;
                Owner = sqlObject.Owner;
                ObjectClass = sqlObject.ObjectClass.ToString();
            }

            var sqlSubObject = sqlObj as SqlSubObject;
            if (sqlSubObject != null)
            {
                Name = sqlSubObject.Name;
                Owner = sqlSubObject.Parent.Owner;
                ObjectClass = sqlSubObject.ObjectClassName.ToString();
            }

            var dbDescription = sqlObj as DbDescription;
            if (dbDescription != null)
            {
                Name = dbDescription.Name;
                Owner = dbDescription.ServerName;
                ObjectClass = DATABASE_OBJECT_CLASS;
            }
        }
        #endregion

        #region Methods
        public static List<SqlObjectWrapper> MergeSqlAndSqlSubObjects(List<SqlObject> sqlObjects, List<SqlSubObject> sqlSubObjects)
        {
            var sqlObjs = sqlObjects.ConvertAll(s => new SqlObjectWrapper(s));
            var subSqlObjs = sqlSubObjects.ConvertAll(s => new SqlObjectWrapper(s));
            // OrderBy is stable, so items with the same ObjectClass keep their input order, with
            // objects before sub-objects.
            return sqlObjs.Concat(subSqlObjs).OrderBy(o => o.ObjectClass).ToList();
        }
        #endregion
    }
}
