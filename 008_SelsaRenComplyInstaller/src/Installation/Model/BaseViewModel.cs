/*
 * A view model for the installer wizard pages. It keeps the InstallerOptions given at construction
 * and a bindable Servers list. Each Validate method returns null on success, or a message for the
 * user on failure. The checks cover SQL sysadmin rights, whether the central repository database
 * exists, disk space, whether the central instance can be reached, Windows credentials through
 * PrincipalContext, the data folder and the SQL Server version. Some validators also write values
 * back into InstallerOptions, and the two Load methods clear and refill Servers.
 */
using SelsaRen.Comply.Installer.Installation.Enums;
using SelsaRen.Comply.Installer.Wizardry.Resources;
using SelsaRen.Comply.Shared.DotNet;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using SelsaRen.Comply.Shared.Communication;
using System.Linq;
using System.IO;
using SelsaRen.Comply.Crd.Api;
using SelsaRen.Comply.Shared.Messages;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers.Sql;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Installation.Model
{
    public class BaseViewModel
    {
        public BaseViewModel(InstallerOptions options)
        {
            InstallerOptions = options;
            // Servers is created only here; the load methods clear and refill this same instance
            // instead of replacing it.
            Servers = new BindingListEx<ServerData>();
        }
        public BindingListEx<ServerData> Servers { get; private set; }


        /// <summary>
        /// Cache for LoginAuthentication, filled on the first read of the property and reused after
        /// that.
        /// </summary>
        List<Tuple<bool, string>> m_loginAuthentication;
        public IEnumerable<Tuple<bool, string>> LoginAuthentication
        {
            get
            {
                // The pairs map true to Windows authentication and false to SQL authentication, in
                // that order.
                if (object.ReferenceEquals(m_loginAuthentication, null))
                {
                    m_loginAuthentication = new List<Tuple<bool, string>>();
                    m_loginAuthentication.Add(Tuple.Create(true, InstallerStrings.AuthWindows));
                    m_loginAuthentication.Add(Tuple.Create(false, InstallerStrings.AuthSql));
                }
                return m_loginAuthentication;
            }
        }

        public InstallerOptions InstallerOptions { get; private set; }

        string m_webDomain;
        /// <summary>
        /// The setter updates both the local field and InstallerOptions.Web.Domain. The getter
        /// reads only the field, so a domain written straight into the options does not show up
        /// here.
        /// </summary>
        public string WebDomainBind
        {
            get { return m_webDomain; }
            set
            {
                m_webDomain = value;
                InstallerOptions.Web.Domain = value;
            }
        }
        
        /// <summary>
        /// Central and Auditing installs take precedence. The web console check runs only when
        /// neither of those flags is set. Null is returned when the relevant check passes or when
        /// none of the three flags is present.
        /// </summary>
        public string ValidateLogin()
        {
            if (InstallerOptions.InstallType.HasFlag(InstallType.InstallCentral) || InstallerOptions.InstallType.HasFlag(InstallType.InstallAuditing))
            {
                // Central and Auditing need a login that can connect and has sysadmin rights on
                // the session's server.
                if (!Utils.CheckConnectionAndSqlUserIsSysAdmin(new InstanceName(InstallerOptions.Session.ServerName, false, null)))
                {
                    return string.Format(InstallerStrings.CredentialsInsuficiantRightsForSqlServer,
                        InstallerOptions.Session.ServerName);
                }

            }
            else if (InstallerOptions.InstallType.HasFlag(InstallType.InstallWebConsole))
            {
                // A web console install needs a central repository database that already exists on
                // the selected server.
                if (!CrdInstaller.IsCrdInstalled(InstallerOptions.Session.ConnectionString))
                {
                    return InstallerStrings.CentralInstanceIsNotInstalledOnSelectedServer;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when the drive holding SQL Server's default data path has less than
        /// 5368709120 bytes free (5 × 1024³, i.e. 5 GiB).
        /// </summary>
        internal bool NotEnoughDiskSpaceForCrd()
        {
            var defaultSqlServerPath = DefaultSqlServerPaths.GetDefaultSqlServerPaths(InstallerOptions.Session.ConnectionString);
            // Only the root of the default data path is used, so the free space is measured for
            // the whole drive.
            var drive = new DriveInfo(Path.GetPathRoot(defaultSqlServerPath.DefaultData));
            return drive.AvailableFreeSpace < 5368709120;
        }

        /// <summary>
        /// Applies only to Central installs. It fails when the repository database already exists
        /// and puts the name "SelsaRenCrd" and the server name into the message.
        /// </summary>
        public string ValidateCrd()
        {
            if (InstallerOptions.InstallType.HasFlag(InstallType.InstallCentral))
            {
                if (CrdInstaller.IsCrdInstalled(InstallerOptions.Session.ConnectionString))
                {
                    return string.Format(InstallerStrings.CentralRepositoryDatabaseAlreadyExistsValidationMessage, "SelsaRenCrd", InstallerOptions.Session.ServerName);
                }
            }
            return null;
        }

        /// <summary>
        /// With isCentral true the query passes (true, false), otherwise (false, true). Each
        /// installed instance is listed by its AccessName.
        /// </summary>
        internal void LoadInstalledInstances(bool isCentral)
        {
            Servers.Clear();
            var installedInstances = isCentral ? Utils.GetInstalledComplyInstances(true, false) : Utils.GetInstalledComplyInstances(false, true);

            foreach (var complyInstanceId in installedInstances)
            {
                Servers.Add(new ServerData(complyInstanceId.Name.AccessName));
            }
        }

        /// <summary>
        /// Lists local SQL instances from the registry, sorted by FullName, that do not yet host an
        /// instance of the chosen kind. For example, with registry instances A and B and B already
        /// installed, only A is added.
        /// </summary>
        internal void LoadAvailableInstances(bool isCentral)
        {
            Servers.Clear();
            var sqlInstances = Utils.ReadLocalServersFromRegistry().OrderBy(i => i.FullName);
            var installedInstances = isCentral ? Utils.GetInstalledComplyInstances(true, false) : Utils.GetInstalledComplyInstances(false, true);

            foreach (var sqlInstance in sqlInstances)
            {
                // Instances are matched on equality of the Name objects, not of their display
                // strings.
                if (!(installedInstances.Any(p => p.Name == sqlInstance)))
                {
                    Servers.Add(new ServerData(sqlInstance.AccessName));
                }
            }
        }


        /// <summary>
        /// A blank address fails at once, before any connection is tried.
        /// </summary>
        internal string ValidateCaAddress()
        {
            if (InstallerOptions.CentralComplyInstanceAddress.IsNullOrWhiteSpace())
            {
                return InstallerStrings.CentralInstanceAddressCannotBeBlank;
            }
            var comm = new ClientCommunicationManager(new InstanceManagerCommunicationId(Environment.MachineName),
                new CentralCommunicationId(InstallerOptions.CentralComplyInstanceAddress, InstallerOptions.CentralInstancePort));
            
            string result = null;
            try
            {
                comm.Start();
                // Waits up to 10000 ms for the connection. Connected is checked afterwards because
                // the wait itself does not decide success.
                comm.WaitForConnection(10000);
                if (comm.Connected)
                {
                    // Sends an identification message; the reply must pass every condition in
                    // IsSuccess.
                    var reply = comm.SendMessage(new CommIdMessage(), BaseCommunicationManager.SEND_MESSAGE_TIMEOUT);
                    if (!IsSuccess(reply))
                    {
                        // A null reply adds nothing after the fixed text.
                        result = "Error validating central instance address and port. " + (reply != null ? reply.Error : "");
                    }
                }
                else
                {
                    result = "Error connecting to central instance at the specified address.";
                }
                // Stop runs on the normal path and again in the catch block, so the manager is
                // stopped whether or not an exception is thrown.
                comm.Stop();

                if (!string.IsNullOrWhiteSpace(result))
                {
                    LogHelper.Log(result);
                }
            }
            catch (Exception ex)
            {
                comm.Stop();
                result = "Error connecting to central instance at the specified address.";
                // Any exception replaces an earlier result with the generic connection error and
                // logs the exception.
                LogHelper.Log(ex, result);
            }
            return result;
        }

        /// <summary>
        /// A reply counts as success only when it is non-null, has a blank Error, has Success set,
        /// and finished in the Normal state.
        /// </summary>
        private bool IsSuccess<T>(ReplyMessage<T> reply) where T : CommMessageBase
        {
            return (reply != null) && string.IsNullOrWhiteSpace(reply.Error) && reply.Success &&
                   reply.FinishState == ProcessingFinishState.Normal;
        }

        /// <summary>
        /// Network Service accounts skip every check and return null. A domain that is blank or
        /// equal to this machine's name is checked against the local machine; any other domain is
        /// checked against that domain with Negotiate.
        /// </summary>
        internal string ValidateCredentials()
        {
            var creds = InstallerOptions.Credentials;
            if (InstallerOptions.Credentials.AccountType != DomainCredentials.AccountTypes.AccountNetworkService)
            {
                if (creds.Username.IsNullOrWhiteSpace() || creds.Password.IsNullOrWhiteSpace())
                {
                    return InstallerStrings.PleaseEnterAUsernameAndPassword;
                }
                else
                {
                    if (!creds.Domain.IsNullOrWhiteSpace() && !string.Equals(creds.Domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            using (var context = new PrincipalContext(ContextType.Domain, creds.Domain))
                            {
                                if (!context.ValidateCredentials(creds.Username, creds.Password, ContextOptions.Negotiate))
                                {
                                    return InstallerStrings.CredentialsIncorrect;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception from contacting the domain is returned to the user as
                            // its raw message.
                            return ex.Message;
                        }
                    }
                    else
                    {
                        try
                        {
                            using (var context = new PrincipalContext(ContextType.Machine))
                            {
                                if (!context.ValidateCredentials(creds.Username, creds.Password, ContextOptions.Negotiate))
                                {
                                    return InstallerStrings.CredentialsIncorrect;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            return ex.Message;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike ValidateCredentials, this one has no Network Service bypass and calls
        /// ValidateCredentials without context options.
        /// </summary>
        internal string ValidateWebCredentials()
        {
            var creds = InstallerOptions.Web;
            if (creds.Username.IsNullOrWhiteSpace() || creds.Password.IsNullOrWhiteSpace())
            {
                return InstallerStrings.PleaseEnterAUsernameAndPassword;
            }
            else
            {
                if (!creds.Domain.IsNullOrWhiteSpace() && !string.Equals(creds.Domain, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        using (var context = new PrincipalContext(ContextType.Domain, creds.Domain))
                        {
                            if (!context.ValidateCredentials(creds.Username, creds.Password))
                            {
                                return InstallerStrings.CredentialsIncorrect;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Domain failures are logged and returned with a fixed prefix.
                        LogHelper.Log(ex, "Error validating domain credentials:");
                        return "Error validating domain credentials:".FormatAuto(ex.Message);
                    }
                }
                else
                {
                    try
                    {
                        using (var context = new PrincipalContext(ContextType.Machine))
                        {
                            if (!context.ValidateCredentials(creds.Username, creds.Password))
                            {
                                return InstallerStrings.CredentialsIncorrect;
                            }
                        }
                    }
                    catch (PrincipalException ex)
                    {
                        LogHelper.Log(ex, "Error validating local machine credentials:");
                        return "Error validating local machine credentials:".FormatAuto(ex.Message);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates the folder if it does not exist. It stores the path in DataFolder only when no
        /// exception is thrown.
        /// </summary>
        internal string ValidateFolderPath(string folder)
        {
            try
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Trailing backslashes are removed, so "C:\Data\\" is stored as "C:\Data".
                InstallerOptions.DataFolder = folder.TrimEnd("\\".ToCharArray());
                return null;
            }
            catch (Exception ex)
            {
                // The message is formatted with the exception object itself, not with its Message.
                return InstallerStrings.PleaseEnterADifferentFolderPathThereWasAnErrorTrying.FormatAuto(ex);
            }
        }

        /// <summary>
        /// Applies only to Central installs. Servers older than Sql2008 are rejected.
        /// </summary>
        internal string ValidateSqlServerVersion()
        {
            if (InstallerOptions.InstallType.HasFlag(InstallType.InstallCentral))
            {
                var version = SqlHelper.ServerVersion(InstallerOptions.Session.ConnectionString);
                if (version < SqlVersion.Sql2008)
                {
                    // "Sql" is removed from the version name, so a value named Sql2005 would
                    // appear as "2005" in the message.
                    return string.Format(InstallerStrings.CantInstallCentral_OldSqlServer, version.ToString().Replace("Sql", null));
                }
            }
            return null;
        }
    }
}
