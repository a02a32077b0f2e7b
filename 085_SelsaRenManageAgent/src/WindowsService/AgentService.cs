/*
 * Runs the agent as a Windows service. On start it sets up logging, opens a WCF listener on this
 * machine, then loads a connection through MainManager; on stop it closes the listener.
 * StartListener first closes any host already held, then hosts one AgentServer instance behind the
 * IAgent endpoint over a TCP binding, with a custom error-handler behavior and a fatal log entry
 * if the host faults. DebugStart runs the same start path without the service controller and then
 * blocks.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceProcess;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Communications.Agent;
using SelsaRen.Manage.Communications.ErrorHandling;
using SelsaRen.Manage.Shared.Classes;
using Environment = System.Environment;

namespace SelsaRen.Manage.Agent.WindowsService
{
    partial class AgentService : ServiceBase
    {
        #region fields

        internal static readonly string SERVICE_DISPLAY_NAME = Shared.Properties.Resources.SERVICE_DISPLAY_NAME;
        internal static readonly string SERVICE_NAME = Shared.Properties.Resources.SERVICE_NAME;
        internal static readonly string SERVICE_DESCRIPTION = Shared.Properties.Resources.SERVICE_DESCRIPTION;
        private const int ADDITONAL_STARTUP_TIME = 30000;
        private AgentServer m_agentService;
        private ServiceHost m_serviceHost;
        #endregion
        public AgentService()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Passes null arguments to OnStart and then sleeps in an endless loop, so OnStop is never
        /// reached and the process has to be killed to end it.
        /// </summary>
        internal void DebugStart()
        {
            OnStart(null);
            while (true)
            {
                System.Threading.Thread.Sleep(100);
            }
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                InitializeLogging();
                StartListener();
                // Runs only after the listener has opened, so a failure here still goes through
                // the catch below.
                Classes.MainManager.Instance.LoadCrdConnection(null);
            }
            catch (Exception e)
            {
                Logger.Error("{0} failed to start: {1}", SERVICE_DISPLAY_NAME, e.Message);
                // A nonzero exit code marks the failed start for the service controller;
                // rethrowing the exception makes the start itself fail.
                ExitCode = 1;
                throw e;
            }
        }


        protected override void OnStop()
        {
            try
            {
                StopListener();
            }
            catch (Exception e)
            {
                Logger.Error("{0} has failed on stop: {1}", SERVICE_DISPLAY_NAME, e.Message);
                throw e;
            }
        }

        private void StopListener()
        {
            // The host is null until StartListener has created one, so stopping before any
            // listener exists does nothing.
            if (m_serviceHost != null)
            {
                m_serviceHost.Close();
            }
        }

        private void StartListener()
        {
            //close port if already opened
            StopListener();

            m_agentService = new AgentServer();
            m_agentService.SetServiceHandler(new AgentServiceHandler());

            //creating the service host for wcf service using NetTcpBinding
            NetTcpBinding tcpBinding = AgentServer.GetTcpBinding();
            // The base address comes from the local machine name, so clients reach the agent by
            // this host's name.
            var baseAddress = AgentServer.GetUri(Environment.MachineName);
            // Passing an object rather than a type makes WCF serve every call with this single
            // AgentServer instance.
            m_serviceHost = new ServiceHost(m_agentService, new Uri(baseAddress));
            m_serviceHost.AddServiceEndpoint(typeof(IAgent), tcpBinding, baseAddress);

            //error handling
            ErrorHandler newErrorHandler = new ErrorHandler();
            //add the custom ErrorHandler to service behavior
            m_serviceHost.Description.Behaviors.Add(newErrorHandler);
            //event handler to assign function to be fired at faulted state
            m_serviceHost.Faulted += WcfFaulted;

            //open the host
            m_serviceHost.Open();
            Logger.Info("SelsaRen Manage Agent listener opened");
        }

        /// <summary>
        /// Only writes a log entry; nothing here reopens or replaces the faulted host.
        /// </summary>
        void WcfFaulted(object sender, EventArgs e)
        {
            //function to be fired at faulted state
            Logger.Fatal("Communication has faulted");
        }

        private static void InitializeLogging()
        {
            Logger.LogFolder = Utils.AgentLogFolder;
            // On host DB01 this gives SelsaRenManageAgent_DB01.log.
            Logger.LogFileName = string.Format("SelsaRenManageAgent_{0}.log", Environment.MachineName);
            Logger.Level = Common.Logging.LoggingLevel.Info;
            Logger.MaxLogSize = 10485760;//10MB
        }
    }
}
