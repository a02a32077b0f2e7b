/*
 * Serves as the executable's controller: one lazily created instance wraps a HostService and adds
 * two command-line switches to the base controller. "--add" builds an ApplicationConfiguration
 * from positional arguments and passes it to ApplicationManager. "--remove" asks an SscController
 * on this machine to remove services under a base folder. Before an uninstall that is not an
 * upgrade, services are removed through localhost, and any failure there is only logged.
 */
using System;
using SelsaRen.Common.Logging;
using SelsaRen.Common.NtService;
using SelsaRen.Ssc.Communication;
using SelsaRen.Ssc.Host.NtService;

namespace SelsaRen.Ssc.Host
{
   class HostController : ServiceControllerBase
   {
      /// <summary>
      /// Lazy&lt;T&gt;, in its default thread-safe mode, builds the single instance once, on the
      /// first read of Instance.
      /// </summary>
      private static readonly Lazy<HostController> s_instance = new Lazy<HostController>(() => new HostController());

      private HostController()
      {
         NtService = new HostService();
      }

      public static HostController Instance
      {
         get
         {
            return s_instance.Value;
         }
      }

      /// <summary>
      /// Returns true when the switch is handled here, with returnCode holding that command's exit
      /// code; any other switch gives false and code 0.
      /// </summary>
      protected override bool CheckCustomParameters(string parameter, string[] args, out int returnCode)
      {
         switch (parameter)
         {
            case "--add":
               returnCode = AddConfig(args);
               return true;
            case "--remove":
               returnCode = RemoveAllConfig(args);
               return true;

            default:
               returnCode = 0;
               return false;
         }
      }

      protected override void InitializeLogging()
      {
         SscServer.InitializeLogging("");
      }

      protected override bool IsDebugMode()
      {
         return false;
      }

      protected override void PreUninstall(bool isUpgrade)
      {
         // Upgrades skip removal; only a plain uninstall clears the running services.
         if (isUpgrade)
            return;

         try
         {
            ConsoleLogger.Info("Removing all running services.", HostService.SERVICE_DISPLAY_NAME);
            var controller = new SscController("localhost");
            controller.RemoveAllServices();
         }
         catch (Exception e)
         {
            ConsoleLogger.Exception(e);
         }
      }

      private static int AddConfig(string[] args)
      {
         try
         {
            // Indexes 1 to 4 are read, so at least five entries are needed; args[0] is not used
            // here.
            if (args.Length < 5)
            {
               ConsoleLogger.Info("Incorrect number of arguments for add service configuration: {0} ({1})", args.Length,
                                  String.Join(" ", args));
               return (int)ExitCodes.INCORRECT_NUMBER_OF_ARGUMENTS;
            }

            int processId;
            // When args[1] is not an integer, TryParse leaves processId at 0, and the
            // configuration is still added with that id.
            Int32.TryParse(args[1], out processId);
            string module = args[2];
            string basePath = args[3];
            bool verboseLogging;
            Boolean.TryParse(args[4], out verboseLogging);

            var config = new ApplicationConfiguration(processId, basePath, module, "", "", "", "");
            ApplicationManager.Instance.AddOrUpdateConfigurationExternally(config);
            return (int)ExitCodes.OK;
         }
         catch (Exception e)
         {
            ConsoleLogger.Exception(e);
            return (int)ExitCodes.UNHANDLED_EXCEPTION;
         }
      }

      private static int RemoveAllConfig(string[] args)
      {
         try
         {
            if (args.Length < 2)
            {
               ConsoleLogger.Info("Incorrect number of arguments for remove all base service configuration: {0} ({1})",
                                  args.Length,
                                  String.Join(" ", args));
               return (int)ExitCodes.INCORRECT_NUMBER_OF_ARGUMENTS;
            }

            string basePath = args[1];
            var controller = new SscController(Environment.MachineName);
            // The controller's own result is passed through unchanged as the exit code.
            return controller.RemoveAllServicesWithBaseFolder(basePath);
         }
         catch (Exception e)
         {
            ConsoleLogger.Exception(e);
            return (int)ExitCodes.UNHANDLED_EXCEPTION;
         }
      }
   }
}
