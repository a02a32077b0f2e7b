/*
 * Runs the application as a Windows service: start and stop requests from the service control
 * manager are forwarded to one MainApplicationProxy that lives as long as the service object. Each
 * transition is logged, and any failure is logged and rethrown so it still reaches the service
 * base class rather than being swallowed.
 */
using System.ServiceProcess;
using SelsaRen.Comply.Service.Core.Logging;

namespace SelsaRen.Comply.Service
{
    public class ComplyService : ServiceBase
    {
        private const int ADDITONAL_STARTUP_TIME = 30000;
        private const int COMPLY_PROCESSOR_STOP_TIMEOUT = 10000;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Created along with the service object, so OnStart and OnStop act on the same proxy
        /// instance.
        /// </summary>
        private SelsaRen.Comply.Service.Core.MainApplicationProxy app = new SelsaRen.Comply.Service.Core.MainApplicationProxy();
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the managed container is left alone and only the base class
            // cleans up.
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
        public ComplyService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                app.OnStart();
                // Reached only if app.OnStart returned without throwing, so this line marks a
                // successful start.
                Logger.Info("SelsaRen Comply entered running state.");
            }
            catch (System.Exception ex)
            {
                Logger.Error("SelsaRen Comply failed to start: {0}", ex);
                throw ex;
            }
        }


        protected override void OnStop()
        {
            try
            {
                // Logged before the proxy call, so a stop that hangs or throws still leaves a
                // record that it began.
                Logger.Info("SelsaRen Comply service stopping.");
                app.OnStop();
                Logger.Info("SelsaRen Comply service has stopped.");
            }
            catch (System.Exception ex)
            {
                Logger.Error("SelsaRen Comply failed to stop: {0}", ex);
                throw ex;
            }
        }

    }
}
