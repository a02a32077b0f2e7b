using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents SQL Server 2012 user
    /// </summary>
    public class Sql2012User : Sql2008User, ISql2012User
    {
        #region Constants

        /// <summary>
        /// Represents authentication type for none (user with no login)
        /// </summary>
        public const int AUTHENTICATION_TYPE_NONE = 0;

        /// <summary>
        /// Represents authentication type for with login
        /// </summary>
        public const int AUTHENTICATION_TYPE_INSTANCE = 1;

        /// <summary>
        /// Represents authentication type for with password
        /// </summary>
        public const int AUTHENTICATION_TYPE_DATABASE = 2;

        /// <summary>
        /// Represents authentication type for windows
        /// </summary>
        public const int AUTHENTICATION_TYPE_WINDWOWS = 3;

        /// <summary>
        /// Temporarily enforced password
        /// </summary>
        private const string DEFAULT_PASSWORD = "p@ssw0rd";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Holds current authentication type
        /// </summary>
        private int m_authenticationType;

        /// <summary>
        /// Scripted as DEFAULT_LANGUAGE only when it is non-empty and the target is not Azure.
        /// </summary>
        private string m_defaultLanguageName;

        #endregion Fields

        #region Construction
        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012User()
        {
        }

        /// <summary>
        /// Represents authentication for user
        /// </summary>
        [XmlSerializable]
        public int AuthenticationType
        {
            get
            {
                return m_authenticationType;
            }
            // Values outside 0 to 3 are silently ignored and the previous authentication type is
            // kept; no exception is raised.
            set
            {
                if (value >= AUTHENTICATION_TYPE_NONE && value <= AUTHENTICATION_TYPE_WINDWOWS)
                {
                    m_authenticationType = value;
                }
            }
        }

        /// <summary>
        /// Represents user default language
        /// </summary>
        [XmlSerializable]
        public string DefaultLanguageName
        {
            get
            {
                return m_defaultLanguageName;
            }
            set
            {
                m_defaultLanguageName = value;
            }
        }

        #endregion Construction

        #region Properties overrides

        #endregion Properties overrides

        #region Methods overrides

        /// <summary>
        /// Below level 110 on SQL Server, the inherited options are used. Otherwise each option is
        /// added to a single WITH clause. The return value tells whether anything was written.
        /// </summary>
        internal override bool ScriptUserOptions(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2012 && IsScriptForSQLServer)
                return base.ScriptUserOptions(script);

            bool writed = false;

            // A contained database user (SqlUser) with database authentication gets a fixed
            // placeholder password. Azure targets skip it.
            if (m_authenticationType == AUTHENTICATION_TYPE_DATABASE && UserTypeCode == Sql2005UserType.SqlUser && !IsScriptForAzure)
            {
                WriteUserWithOption(script, string.Format(CultureInfo.InvariantCulture, "PASSWORD = {0}", Formater.SqlQuoted(DEFAULT_PASSWORD)), writed);

                writed = true;
            }

            // The default schema is written only for SQL users or Windows users.
            if (!string.IsNullOrEmpty(DefaultSchemaName))
            {
                if (UserTypeCode == Sql2005UserType.SqlUser || UserTypeCode == Sql2005UserType.WindowsUser)
                {
                    WriteUserWithOption(script, string.Format(CultureInfo.InvariantCulture, "DEFAULT_SCHEMA = {0}", Formater.SquareQuoted(DefaultSchemaName)), writed);

                    writed = true;
                }
            }

            // Unlike the schema, the language is never scripted for Azure. This is the last
            // option, so writed is not updated after it.
            if (!string.IsNullOrEmpty(m_defaultLanguageName) && !IsScriptForAzure)
            {
                if (UserTypeCode == Sql2005UserType.SqlUser || UserTypeCode == Sql2005UserType.WindowsUser)
                {
                    WriteUserWithOption(script, string.Format(CultureInfo.InvariantCulture, "DEFAULT_LANGUAGE = {0}", Formater.SquareQuoted(DefaultLanguageName)), writed);
                }
            }

            return writed;
        }

        /// <summary>
        /// The first option opens the clause with a new line, a tab and WITH, and each later option
        /// is prefixed by a comma. For example, two options produce "WITH PASSWORD = '...',
        /// DEFAULT_SCHEMA = [s]".
        /// </summary>
        protected void WriteUserWithOption(StreamWriter script, string option, bool withWrited)
        {
            if (!withWrited)
            {//Is it first option in statement?
                script.Write("{0}{1}WITH ", Formater.Cr, Formater.Tab);
            }
            else
            {
                script.Write(", ");
            }

            script.Write(option);
        }

        /// <summary>
        /// Below level 110 on SQL Server, the base source clause is used unchanged.
        /// </summary>
        internal override void ScriptUserSource(StreamWriter script)
        {
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2012 && IsScriptForSQLServer)
            {
                base.ScriptUserSource(script);

                return;
            }

            // Database-authenticated users have no login source, so the inherited source clause is
            // suppressed for them.
            if (AuthenticationType == AUTHENTICATION_TYPE_DATABASE)
                return;

            // Windows users with no login name also skip the source clause.
            if (AuthenticationType == AUTHENTICATION_TYPE_WINDWOWS && string.IsNullOrEmpty(Login))
                return;

            base.ScriptUserSource(script);
        }
        #endregion Methods overrides

    }

}
