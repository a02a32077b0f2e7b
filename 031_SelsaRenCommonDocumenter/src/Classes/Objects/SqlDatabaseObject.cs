using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Scripting;
using ScriptingSqlObject = SelsaRen.Common.Scripting.SqlObject;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// A documented object of a database: it wraps the scripting object read from the
    /// database, takes its name, owner and type from it, keeps its per-object options under DictKey (the key the
    /// generators use: type, server, database and qualified name) and writes the page parts its subclasses share
    /// (header name, extended properties, DDL, permissions, dependencies).
    /// </summary>
    public abstract class SqlDatabaseObject : SqlObject
    {
        protected readonly BaseDocDatabase m_database;

        private readonly ScriptingSqlObject m_obj;

        protected SqlDatabaseObject(BaseDocDatabase database, ScriptingSqlObject obj)
        {
            m_database = database;
            m_obj = obj;
            m_dictKey = Type + "." + Server + "." + Database + "." + obj.QualifiedName;
        }

        /// <summary>
        /// The scripting object this page documents.
        /// </summary>
        public ScriptingSqlObject Obj => m_obj;

        public ScriptingSqlObject SqlObject => m_obj;

        /// <summary>
        /// The object's id in its database.
        /// </summary>
        public int Id => m_obj.Id;

        /// <summary>
        /// Whether the object was read from a live server (not from a snapshot).
        /// </summary>
        public bool IsLiveDatabase => m_database is LiveDatabase;

        public override bool Analyzable => GetAnalyzable(m_database.Objects, this);

        public override bool Checked
        {
            get { return GetChecked(m_database.Objects, this); }
            set { SetChecked(m_database.Objects, this, value); }
        }

        public override string Database => m_database.DatabaseInfo.DatabaseName;

        public override bool IsSystem => m_obj.IsSystemObject;

        public override string Name => m_obj.Name;

        public override string Owner => SqlObjectUtil.GetOwner(m_obj);

        public override string PageName => string.IsNullOrEmpty(Owner) ? Name : Owner + "." + Name;

        public override string Server => m_database.DatabaseInfo.ServerName;

        public override ObjectType Type => SqlObjectUtil.GetObjectTypeByScriptingClass(m_obj.ObjectClass);

        /// <summary>
        /// The permissions the page lists; null where the object type has none.
        /// </summary>
        public virtual PermissionObjectSet PermissionSet => null;

        /// <summary>
        /// Whether the page section of the given option is chosen for this object.
        /// </summary>
        public bool IsChecked(Enum option)
        {
            return DbObjectOptionCollection.IsChecked(DictKey, option.ToString());
        }

        public static string ObjectName(string name, bool showDefaultOwner)
        {
            return SqlObjectUtil.ObjectName(showDefaultOwner, name);
        }

        public static string ObjectName(string owner, string name, bool showDefaultOwner)
        {
            return SqlObjectUtil.ObjectName(showDefaultOwner, owner, name);
        }

        /// <summary>
        /// The object's name as the page header shows it: with its owner where the database has one.
        /// </summary>
        public string GetObjectNameForHeader(bool showDefaultOwner)
        {
            return SqlObjectUtil.ObjectName(showDefaultOwner, Owner, Name);
        }

        /// <summary>
        /// The object's description: the value of its extended property of the given name.
        /// </summary>
        public string GetExtPropSqlObject(string extPropName)
        {
            return GetExtPropValue(m_obj, extPropName, null, null);
        }

        /// <summary>
        /// The object's description, as the overload without the flag gives it; empty when the page's extended
        /// properties are not chosen.
        /// </summary>
        public string GetExtPropSqlObject(string extPropName, bool show)
        {
            return show ? GetExtPropSqlObject(extPropName) : string.Empty;
        }

        /// <summary>
        /// The description of a sub-object (a column, parameter, trigger, index...): the value of the object's
        /// extended property of the given name set on that sub-object.
        /// </summary>
        public string GetExtPropSqlSubObject(string extPropName, string subObjectType, string subObjectName)
        {
            return GetExtPropValue(m_obj, extPropName, subObjectType, subObjectName);
        }

        /// <summary>
        /// The description of a sub-object of another object of the database.
        /// </summary>
        public static string GetExtPropSqlSubObject(BaseDocDatabase database, ISqlObject obj, string extPropName, string subObjectType, string subObjectName)
        {
            return GetExtPropValue(obj as ScriptingSqlObject, extPropName, subObjectType, subObjectName);
        }

        /// <summary>
        /// The extended properties set on a sub-object, as table rows.
        /// </summary>
        public SortedList GetExtendedPropertiesSqlSubObject(string subObjectType, string subObjectName)
        {
            return GetExtPropList(m_obj, subObjectType, subObjectName);
        }

        /// <summary>
        /// The description of one of the object's columns (its extended property of the configured name).
        /// </summary>
        public virtual string GetColumnDescription(string columnName)
        {
            return string.Empty;
        }

        /// <summary>
        /// The object's CREATE script, coloured.
        /// </summary>
        public string GetObjectDdl(DocOptions options)
        {
            return GetObjectDdl(m_obj);
        }

        /// <summary>
        /// The CREATE script of a scripting object, coloured.
        /// </summary>
        public static string GetObjectDdl(ScriptingSqlObject obj)
        {
            return ColorSql.Instance.ColorCodeTsql(Script(obj.ScriptCreate));
        }

        /// <summary>
        /// The CREATE script of a sub-object (a constraint, an index...), coloured.
        /// </summary>
        public static string GetObjectDdl(SqlSubObject obj)
        {
            return ColorSql.Instance.ColorCodeTsql(Script(obj.ScriptCreate));
        }

        private static string Script(Func<StreamWriter, bool> scriptCreate)
        {
            using (var stream = new MemoryStream())
            {
                var writer = new StreamWriter(stream);
                scriptCreate(writer);
                writer.Flush();
                return Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }

        /// <summary>
        /// Fills the page's extended-properties block with the object's properties.
        /// </summary>
        public void ReplaceExtTemplate(StringBuilder content, DocOptions options, DocFiles files)
        {
            HtmlHelper.ReplaceExtTemplate(content, GetExtPropRows(m_obj, null, null), options, files);
        }

        /// <summary>
        /// The page's permissions block: one row per principal granted or denied a permission on the object.
        /// </summary>
        public string GetFullObjectPermissions(bool isShowPerm, DocFiles files, DocOptions options)
        {
            var rows = new StringBuilder();
            if (isShowPerm && PermissionSet != null)
            {
                var principals = new SortedDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (SqlPermission permission in m_obj.Permissions)
                    principals[permission.UserName ?? string.Empty] = permission.UserId;
                foreach (KeyValuePair<string, int> principal in principals)
                    rows.Append(GetObjectPermissions(PermissionSet, principal.Value, principal.Key, files, options));
            }
            return HtmlHelper.GetFullUserRolePermissions(isShowPerm, m_database.DocumentingCompatibilityLevel, rows.ToString(), files, options);
        }

        /// <summary>
        /// The row of the permissions one principal has on the object (empty when it has none), its first cell
        /// the given text.
        /// </summary>
        public string GetObjectPermissions(PermissionObjectSet permissionSet, int principalId, string firstCell, DocFiles files, DocOptions options)
        {
            var permissions = new ObjectPermissions(m_database.DocumentingCompatibilityLevel, permissionSet);
            bool any = false;
            foreach (SqlPermission permission in m_obj.Permissions)
            {
                if (permission.UserId != principalId)
                    continue;
                any = true;
                bool withGrant = permission.PermissionState == SqlPermissionState.GRANTWGRANT;
                bool granted = permission.PermissionState == SqlPermissionState.GRANT;
                bool denied = permission.PermissionState == SqlPermissionState.DENY;
                switch (permission.PermissionType)
                {
                    case SqlPermissionType.SELECT:
                        permissions.SelectGranted |= granted; permissions.SelectWGranted |= withGrant; permissions.SelectDenied |= denied;
                        break;
                    case SqlPermissionType.INSERT:
                        permissions.InsertGranted |= granted; permissions.InsertWGranted |= withGrant; permissions.InsertDenied |= denied;
                        break;
                    case SqlPermissionType.UPDATE:
                        permissions.UpdateGranted |= granted; permissions.UpdateWGranted |= withGrant; permissions.UpdateDenied |= denied;
                        break;
                    case SqlPermissionType.DELETE:
                        permissions.DeleteGranted |= granted; permissions.DeleteWGranted |= withGrant; permissions.DeleteDenied |= denied;
                        break;
                    case SqlPermissionType.EXECUTE:
                        permissions.ExecuteGranted |= granted; permissions.ExecuteWGranted |= withGrant; permissions.ExecuteDenied |= denied;
                        break;
                    case SqlPermissionType.REFERENCES:
                        permissions.ReferencesGranted |= granted; permissions.ReferencesWGranted |= withGrant; permissions.ReferencesDenied |= denied;
                        break;
                }
            }
            return any ? permissions.MakeRow(firstCell) : string.Empty;
        }

        /// <summary>
        /// The objects this object depends on and those depending on it, as links (a live database only).
        /// </summary>
        public string GetDependencies(DocFiles files)
        {
            var live = m_database as LiveDatabase;
            if (live == null || !m_database.CommonOptions.DbOptions.PerformanceIntensive.Dependencies)
                return string.Empty;
            var result = new StringBuilder();
            foreach (bool isParent in new[] { true, false })
            {
                int total;
                foreach (DependencyInfo info in DependenciesHelper.GetDependencies(live, m_obj, out total, 1, isParent))
                {
                    result.Append(HtmlHelper.MakeRow(HtmlHelper.MakeObjectHrefByScriptingObject(info.SqlObject, m_database, false)));
                }
            }
            return result.ToString();
        }

        private static IEnumerable<SqlExProperty> GetExtProps(ScriptingSqlObject obj, string subObjectType, string subObjectName)
        {
            if (obj == null)
                yield break;
            foreach (SqlExProperty property in obj.ExProperties)
            {
                string level2Type = Convert.ToString(property.Level2Type, CultureInfo.InvariantCulture);
                string level2Name = Convert.ToString(property.Level2Name, CultureInfo.InvariantCulture);
                if (subObjectType == null
                    ? string.IsNullOrEmpty(level2Type)
                    : string.Equals(level2Type, subObjectType, StringComparison.OrdinalIgnoreCase) && level2Name == subObjectName)
                    yield return property;
            }
        }

        private static string GetExtPropValue(ScriptingSqlObject obj, string extPropName, string subObjectType, string subObjectName)
        {
            foreach (SqlExProperty property in GetExtProps(obj, subObjectType, subObjectName))
            {
                if (property.Name == extPropName)
                    return Convert.ToString(property.Value, CultureInfo.CurrentCulture);
            }
            return string.Empty;
        }

        private static SortedList GetExtPropList(ScriptingSqlObject obj, string subObjectType, string subObjectName)
        {
            var list = new SortedList();
            foreach (SqlExProperty property in GetExtProps(obj, subObjectType, subObjectName))
                list[property.Name] = property.Value;
            return list;
        }

        private static string GetExtPropRows(ScriptingSqlObject obj, string subObjectType, string subObjectName)
        {
            SortedList list = GetExtPropList(obj, subObjectType, subObjectName);
            return list.Count == 0 ? string.Empty : HtmlHelper.MakeExtPropTableRows(list);
        }
    }
}
