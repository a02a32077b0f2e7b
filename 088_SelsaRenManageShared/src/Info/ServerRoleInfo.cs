/*
 * Names a server role and carries a Checker flag; its text, equality and hashing all come from
 * ServerRoleName, compared case-sensitively.
 */
using System;

namespace SelsaRen.Manage.Shared.Info
{
    public class ServerRoleInfo
    {
        public string ServerRoleName { get; set; }

        public bool Checker { get; set; }

        public override string ToString()
        {
            return ServerRoleName.ToString();
        }

        public override bool Equals(object obj)
        {
            ServerRoleInfo other = obj as ServerRoleInfo;
            if (other == null)
            {
                return false;
            }
            return this.ServerRoleName.Equals(other.ServerRoleName);
        }

        /// <summary>
        /// Hashes the role passed in rather than this one, giving the same value that GetHashCode
        /// returns for an equal role.
        /// </summary>
        public int GetHashCode(ServerRoleInfo obj)
        {
            return obj.ServerRoleName.GetHashCode();
        }

        public override int GetHashCode()
        {
            return this.ServerRoleName.GetHashCode();
        }
    }
}
