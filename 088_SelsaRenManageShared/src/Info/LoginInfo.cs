/*
 * Holds a SQL Server login's name and password as its serialized data. It also carries roles, an
 * authentication type and a selection flag that are not data members, and formats the roles and
 * authentication type as display text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SelsaRen.Manage.Shared.Classes;
using SelsaRen.Manage.Shared.Enums;
using System.Text;

namespace SelsaRen.Manage.Shared.Info
{
    [DataContract]
    public class LoginInfo : EncryptedSerializer<LoginInfo>
    {
        public bool MustChangePassword { get; set; } = false;

        public LoginInfo()
        {
           
        }

        /// <summary>
        /// Copies only Login and Password, and a null source leaves both null. A call with no
        /// arguments binds to the parameterless constructor instead.
        /// </summary>
        public LoginInfo(LoginInfo info = null)
        {
            if (info != null)
            {
                Login = info.Login;
                Password = info.Password;
            }
        }

        public LoginInfo(string login, string password)
        {
            Login = login;
            Password = password;
        }

        [DataMember(EmitDefaultValue = false)]
        public string Login { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Password { get; set; }

        public LoginTypeEnum LoginType { get; set; }

        public List<ServerRoleInfo> Roles { get; set; }

        public bool Checker { get; set; }

        /// <summary>
        /// Joins role names with ", " and cuts the final separator, so roles sysadmin and dbcreator
        /// give "sysadmin, dbcreator" and an empty list gives an empty string.
        /// </summary>
        public string RolesDisplay
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                foreach (ServerRoleInfo role in Roles)
                {
                    sb.Append(role.ServerRoleName + ", ");
                }

                if (sb.Length > 0)
                {
                    sb.Length -= 2;
                }
                return sb.ToString();
            }
        }

        public string AuthenticationDisplay => LoginType.ToString();

        /// <summary>
        /// SQL_LOGIN and WINDOWS_LOGIN are matched exactly and any other text becomes Other. A null
        /// argument leaves LoginType as it was.
        /// </summary>
        public void SetAuthenticationMode(string auth)
        {
            if (auth != null)
            {
                switch (auth)
                {
                    case "SQL_LOGIN":
                        LoginType = LoginTypeEnum.SQLServer;
                        break;
                    case "WINDOWS_LOGIN":
                        LoginType = LoginTypeEnum.Windows;
                        break;
                    default:
                        LoginType = LoginTypeEnum.Other;
                        break;
                }
            }
        }
    }
}
