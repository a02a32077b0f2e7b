using System;
using System.Management;
using System.IO;

using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Installer.CommandLineInterface.Options;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Installer.Installation.RemoteInstallation
{
    /// <summary>
    /// Starts a program on another machine through WMI Win32_Process.Create.
    /// </summary>
    public class RemoteInstaller
    {
        public RemoteInstaller()
        {
            Impersonation = ImpersonationLevel.Impersonate;
            EnablePrivileges = true;
            UserName = "";
            Password = "";
        }

        /// <summary>
        /// Starts the configured file on the remote machine through WMI.
        /// </summary>
        public void ExecuteRemotely()
        {
            try{

                LogHelper.Log("Executing a file on remote machine.");
                ConnectionOptions oConn = new ConnectionOptions();
                oConn.Impersonation = this.Impersonation;
                oConn.EnablePrivileges = this.EnablePrivileges; 
                oConn.Username = this.UserName; 
                oConn.Password = this.Password; 
                // For example, \\SERVER1\ROOT\CIMV2. This is the namespace that holds
                // Win32_Process.
                ManagementScope oMs = new ManagementScope(string.Format( @"\\{0}\ROOT\CIMV2", RemoteMachine), oConn);
                oMs.Connect();        
                //get Win32_Process class methods and set method parameters
                ObjectGetOptions optionsGet = new ObjectGetOptions();
                ManagementPath pathWin32_Process = new ManagementPath( "Win32_Process" ); 
                ManagementClass classWin32_Process = new ManagementClass(oMs, pathWin32_Process, optionsGet);
                ManagementBaseObject inParamsCreateProcess = classWin32_Process.GetMethodParameters("Create");       
                inParamsCreateProcess["CommandLine"] = GetCommandLine();
                
                // Create only starts the process and returns without waiting for it. A returnValue
                // of 0 means the process was started.
                ManagementBaseObject outParams = classWin32_Process.InvokeMethod("Create", inParamsCreateProcess, null );
                LogHelper.Log("Creation of the process returned: ", outParams["returnValue"]);
                LogHelper.Log("Process ID: ", outParams["processId"]);
                

            }
            // if remote installation fails, we do not want rest of the process to fail, so let's just log it
            catch (Exception ex)
            {
                LogHelper.Log(ex, "Error executing file on remote machine.");
            }
        }

        private object GetCommandLine()
        {
            // For example, C:\temp\SelsaRenComply.exe followed by the parameters.
            return Path.Combine(RemoteFolder, Filename) + " " + Params;
        }

        public string RemoteFolder{get;set;}

        public string Filename { get; set; }

        public string UserName{get;set;}

        public string Password { get; set;  }

        public ImpersonationLevel Impersonation { get; set; }

        public bool EnablePrivileges { get; set; }

        public string RemoteMachine { get; set; }

        public string Params { get; set; }

        /// <summary>
        /// Only starts the file and expects SelsaRenComply.exe to already exist in C:\temp on the
        /// remote machine. This machine's name is passed as the central instance address.
        /// </summary>
        internal static void InstallRemote(InstallRemoteOptions installRemoteOptions)
        {
            LogHelper.Log("Installing auditing instance on remote machine: ", installRemoteOptions.RemoteMachine);

            var auditingInstaller = new RemoteInstaller
            {
                RemoteMachine = installRemoteOptions.RemoteMachine,
                RemoteFolder = @"C:\temp",
                Filename = "SelsaRenComply.exe",
                Params = MiscFormatting.FormatWith(@"/LOG=setuplog.txt /SILENT --Components Auditing --CentralInstanceAddress {0} --IsSilent true --ServiceCredentialsUsername ""NT Authority\Network Service""", Environment.MachineName)
            };

            auditingInstaller.ExecuteRemotely();
        }
    }
}
