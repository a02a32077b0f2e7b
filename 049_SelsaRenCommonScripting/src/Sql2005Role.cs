/*
 * Represents a database role or application role. roleType equal to "R" selects a role, and any
 * other value selects an application role. A fixed table of built-in names decides IsSystemObject.
 * For pre-2005 SQL Server targets, plain roles are handled by the base class. Application roles on
 * those targets use sp_addapprole, sp_dropapprole and a dbo.sysusers check. On other targets,
 * CREATE or DROP is written only for roles that are not system roles. Members, extended properties
 * and permissions are scripted either way: on create after the statement, on drop before it, in
 * reverse order.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// SQL 2005 role.
    /// </summary>
    public class Sql2005Role : SqlRole, ISql2005Role
    {
        /// <summary>
        /// Keys and values are both the name. Contains uses the default Hashtable comparison, so
        /// the match is case-sensitive: "dbo" matches but "DBO" does not.
        /// </summary>
        private readonly Hashtable m_systemNames = new Hashtable(15);

        private string roleType = string.Empty;
        private string defaultSchemaName = string.Empty;
        private int owningPrincipalId = 1;

        private const string DEFAULT_PASSWORD = "p@ssw0rd";

        /// <summary>
        /// Initializes a new instance of the Sql2005Role class.
        /// </summary>
        internal Sql2005Role() : base()
        {
            m_systemNames.Add("dbo", "dbo");
            m_systemNames.Add("guest", "guest");
            m_systemNames.Add("public", "public");
            m_systemNames.Add("INFORMATION_SCHEMA", "INFORMATION_SCHEMA");
            m_systemNames.Add("sys", "sys");
            m_systemNames.Add("db_owner", "db_owner");
            m_systemNames.Add("db_accessadmin", "db_accessadmin");
            m_systemNames.Add("db_securityadmin", "db_securityadmin");
            m_systemNames.Add("db_ddladmin", "db_ddladmin");
            m_systemNames.Add("db_backupoperator", "db_backupoperator");
            m_systemNames.Add("db_datareader", "db_datareader");
            m_systemNames.Add("db_datawriter", "db_datawriter");
            m_systemNames.Add("db_denydatareader", "db_denydatareader");
            m_systemNames.Add("db_denydatawriter", "db_denydatawriter");
        }

        #region // Properties

        /// <summary>
        /// Gets or sets the SQL server role type or application role type.
        /// </summary>
        [XmlSerializable]
        public string RoleType
        {
            get
            {
                return roleType;
            }
            set
            {
                roleType = value;
            }
        } //RoleType

        /// <summary>
        /// Gets or sets default schema name.
        /// </summary>
        [XmlSerializable]
        public string DefaultSchemaName
        {
            get
            {
                return defaultSchemaName;
            }
            set
            {
                defaultSchemaName = value;
            }
        } //DefaultSchemaName

        /// <summary>
        /// Gets or sets the owning principal identifier.
        /// </summary>
        [XmlSerializable]
        public int OwningPrincipalId
        {
            get
            {
                return owningPrincipalId;
            }
            set
            {
                owningPrincipalId = value;
            }
        } // OwningPrincipalId

        /// <summary>
        /// Indicates whether it is a system SQL object or not.
        /// </summary>
        public override bool IsSystemObject
        {
            get
            {
                // The result depends only on Name being in the built-in table. The setter forwards
                // to the base, but this getter never reads the base value.
                return m_systemNames.Contains(Name);
            }
            set
            {
                base.IsSystemObject = value;
            }
        }

        /// <summary>
        /// Gets or sets owner of given SQL object.
        /// </summary>
        /// <remarks>
        /// For 2005 object Owner is a synonim for OwningPrincipalName.
        /// </remarks>
        [XmlSerializable]
        public override string Owner
        {
            get { return OwningPrincipalName; }
            set { base.Owner = value; }
        }

        /// <summary>
        /// Gets qualified name of this SQL object.
        /// </summary>
        public override string QualifiedName
        {
            get
            {
                return Formater.BuildQualifiedName(Name);
            }
        } //QualifiedName


        /// <summary>
        /// Gets class type of this SQL object.
        /// </summary>
        public override SqlObjClass ObjectClass
        {
            get
            {
                // Only the exact string "R" counts as a role. Because roleType starts empty, a
                // fresh instance reports AppRole until RoleType is set.
                if (roleType == "R")
                {
                    return SqlObjClass.Role;
                }
                else
                {
                    return SqlObjClass.AppRole;
                }
            }
        } //ObjectClass

        public override string ObjectClassName
        {
            get
            {
                if (roleType == "R")
                {
                    return ("Role");
                }
                else
                {
                    return ("Application Role");
                }
            }
        } //ObjectClassName

		#endregion

		#region Override Methods
		public override bool ScriptCreate(StreamWriter script)
        {
            // On Azure V11, application roles are skipped and success is reported without writing
            // anything.
            if (IsScriptForAzureV11 && ObjectClass == SqlObjClass.AppRole)
                return true;

            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
            {
                if (ObjectClass != SqlObjClass.AppRole)
                    return base.ScriptCreate(script);

                script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
                ScriptCheckBeforeCreate(script);

                // The format indexes are out of order: {0} is the quoted name, {2} the password
                // constant, and {1} the trailing delimiter.
                script.Write(string.Format(CultureInfo.InvariantCulture, "EXEC sp_addapprole @rolename=N{0}, @password='{2}'{1}", Formater.SqlQuoted(Name), Formater.Delimiter, DEFAULT_PASSWORD));
                CreateExProperties(script);
                script.Flush();
                return true;
            }

            if(!IsSystemRole)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
                ScriptCheckBeforeCreate(script);

                // The keyword is ObjectClassName in upper case, giving CREATE ROLE or CREATE
                // APPLICATION ROLE.
                script.Write("CREATE {0} {1}",ObjectClassName.ToUpperInvariant(),Formater.SquareQuoted(Name));

                if (ObjectClass != SqlObjClass.AppRole)
                {
                    // Only plain roles get an AUTHORIZATION clause, and only when an owner name is
                    // known.
                    if (OwningPrincipalName.Length > 0)
                    {
                        script.Write(" AUTHORIZATION {0}", Formater.SquareQuoted(OwningPrincipalName));
                    }
                }
                else
                {
                    // Application roles get a WITH PASSWORD clause, plus DEFAULT_SCHEMA when a
                    // default schema name is set.
                    script.Write("{0}{1}WITH PASSWORD = '{2}'", Formater.Cr, Formater.Tab, DEFAULT_PASSWORD);
                    if (DefaultSchemaName.Length > 0)
                    {
                        script.Write(", DEFAULT_SCHEMA = {0}", Formater.SquareQuoted(DefaultSchemaName));
                    }
                }

                script.Write(Formater.Delimiter);
                script.Flush();
            }

            // These run even for system roles, so a built-in role still gets its members, extended
            // properties and permissions scripted.
            ScriptCreateMembers(script);
            CreateExProperties(script);
            ScriptCreatePermissions(script);
            script.Flush();

            return true;
        }

        /// <summary>
        /// Gets SQL script statement to check if the given object (or it's counterpart in some
        /// database) exists.
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
                {
                    if (ObjectClass != SqlObjClass.AppRole)
                        return base.ExistsStatement;

                    // Older catalogs mark application roles in sysusers with isapprole = 1.
                    return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM dbo.sysusers WHERE [name] = N{0} AND isapprole = 1)", Formater.SqlQuoted(Name));
                }
                else
                {
                    // The type filter takes the raw roleType. For example, "R" gives type = 'R'.
                    return string.Format(CultureInfo.InvariantCulture, "EXISTS(SELECT * FROM sys.database_principals WHERE name = N{0} AND type = '{1}')", Formater.SqlQuoted(Name), roleType);
                }
            }
        }

        /// <summary>
        /// Generates SQL script that will drop current SQL object in the SQL database.
        /// </summary>
        public override bool ScriptDrop(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005 && IsScriptForSQLServer)
            {
                if (ObjectClass != SqlObjClass.AppRole)
                    return base.ScriptDrop(script);

                // On the pre-2005 path extended properties are dropped through DropExProperties
                // here, before sp_dropapprole.
                DropExProperties(script);

                script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
                ScriptCheckBeforeDrop(script);
                script.Write(string.Format(CultureInfo.InvariantCulture, "EXEC sp_dropapprole N{0}{1}", Formater.SqlQuoted(Name), Formater.Delimiter));
                script.Flush();
                return true;
            }

            // Permissions, extended properties and members are removed first, the reverse of the
            // create order, before any DROP statement.
            DropPermissions(script);
            DropExProperties(script);
            ScriptDropMembers(script);

            // System roles keep their principal; only their dependent items are dropped.
            if (!IsSystemRole)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
                ScriptCheckBeforeDrop(script);
                script.Write("DROP {0} {1}", ObjectClassName.ToUpperInvariant(), Formater.SquareQuoted(Name));
                script.Write(Formater.Delimiter);
            }

            script.Flush();

            return true;
        }
		#endregion
    }
}
