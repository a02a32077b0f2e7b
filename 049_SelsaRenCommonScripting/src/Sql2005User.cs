/*
 * Models a SQL Server 2005 database user and scripts CREATE USER, DROP USER and an existence check
 * against sys.database_principals. A single-letter UserType code is converted to a
 * Sql2005UserType, which decides both the FOR clause (LOGIN, CERTIFICATE or ASYMMETRIC KEY) and
 * whether WITH DEFAULT_SCHEMA is written. Below 2005 compatibility on SQL Server, every path
 * defers to the base user class. The names dbo and sys never get CREATE or DROP statements, but
 * their extended properties and permissions are still scripted.
 */
using System.IO;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Microsoft SQL Server 2005 database user
    /// </summary>
    public class Sql2005User : SqlUser, ISql2005User
    {
        private string m_userType = string.Empty;
        private Sql2005UserType m_userTypeCode;
        /// <summary>
        /// New users default to the dbo schema and an owning principal id of 1.
        /// </summary>
        private string defaultSchemaName = "dbo";
        private int owningPrincipalId = 1;
        private string owningPrincipalName = string.Empty;

        /// <summary>Constructor</summary>
        internal Sql2005User() : base() { }

        #region ISql2005User Members

        /// <summary>
        /// Returns the specific type of user object.
        /// </summary>
        [XmlSerializableAttribute()]
        public string UserType
        {
            get { return m_userType; }
            set
            {
                m_userType = value;
                // Any code other than S, U, G, K or C, including null, maps to SqlUser.
                // UserTypeCode is therefore always set once UserType has been assigned.
                switch (m_userType)
                {
                    case "S": m_userTypeCode = Sql2005UserType.SqlUser; break;
                    case "U": m_userTypeCode = Sql2005UserType.WindowsUser; break;
                    case "G": m_userTypeCode = Sql2005UserType.WindowsGroup; break;
                    case "K": m_userTypeCode = Sql2005UserType.AsymmetricKeyMappedUser; break;
                    case "C": m_userTypeCode = Sql2005UserType.CertificateMappedUser; break;
                    default: m_userTypeCode = Sql2005UserType.SqlUser; break;
                }
            }
        }

        /// <summary>Backend value of UserType property</summary>
        public Sql2005UserType UserTypeCode
        {
            get { return m_userTypeCode; }
        }

        /// <summary>
        /// Specifies the first schema that this user will search when resolving object names for Transact-SQL Statements..
        /// </summary>
        [XmlSerializableAttribute()]
        public string DefaultSchemaName
        {
            get { return defaultSchemaName; }
            set { defaultSchemaName = value; }
        }

        /// <summary>
        /// Specifies the internal ID number of the user's owner.
        /// </summary>
        [XmlSerializableAttribute()]
        public int OwningPrincipalId
        {
            get { return owningPrincipalId; }
            set { owningPrincipalId = value; }
        }

        /// <summary>
        /// Specifies the internal owner of the user. By default, this is the same as the object's ID number. 
        /// However, the ownership of an object or user can be transferred to another owner.
        /// </summary>
        [XmlSerializableAttribute()]
        public string OwningPrincipalName
        {
            get { return owningPrincipalName; }
            set { owningPrincipalName = value; }
        }

        /// <summary>
        /// UserTypeDefinition
        /// </summary>
        private string UserTypeDefinition
        {
            get
            {
                // All three login-based kinds give LOGIN, and any unlisted enum value also falls
                // through to LOGIN.
                switch (UserTypeCode)
                {
                    case Sql2005UserType.SqlUser:
                        return "LOGIN";
                    case Sql2005UserType.WindowsUser:
                        return "LOGIN";
                    case Sql2005UserType.WindowsGroup:
                        return "LOGIN";
                    case Sql2005UserType.CertificateMappedUser:
                        return "CERTIFICATE";
                    case Sql2005UserType.AsymmetricKeyMappedUser:
                        return "ASYMMETRIC KEY";
                }

                return "LOGIN";
            }
        }

        #endregion

        #region ISqlObject

        [XmlSerializableAttribute()]
        public override string Owner
        {
            // Reads return OwningPrincipalName, while writes go to base.Owner, which this getter
            // does not read.
            get { return this.OwningPrincipalName; }
            set { base.Owner = value; }
        }

        #endregion

        #region ISqlUser Members

        /// <summary>
        /// Returns true if the user object specifies a Microsoft Windows NT user.
        /// </summary>
        [XmlSerializableAttribute()]
        public override bool IsWindowsUser
        {
            // The setters discard the value, because both flags are derived from UserTypeCode.
            get { return this.UserTypeCode == Sql2005UserType.WindowsUser; }
            set { }
        }

        /// <summary>
        /// Returns true if the user object specifies a Microsoft Windows NT group.
        /// </summary>
        [XmlSerializableAttribute()]
        public override bool IsWindowsGroup
        {
            get { return this.UserTypeCode == Sql2005UserType.WindowsGroup; }
            set { }
        }

        #endregion

        #region SqlScriptObject

        public override bool ScriptCreate(System.IO.StreamWriter script)
        {
            if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && IsScriptForSQLServer)
                return base.ScriptCreate(script);

            // dbo and sys get no CREATE USER statement, but the extended properties and
            // permissions below are still scripted for them.
            if (Name != "dbo" && Name != "sys")
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
                ScriptCheckBeforeCreate(script);

                script.Write("CREATE USER {0}", Formater.SquareQuoted(Name));

                // The source clause is written before the options, producing CREATE USER name,
                // then FOR / WITHOUT LOGIN, then WITH DEFAULT_SCHEMA.
                ScriptUserSource(script);
                ScriptUserOptions(script);

                script.Write(Formater.Delimiter);
                script.Flush();
            }

            CreateExProperties(script);
            ScriptCreatePermissions(script);
            return true;
        }

        public override string ExistsStatement
        {
            get
            {
                if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && IsScriptForSQLServer)
                    return base.ExistsStatement;

                return string.Format(
                    "EXISTS(SELECT * FROM sys.database_principals WHERE [name] = N{0})",
                    Formater.SqlQuoted(this.Name));
            }
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && IsScriptForSQLServer)
                return base.ScriptDrop(script);

            // Extended properties and permissions are dropped even for dbo and sys, whose DROP
            // USER is skipped.
            DropExProperties(script);
            DropPermissions(script);

            if (Name != "dbo" && Name != "sys")
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
                ScriptCheckBeforeDrop(script);

                script.Write("DROP USER {0}", Formater.SquareQuoted(Name));

                script.Write(Formater.Delimiter);
                script.Flush();
            }
            return true;
        }

        internal virtual bool ScriptUserOptions(StreamWriter script)
        {
            bool retVal = false;

            // DEFAULT_SCHEMA is written only for SQL and Windows users with a non-empty schema
            // name. Certificate, key and group users get no options, and the method returns false
            // for them.
            if (!string.IsNullOrEmpty(DefaultSchemaName))
                if (UserTypeCode == Sql2005UserType.SqlUser || UserTypeCode == Sql2005UserType.WindowsUser)
                {
                    script.Write("{0}{1}WITH DEFAULT_SCHEMA = {2}",
                        Formater.Cr,
                        Formater.Tab,
                        Formater.SquareQuoted(DefaultSchemaName));

                    retVal = true;
                }

            return retVal;
        }

        internal virtual void ScriptUserSource(StreamWriter script)
        {
            // guest gets no source clause at all.
            if (Name == "guest")
                return;

            // A non-empty Login gives FOR followed by the type keyword and the square-quoted
            // login, for example code C gives FOR CERTIFICATE and the quoted login. An empty login
            // gives WITHOUT LOGIN.
            if (!string.IsNullOrEmpty(Login))
            {
                script.Write(
                    "{0}{1}FOR {2} {3}",
                    Formater.Cr,
                    Formater.Tab,
                    UserTypeDefinition,
                    Formater.SquareQuoted(Login));
            }
            else
            {
                script.Write("{0}{1}WITHOUT LOGIN", Formater.Cr, Formater.Tab);
            }

        }
        #endregion
    }
}
