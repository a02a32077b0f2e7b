/*
 * Wraps exactly one server-level object, such as an alert, login, job or server role, behind a
 * single Type-tagged view. Each constructor stores its object and sets Type. The Key and Name
 * properties then switch on Type and read from the one non-null wrapped object. FilterKey combines
 * the type's filter id with Name, and Filter matches it against the selected-object lists.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ServerScripting;

namespace SelsaRen.Common.Documenter.Internal
{
    /// <summary>
    /// Only the property matching Type is set; the other wrapped-object properties stay null.
    /// </summary>
    internal class ServerObject
    {
        public ServerObject(Alert alert)
        {
            Alert = alert;
            Type = ObjectType.Alert;
        }

        public ServerObject(BackupDevice backupDevice)
        {
            BackupDevice = backupDevice;
            Type = ObjectType.BackupDevice;
        }

        public ServerObject(Sql2005Credential credential)
        {
            Credential = credential;
            Type = ObjectType.Credential;
        }

        public ServerObject(Job job)
        {
            Job = job;
            Type = ObjectType.Job;
        }

        public ServerObject(LinkedServer linkedServer)
        {
            LinkedServer = linkedServer;
            Type = ObjectType.LinkedServer;
        }

        public ServerObject(Login login)
        {
            Login = login;
            Type = ObjectType.Login;
        }

        public ServerObject(Operator operatorObj)
        {
            OperatorObj = operatorObj;
            Type = ObjectType.Operator;
        }

        public ServerObject(ServerRole serverRole)
        {
            ServerRole = serverRole;
            Type = ObjectType.ServerRole;
        }

        internal Alert Alert { get; }
        internal BackupDevice BackupDevice { get; }

        internal Sql2005Credential Credential { get; }

        /// <summary>
        /// Gets object filter key
        /// </summary>
        internal string FilterKey
        {
            get
            {
                // For a server role named sysadmin, Name is "[sysadmin]", so the key ends in
                // "..[sysadmin]". Filter retries role lookups without the brackets.
                return String.Format(CultureInfo.InvariantCulture, "{0}..{1}", GeneralHelper.GetFilterIdByObjectType(Type), Name);
            }
        }
        internal Job Job { get; }

        internal string Key
        {
            get
            {
                // Only the wrapped object that matches Type is read, so the other null properties
                // are never touched.
                switch (Type)
                {
                    case ObjectType.Alert:
                        {
                            return Alert.Key;
                        }

                    case ObjectType.BackupDevice:
                        {
                            return BackupDevice.Key;
                        }
                    case ObjectType.Credential:
                        {
                            return Credential.Key;
                        }
                    case ObjectType.Job:
                        {
                            return Job.Key;
                        }
                    case ObjectType.LinkedServer:
                        {
                            return LinkedServer.Key;
                        }
                    case ObjectType.Login:
                        {
                            return Login.Key;
                        }
                    case ObjectType.Operator:
                        {
                            return OperatorObj.Key;
                        }
                    case ObjectType.ServerRole:
                        {
                            return ServerRole.Key;
                        }
                    default:
                        {
                            return String.Empty;
                        }
                }
            }
        }
        internal LinkedServer LinkedServer { get; }

        internal Login Login { get; }

        internal string Name
        {
            get
            {
                switch (Type)
                {
                    case ObjectType.Alert:
                        {
                            return Alert.Name;
                        }

                    case ObjectType.BackupDevice:
                        {
                            return BackupDevice.Name;
                        }
                    case ObjectType.Credential:
                        {
                            return Credential.Name;
                        }
                    case ObjectType.Job:
                        {
                            return Job.Name;
                        }
                    case ObjectType.LinkedServer:
                        {
                            return LinkedServer.Name;
                        }
                    case ObjectType.Login:
                        {
                            return Login.Name;
                        }
                    case ObjectType.Operator:
                        {
                            return OperatorObj.Name;
                        }
                    case ObjectType.ServerRole:
                        {
                            // Server role names are the only ones wrapped in square brackets here.
                            // This affects FilterKey and name sorting.
                            return "[" + ServerRole.Name + "]";
                        }
                    default:
                        {
                            return String.Empty;
                        }
                }
            }
        }

        internal Operator OperatorObj { get; }

        internal ServerRole ServerRole { get; }

        public ObjectType Type { get; }

        /// <summary>
        /// Returns an empty string for ObjectType.None. Otherwise it formats Name according to the
        /// documentation options through GeneralHelper.
        /// </summary>
        internal string GetQualifiedName(DocOptions options)
        {
            if (Type == ObjectType.None)
            {
                return String.Empty;
            }
            return GetSquaredName(Name, options);
        }

        private static string GetSquaredName(string name, DocOptions options)
        {
            return GeneralHelper.GetSquaredName(name, options);
        }
    }
}
