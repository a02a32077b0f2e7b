/*
 * Runs the compliance process as a Windows service, forwarding the service control manager's start
 * and stop requests to a MainApplicationProxy created with the service. Logging is configured
 * before the proxy starts, and start or stop failures are logged and then rethrown.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Comply.Service.Core;
using System;
using System.ServiceProcess;


namespace SelsaRen.Comply.Service
{
    public class MainService : ServiceBase
    {
        private const int ADDITONAL_STARTUP_TIME = 30000;
        private const int COMPLY_PROCESSOR_STOP_TIMEOUT = 10000;
        private System.ComponentModel.IContainer components = null;

        private MainApplicationProxy app = new MainApplicationProxy();

        public MainService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                // Logger settings are assigned before the first log call so that even the startup
                // messages use this folder, file and level.
                Logger.LogFolder = Constants.DefaultFolder;
                Logger.LogFileName = "SelsaRen.Audit.Service.log";
                Logger.Level = LoggingLevel.Info; 

                Logger.Info("SelsaRen Audit starting the service - dynamically loading the instance managment. " );
                app.OnStart();
                Logger.Info("SelsaRen Audit entered running state.");
            }
            catch (System.Exception ex)
            {
                Logger.Error("SelsaRen Audit failed to start: {0}", ex);
                // Rethrowing makes the start fail in the service host instead of leaving the
                // service reported as running.
                throw ex;
            }
        }


        protected override void OnStop()
        {
            try
            {
                Logger.Info("SelsaRen Audit service stopping.");
                app.OnStop();

                Logger.Info("SelsaRen Audit service has stopped.");
            }
            catch (Exception ex)
            {
                Logger.Error("SelsaRen Audit failed to stop: {0}", ex);
                throw ex;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not when called with
            // disposing false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
