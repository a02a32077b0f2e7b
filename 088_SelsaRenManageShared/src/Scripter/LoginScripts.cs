/*
 * Builds T-SQL text for login and server-role management without running it. Names pass through
 * QuoteIdentifier and text values through EscapeLiteral before they are spliced in. A ']' or a
 * quote in the input is therefore doubled instead of closing the identifier or the literal.
 */
using System.Text;
using SelsaRen.Manage.Shared.Info;

namespace SelsaRen.Manage.Shared.Scripter
{
    public class LoginScripts
    {
        /// <summary>
        /// Doubles each ']' and then wraps the name in brackets, e.g. a]b becomes [a]]b]; a null
        /// name gives [].
        /// </summary>
        internal static string QuoteIdentifier(string name)
        {
            return "[" + name?.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Doubles single quotes, e.g. it's becomes it''s; null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Writes one ADD MEMBER line for each role in login.Roles, in list order; a login with no
        /// roles gives an empty string.
        /// </summary>
        public string BuildAlterServerRoleScript(LoginInfo login)
        {
            StringBuilder sqlScript = new StringBuilder();
            {
                foreach (ServerRoleInfo serverRole in login.Roles)
                {
                    sqlScript.AppendLine("ALTER SERVER ROLE " + QuoteIdentifier(serverRole.ServerRoleName) + " ADD MEMBER " + QuoteIdentifier(login.Login) + ";");
                }
            }
            return sqlScript.ToString();
        }

        /// <summary>
        /// Runs the same loop as the add script but with DROP MEMBER, so one LoginInfo can undo the
        /// memberships it added.
        /// </summary>
        public string BuildDropServerRoleScript(LoginInfo login)
        {
            StringBuilder sqlScript = new StringBuilder();
            {
                foreach (ServerRoleInfo serverRole in login.Roles)
                {
                    sqlScript.AppendLine("ALTER SERVER ROLE " + QuoteIdentifier(serverRole.ServerRoleName) + " DROP MEMBER " + QuoteIdentifier(login.Login) + ";");
                }
            }
            return sqlScript.ToString();
        }
        /// <summary>
        /// editMode picks ALTER or Create, windowsLogin picks FROM WINDOWS or a password clause,
        /// and MUST_CHANGE follows when login.MustChangePassword is set. E.g. login app, password
        /// it's, both flags false and must-change set gives Create LOGIN [app] WITH PASSWORD =
        /// 'it''s' MUST_CHANGE;
        /// </summary>
        public string BuildLoginScript(LoginInfo login, bool editMode = false, bool windowsLogin = false)
        {
            StringBuilder sqlScript = new StringBuilder();
            if (editMode)
            {
                sqlScript.Append("ALTER LOGIN");
            }
            else
            {
                sqlScript.Append("Create LOGIN");
            }
            sqlScript.Append(" " + QuoteIdentifier(login.Login));
            if (windowsLogin)
            {
                sqlScript.Append(" FROM WINDOWS");
            }
            else
            {
                sqlScript.Append(" WITH PASSWORD = '" + EscapeLiteral(login.Password) + "'");
            }
            if (login.MustChangePassword)
            {
                sqlScript.Append(" MUST_CHANGE");
            }
            sqlScript.Append(";");
            return sqlScript.ToString();
        }

        /// <summary>
        /// Doubles ']' inline, the same way QuoteIdentifier does, so a]b gives DROP LOGIN [a]]b].
        /// </summary>
        public string DropLoginScript(string login)
        {
            StringBuilder sqlScript = new StringBuilder();
            sqlScript.Append(@"DROP LOGIN [%login_name%]");
            sqlScript.Replace("%login_name%", login?.Replace("]", "]]"));
            return sqlScript.ToString();
        }

        /// <summary>
        /// Skips principal types G and R (Windows groups and server roles). The left join keeps
        /// logins that have no sys.sql_logins row, and their password_hash is then null.
        /// </summary>
        public string GetAllLoginsScript()
        {
            StringBuilder sqlScript = new StringBuilder();
            sqlScript.Append(@"select sp.name as login,
       sp.type_desc as login_type,
       sl.password_hash,
       sp.create_date,
       sp.modify_date,
       case when sp.is_disabled = 1 then 'Disabled'
            else 'Enabled' end as status
from sys.server_principals sp
left join sys.sql_logins sl
          on sp.principal_id = sl.principal_id
where sp.type not in ('G', 'R')
order by sp.name;");
            return sqlScript.ToString();
        }

        /// <summary>
        /// The text has no braces, so AppendFormat copies it unchanged; the public role is left
        /// out.
        /// </summary>
        public string GetAllServerRolesScript()
        {
            StringBuilder sqlScript = new StringBuilder();
            sqlScript.AppendFormat(@"SELECT name from sys.server_principals
WHERE type_desc = 'SERVER_ROLE' AND name != 'public'");
            return sqlScript.ToString();
        }

        /// <summary>
        /// Puts the escaped name into the quoted placeholder, e.g. x'y is matched as 'x''y'.
        /// </summary>
        public string GetLoginServerRolesScript(string login)
        {
            StringBuilder sqlScript = new StringBuilder();
            sqlScript.AppendFormat(@"SELECT  role.name AS RoleName,
    member.name AS MemberName
FROM sys.server_role_members
JOIN sys.server_principals AS role
    ON sys.server_role_members.role_principal_id = role.principal_id
JOIN sys.server_principals AS member
    ON sys.server_role_members.member_principal_id = member.principal_id
	WHERE member.name = '%login_name%'");
            sqlScript.Replace("%login_name%", EscapeLiteral(login)); 
            return sqlScript.ToString();
        }
    }
}
