/*
 * Starts and stops one shared MainApplication from a remotable proxy, logging around each step.
 * Start must run before Stop, because both work on the static field that only Start assigns.
 */
namespace SelsaRen.Comply.Loader
{
    [System.Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ProxyDomain : System.MarshalByRefObject
    {
        public static SelsaRen.Comply.InstanceManagement.MainApplication app;
        /// <summary>
        /// Runs before the first member access, so logging is set up before Start writes its first
        /// message.
        /// </summary>
        static ProxyDomain()
        {
            SelsaRen.Common.Logging.Logger.LogFolder = SelsaRen.Comply.Constants.DefaultFolder;
            SelsaRen.Common.Logging.Logger.LogFileName = "SelsaRen.Audit.Service.log";
            SelsaRen.Common.Logging.Logger.Level = SelsaRen.Common.Logging.LoggingLevel.Error;
        }
        public void Start()
        {
            SelsaRen.Comply.LogHelper.Log("Starting Instance Manager...");
            app = new SelsaRen.Comply.InstanceManagement.MainApplication();
            app.Start();
            SelsaRen.Comply.LogHelper.Log("Instance Manager started.");
        }

        public void Stop()
        {
            SelsaRen.Comply.LogHelper.Log("Stopping Instance Manager...");
            app.Stop();
            SelsaRen.Comply.LogHelper.Log("Instance Manager stopped.");
        }
        public override object InitializeLifetimeService()
        {
            // A null lease keeps this proxy alive indefinitely, so later remote calls such as Stop
            // still reach it.
            return null;
        }
    }
}
