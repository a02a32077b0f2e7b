using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace SelsaRen.Ssc.Host.NtService
{
   /// <summary>
   /// RunInstaller(true) lets the .NET install tools find this installer in the assembly.
   /// </summary>
   [RunInstaller(true)]
   public class HostServiceInstaller : Installer
   {
      private System.ComponentModel.IContainer components;

      public HostServiceInstaller()
      {
         InitializeComponent();

         // A ServiceInstaller needs a ServiceProcessInstaller in the same Installers collection.
         var spi = new ServiceProcessInstaller();
         var si = new ServiceInstaller();

         // service will be created with NT AUTHORITY/Local System account
         spi.Account = ServiceAccount.LocalSystem;

         // display name of the service
         si.DisplayName = HostService.SERVICE_DISPLAY_NAME;
         // service name
         si.ServiceName = HostService.SERVICE_NAME;
         // service description
         si.Description = HostService.SERVICE_DESCRIPTION;
         // type of start is automatic
         si.StartType = ServiceStartMode.Automatic;

         // install service when install across .net installer
         Installers.Add(spi);
         Installers.Add(si);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         components = new System.ComponentModel.Container();
      }

      #endregion
   }
}
