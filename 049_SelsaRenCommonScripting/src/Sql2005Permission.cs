/*
 * Models a SQL Server 2005 permission and scripts it as GRANT, DENY or REVOKE. State and
 * permission name are held as text; the numeric state and type codes fill that text in only when
 * it is still empty. GRANT_WITH_GRANT_OPTION is split into "GRANT" plus WithGrantOption, which is
 * also part of the collection key. For targets below SQL 2005, IsCompatible keeps only permissions
 * found in two sorted, lazily filled SQL 2000 name lists that are shared by all instances.
 * Column-level permissions collect their columns in Columns, and ColumnsList formats them only
 * when the parent implements ISecuredObject.
 */
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting
{
    /// <summary> 
    /// The wrapper of sql 2005 permission 
    /// </summary>
    public class Sql2005Permission : SqlPermission
    {
        #region private members
        /// <summary>
        /// This field holds only "GRANT", "DENY" or another state name, never
        /// GRANT_WITH_GRANT_OPTION, because the setter splits that value out.
        /// </summary>
        private string permissionStateValue = string.Empty;
        private string permissionName = string.Empty;
        private int permissionClass;
        /// <summary>
        /// This flag is set by PermissionStateValue and PermissionStateCode as well as by its own
        /// property. Changing the state text later does not clear it.
        /// </summary>
        bool withGrantOption;
        readonly ColumnsCollection columns = new ColumnsCollection();
        /// <summary>
        /// These static lists are shared by every instance. They stay empty until first read, when
        /// the lock-guarded getters below fill and sort them.
        /// </summary>
        private static readonly List<string> s_objectPermissionTypes2000 = new List<string>();
        private static readonly List<string> s_databasePermissionTypes2000 = new List<string>();
        #endregion
        #region Overriden properties

        /// <summary> 
        /// Public text persentation of permission state 
        /// </summary>
        public override string PermissionStateText
        {
            get
            {
                return PermissionStateValue;
            }
        }

        /// <summary> 
        /// Public text persentation of permission type 
        /// </summary>
        public override string PermissionTypeText
        {
            get
            {
                return PermissionName;
            }
        }
        #endregion

        /// <summary>
        /// The string representation of PermissionState
        /// </summary>
        [XmlSerializable]
        public string PermissionStateValue
        {
            get
            {
                return permissionStateValue;
            }
            set
            {
                permissionStateValue = value;
                // The check ignores case. For example, "grant_with_grant_option" is stored as
                // "GRANT" with withGrantOption set to true, matching how ExistsStatement and the
                // scripts rebuild it.
                if (permissionStateValue.ToUpperInvariant() == "GRANT_WITH_GRANT_OPTION")
                {
                    permissionStateValue = "GRANT";
                    withGrantOption = true;
                }
            }
        }

        /// <summary>
        /// The string representation of PermissionType
        /// </summary>
        [XmlSerializable]
        public string PermissionName
        {
            get
            {
                return permissionName;
            }
            set
            {
                permissionName = value;
            }
        }

        /// <summary>
        /// The permission's class
        /// </summary>
        [XmlSerializable]
        public int PermissionClass
        {
            get
            {
                return permissionClass;
            }
            set
            {
                permissionClass = value;
            }
        }

        /// <summary>
        /// Is WITH GRANT OPTION in permission definition
        /// </summary>
        [XmlSerializable]
        public bool WithGrantOption
        {
            get
            {
                return withGrantOption;
            }
            set
            {
                withGrantOption = value;
            }
        }
        /// <summary>
        /// The integer equivalent of permission state (what to do with permission)
        /// </summary>
        [XmlSerializable]
        public override int PermissionStateCode
        {
            get
            {
                return base.PermissionStateCode;
            }
            set
            {
                base.PermissionStateCode = value;
                // State text from the code is filled in only when no text was set, so
                // PermissionStateValue takes precedence in either assignment order. Codes outside
                // the three cases leave the text empty.
                if (string.IsNullOrEmpty(permissionStateValue))
                {
                    switch (PermissionState)
                    {
                        case SqlPermissionState.DENY:
                            permissionStateValue = "DENY";
                            break;
                        case SqlPermissionState.GRANT:
                            permissionStateValue = "GRANT";
                            break;
                        case SqlPermissionState.GRANTWGRANT:
                            permissionStateValue = "GRANT";
                            withGrantOption = true;
                            break;
                    }
                }
            }
        }

        /// <summary> 
        /// The integer equivalent of permission type
        /// </summary>
        [XmlSerializable]
        public override int PermissionTypeCode
        {
            get
            {
                return base.PermissionTypeCode;
            }
            set
            {
                base.PermissionTypeCode = value;
                // Likewise, the name comes from the inherited types table only when PermissionName
                // is still empty.
                if (string.IsNullOrEmpty(permissionName))
                {
                    permissionName = types[PermissionType] as string;
                }
            }
        }


        #region Columns
        /// <summary>
        /// Method for collecting of columns name available for permissions
        /// sets the appropriate bit values in 
        /// </summary>
        /// <param name="column">The ITopObjectColumn object representation</param>
        public void AddColumn(ITopObjectColumn column)
        {
            // Columns are de-duplicated by name, and the bit for the column's ColumnId is set only
            // when the column is actually added.
            if (!Columns.Contains(column.Name))
            {
                Columns.Add(column);
                SetBit(column.ColumnId);
            }
        }
        #endregion

        /// <summary>
        /// Unique key to identify this permission in PermissionChain.
        /// This should be implementation of virtual method
        /// from XsdObjectBase.
        /// </summary>
        public override object CollectionKey
        {
            get
            {
                // A missing ParentName becomes "DATABASE". For example, parent "dbo.T", class 1,
                // SELECT, GRANT, user "u" and the grant option give "dbo.T.1.SELECT.GRANT.u.1", so
                // otherwise equal grants with and without the grant option stay distinct.
                return string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}.{4}.{5}",
                                     string.IsNullOrEmpty(ParentName) ? "DATABASE" : ParentName,
                                     PermissionClass, PermissionTypeText, PermissionStateText,
                                     UserName, WithGrantOption ? 1 : 0);
            }
        }

        /// <summary>
        /// Collection key in string notation
        /// </summary>
        public override string CollectionKeyString
        {
            get
            {
                // Unlike CollectionKey, this string leaves out WithGrantOption and puts ParentName
                // last, leaving it empty when there is no parent.
                return string.Format(CultureInfo.InvariantCulture,
                    "{0}.{1}.{2}.{3}.{4}", PermissionClass, PermissionName, PermissionStateValue, UserName, ParentName);
            }
        }


        /// <summary>
        /// Columns collection
        /// </summary>
        public ColumnsCollection Columns
        {
            get
            {
                return columns;
            }
        }

        /// <summary>
        /// Parent's qualified name
        /// </summary>
        public string ParentQualifiedName
        {
            get
            {
                // Class 1 permissions name the parent directly. Every other class gets a securable
                // prefix in "<class>::<name>" form.
                if (PermissionClass == 1)
                    return Parent.QualifiedName;

                string quotedPermissionType;
                // Data types and full-text stoplists need fixed prefixes. Any other parent uses
                // its upper-cased ObjectClassName.
                if (Parent is SqlDataType)
                {
                    quotedPermissionType = "TYPE";
                }
                else if (Parent is Sql2008FullTextStopList)
                {
                    quotedPermissionType = "FULLTEXT STOPLIST";
                }
                else
                {
                    quotedPermissionType = Parent.ObjectClassName.ToUpperInvariant();
                }

                return string.Format(CultureInfo.InvariantCulture, "{0}::{1}", quotedPermissionType, Parent.QualifiedName);

            }
        }

        /// <summary>
        /// Indicates whether permission is accepted for targede SQLServer version (2000 or 2005)
        /// </summary>
        /// <returns></returns>
        public bool Is2000CompatiblePermission
        {
            get
            {
                // REFERENCES is also accepted for SQL 2000, but only on a parent that is not a
                // data type.
                return
                    Is2000Permission ||
                    PermissionTypeText == "REFERENCES" && Parent != null && Parent.ObjectClass != SqlObjClass.DataType;
            }
        }

        /// <summary>
        /// Indicates whether permission is accepted for targede SQLServer version (2000 or 2005)
        /// </summary>
        /// <returns></returns>
        private bool Is2000Permission
        {
            get
            {
                // BinarySearch is valid only on a sorted list, which is why both getters sort
                // after filling. Object-level names are checked when there is a parent,
                // database-level names when there is not.
                if (Parent != null)
                    return ObjectPermissionTypes2000.BinarySearch(PermissionTypeText) >= 0;

                return DatabasePermissionTypes2000.BinarySearch(PermissionTypeText) >= 0;
            }
        }

        /// <summary>
        /// Is this object capable of scripting with given SQL server 
        /// compatibility level
        /// </summary>
        /// <param name="compatibility">SQL Server version for which 
        /// scripting process is in progress</param>
        /// <returns>True if this Permission can be scripted for 
        /// given SQL server version</returns>
        public override bool IsCompatible(ScriptCompatibilityLevel compatibility)
        {
            // SQL 2005 and later and Azure accept every permission. Older targets accept only the
            // SQL 2000 subset.
            if (compatibility >= ScriptCompatibilityLevel.Sql2005 || IsScriptForAzure)
                return true;

            return Is2000CompatiblePermission;
        }

        /// <summary>
        /// Format columns collection
        /// </summary>
        public override string ColumnsList
        {
            get
            {
                if (Columns.Count > 0)
                {
                    var retval = new StringBuilder();
                    // Columns are listed only for ISecuredObject parents. Any other parent gets an
                    // empty string even when Columns has entries, so no column list is scripted.
                    if (Parent is ISecuredObject)
                    {
                        foreach (ITopObjectColumn column in Columns)
                        {
                            if (retval.Length > 0) retval.Append(", ");
                            retval.Append(Formater.SquareQuoted(column.Name));
                        }
                    }
                    if (retval.Length > 0)
                        return retval.ToString();
                }
                return string.Empty;
            }
        }

        #region Public Methods
        /// <summary>
        /// Sql2005Permission exists statement
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                string majorId;
                if (Parent != null)
                {
                    // major_id is the OBJECT_ID of the parent. A database-level permission, with
                    // no parent, uses 0.
                    majorId = string.Format(CultureInfo.InvariantCulture, "OBJECT_ID(N{0})", Formater.SqlQuoted(Parent.QualifiedName));
                }
                else
                {
                    majorId = "0";
                }

                // The catalog records a grant with grant option as state_desc
                // GRANT_WITH_GRANT_OPTION, so the split flag is recombined here before comparing.
                return string.Format("EXISTS (SELECT * from sys.database_permissions WHERE [class]={0} AND [grantee_principal_id]=USER_ID(N{1}) AND [major_id]={2} AND [permission_name]=N{3} AND [state_desc]=N{4})",
                    PermissionClass, Formater.SqlQuoted(UserName), majorId, Formater.SqlQuoted(PermissionName), Formater.SqlQuoted(WithGrantOption ? "GRANT_WITH_GRANT_OPTION" : PermissionStateValue));
            }
        }

        private static List<string> ObjectPermissionTypes2000
        {
            get
            {
                // The lock makes sure only one thread fills the list, so it cannot be populated
                // twice or read half-sorted during initialisation.
                lock (s_objectPermissionTypes2000)
                {
                    if (s_objectPermissionTypes2000.Count == 0)
                    {
                        s_objectPermissionTypes2000.Add("DELETE");
                        s_objectPermissionTypes2000.Add("EXECUTE");
                        s_objectPermissionTypes2000.Add("INSERT");
                        s_objectPermissionTypes2000.Add("SELECT");
                        s_objectPermissionTypes2000.Add("UPDATE");
                        s_objectPermissionTypes2000.Sort();
                    }
                }
                return s_objectPermissionTypes2000;
            }
        }

        private static List<string> DatabasePermissionTypes2000
        {
            get
            {
                lock (s_databasePermissionTypes2000)
                {
                    if (s_databasePermissionTypes2000.Count == 0)
                    {
                        s_databasePermissionTypes2000.Add("BACKUP DATABASE");
                        s_databasePermissionTypes2000.Add("BACKUP LOG");
                        s_databasePermissionTypes2000.Add("CREATE DATABASE");
                        s_databasePermissionTypes2000.Add("CREATE DEFAULT");
                        s_databasePermissionTypes2000.Add("CREATE FUNCTION");
                        s_databasePermissionTypes2000.Add("CREATE PROCEDURE");
                        s_databasePermissionTypes2000.Add("CREATE RULE");
                        s_databasePermissionTypes2000.Add("CREATE TABLE");
                        s_databasePermissionTypes2000.Add("CREATE VIEW");

                        s_databasePermissionTypes2000.Sort();
                    }
                }
                return s_databasePermissionTypes2000;
            }
        }

        /// <summary>
        /// Creates a permission
        /// </summary>
        /// <param name="script">Stream on which to write the SQL script</param>
        /// <returns>false on failure</returns>
        public override bool ScriptCreate(StreamWriter script)
        {
            // IgnoreOptions overrides IgnorePermissions, and a skipped or incompatible permission
            // still returns true.
            if (Formater.Options.IgnorePermissions && !Formater.Options.IgnoreOptions)
                return true;
            if (!IsCompatible(Formater.Options.ScriptCompatibility))
                return true;

            ScriptCheckBeforeCreate(script);
            // The output order is state and type, then the optional column list, then ON with the
            // securable, then TO the quoted user, then the optional WITH GRANT OPTION, then the
            // delimiter.
            script.Write("{0} {1}\r\n", PermissionStateText, PermissionTypeText);

            var columns = ColumnsList;

            if (columns.Length > 0)
                script.Write("{0}({1}){2}", Formater.Tab, columns, Formater.Cr);

            // A database-level permission, with no parent, has no ON clause.
            if (Parent != null)
                script.Write("{0}ON {1}\r\n", Formater.Tab, ParentQualifiedName);

            script.Write("{0}TO {1}", Formater.Tab, Formater.SquareQuoted(UserName));

            if (WithGrantOption)
                script.Write("{0}{1}WITH GRANT OPTION", Formater.Tab, Formater.Cr);
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }

        /// <summary>
        /// Drops a permission
        /// </summary>
        /// <param name="script">Stream on which to write the SQL script</param>
        /// <returns>false on failure</returns>
        public override bool ScriptDrop(StreamWriter script)
        {
            if (Formater.Options.IgnorePermissions && !Formater.Options.IgnoreOptions)
                return true;

            // REVOKE follows the same layout as ScriptCreate but uses no state text. Unlike
            // ScriptCreate, it makes no IsCompatible check.
            ScriptCheckBeforeDrop(script);
            script.Write("REVOKE {0}\r\n", PermissionTypeText);

            var columns = ColumnsList;

            if (columns.Length > 0)
                script.Write("{0}({1}){2}", Formater.Tab, columns, Formater.Cr);

            if (Parent != null)
                script.Write("{0}ON {1}\r\n", Formater.Tab, ParentQualifiedName);

            script.Write("{0}TO {1}", Formater.Tab, Formater.SquareQuoted(UserName));

            // A permission held WITH GRANT OPTION is revoked with CASCADE, which T-SQL requires so
            // that grants passed on by the grantee are revoked too.
            if (WithGrantOption)
                script.Write("{0}{1}CASCADE", Formater.Tab, Formater.Cr);
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }
        #endregion

    }
}
