/*
 * Hosts the UI's WCF endpoint on this machine through one lazily created shared instance.
 * StartListener makes a UIServer with the given handler. It then opens a ServiceHost on a TCP
 * binding at an address UIServer builds from the machine name, with an error behavior that logs
 * exceptions. If the host faults, WcfFaulted logs it, tears the host down through Stop and reopens
 * it with UIServiceHandler.Instance.
 */
using System;
using SelsaRen.Common.Logging;
using SelsaRen.Manage.Communications;
using SelsaRen.Manage.Communications.ErrorHandling;
using SelsaRen.Manage.UI.Classes.UIService;
using System.ServiceModel;

namespace SelsaRen.Manage.UI
{
    //This class is intended to control starting the WCF self hosted server with the netTcpBinding interface.
    public partial class UIService
    {

        public static UIService Instance
        {
            get
            {
                return m_instance.Value;
            }
        }

        /// <summary>
        /// Lazy creates the instance on first access to Instance and, in its default mode, only
        /// once across threads.
        /// </summary>
        private static readonly Lazy<UIService> m_instance = new Lazy<UIService>(() => new UIService());

        private UIServer m_uiServer;
        private ServiceHost m_serviceHost = null;

        public bool ListenerStarted
        {
            get
            {
                return m_serviceHost != null && m_serviceHost.State == CommunicationState.Opened;
            }
        }

        public UIService()
        {
        }

        public void errorHandler_OnExceptionOccured(Exception ex)
        {
            Logger.Exception(ex);
        }

        public void StartListener(UIServiceHandler serviceHandler)
        {
            // The previous host is closed before a new one is built, so it releases the address
            // the new host opens on.
            if (m_serviceHost != null)
            {
                m_serviceHost.Close();
            }

            m_uiServer = new UIServer();
            m_uiServer.SetServiceHandler(serviceHandler);

            NetTcpBinding myBinding = UIServer.GetTcpBinding();

            ErrorHandler errorHandler = new ErrorHandler();
            errorHandler.OnExceptionOccured += errorHandler_OnExceptionOccured;

            string baseAddress = UIServer.GetUri(Environment.MachineName);

            // Passing an object rather than a type makes every call go to this one UIServer.
            m_serviceHost = new ServiceHost(m_uiServer, new Uri[]{new Uri(baseAddress)});


            m_serviceHost.AddServiceEndpoint(typeof(IUI), myBinding, baseAddress);

            // Hooked up before Open, so a fault at any later point starts the restart in
            // WcfFaulted.
            m_serviceHost.Faulted += WcfFaulted;
            m_serviceHost.Description.Behaviors.Add(errorHandler);

            m_serviceHost.Open();
        }


        public void Stop()
        {
            if (m_serviceHost != null)
            {
                // A faulted host cannot be closed gracefully, so it is aborted instead.
                if (m_serviceHost.State == CommunicationState.Faulted)
                    m_serviceHost.Abort();
                else
                    m_serviceHost.Close();
                m_serviceHost = null;
            }
        }

        public void WcfFaulted(object sender, EventArgs e)
        {
            Logger.Fatal("Communication has faulted");
            Stop();
            // The restart uses the shared handler instance, not the handler first given to
            // StartListener.
            StartListener(UIServiceHandler.Instance);
        }

    }
}
