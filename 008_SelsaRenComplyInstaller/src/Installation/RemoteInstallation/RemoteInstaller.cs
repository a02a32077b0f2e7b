/*
 * Starts the setup executable on another Windows machine through WMI. InstallRemote fills in the
 * target machine, remote folder, file name and silent-install parameters. ExecuteRemotely then
 * connects to that machine's CIMV2 namespace and calls Win32_Process.Create with the combined
 * command line. The result code and process ID are only logged.
 */
using SelsaRen.Comply.Installer.CommandLineInterface.Options;
using System;
using System.IO;
using System.Management;

namespace SelsaRen.Comply.Installer.Installation.RemoteInstallation
{
    public class RemoteInstaller
    {
        public RemoteInstaller()
        {
            // The defaults impersonate the caller with privileges enabled and empty credentials,
            // and InstallRemote leaves them unchanged.
            Impersonation = ImpersonationLevel.Impersonate;
            EnablePrivileges = true;
            UserName = "";
            Password = "";
        }

        public void ExecuteRemotely()
        {
            try
            {
                LogHelper.Log("Executing a file on remote machine.");

                ConnectionOptions options =
                    new ConnectionOptions();
                ManagementScope scope;

                options.Impersonation = Impersonation;
                options.EnablePrivileges = EnablePrivileges;
                options.Username = UserName;
                options.Password = Password;
                // For example, RemoteMachine "srv01" gives the scope path \\srv01\ROOT\CIMV2.
                scope = new ManagementScope(string.Format(@"\\{0}\ROOT\CIMV2", RemoteMachine), options);

                scope.Connect();

                //Create an object from win32_process class
                ObjectGetOptions objectGetOptions = new ObjectGetOptions();
                // The class object is fetched only to get the input parameters for its Create
                // method and to invoke that method.
                ManagementPath managementPath = new ManagementPath("Win32_Process");
                ManagementClass processClass = new ManagementClass(scope, managementPath, objectGetOptions);
                ManagementBaseObject inParams = processClass.GetMethodParameters("Create");

                //Assiging the value to command line parameter
                inParams["CommandLine"] = GetCommandLine();

                // Create starts the process and returns without waiting for it to finish.
                // returnValue and processId come back in outParams.
                ManagementBaseObject outParams = processClass.InvokeMethod("Create", inParams, null);
                LogHelper.Log("Creation of the process returned: ", outParams["returnValue"]);
                LogHelper.Log("Process ID: ", outParams["processId"]);
            }
            catch (Exception ex)
            {
                // Every failure, including a failed connection, is logged and swallowed, so
                // callers of ExecuteRemotely and InstallRemote receive no error.
                LogHelper.Log(ex, "Error executing file on remote machine.");
            }
        }

        private object GetCommandLine()
        {
            // Example: C:\temp + SelsaRenAudit.exe + params gives "C:\temp\SelsaRenAudit.exe
            // /LOG=...". The path is unquoted, so a folder with spaces would split.
            return Path.Combine(RemoteFolder, Filename) + " " + Params;
        }

        public string RemoteFolder { get; set; }

        public string Filename { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public ImpersonationLevel Impersonation { get; set; }

        public bool EnablePrivileges { get; set; }

        public string RemoteMachine { get; set; }

        public string Params { get; set; }

        internal static void InstallRemote(InstallRemoteOptions installRemoteOptions)
        {
            LogHelper.Log("Installing auditing instance on remote machine: ", installRemoteOptions.RemoteMachine);

            RemoteInstaller remoteInstaller = new RemoteInstaller();

            remoteInstaller.RemoteMachine = installRemoteOptions.RemoteMachine;
            remoteInstaller.RemoteFolder = @"C:\temp";
            remoteInstaller.Filename = "SelsaRenAudit.exe";
            // The remote setup installs only the Auditing component, silently. It uses this
            // machine's name as the central instance address and runs its service as Network
            // Service.
            remoteInstaller.Params = 
            $@"/LOG=setuplog.txt /SILENT --Components Auditing --CentralInstanceAddress {Environment.MachineName} --IsSilent true --ServiceCredentialsUsername ""NT Authority\Network Service""";

            remoteInstaller.ExecuteRemotely();
        }
    }
}
