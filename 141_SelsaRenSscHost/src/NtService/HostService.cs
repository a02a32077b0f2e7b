/*
 * Runs the SSC server as a Windows service. On start it hosts one SscServer object behind a WCF
 * TCP endpoint at this machine's address, adds an error-handling behavior and UDP multicast
 * discovery, opens the host, and then starts ApplicationManager. On stop it closes the host and
 * stops the manager in separate try blocks, so a failure in one is logged without skipping the
 * other. The fixed name, display name and description are shared with the installer.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.NtService;
using SelsaRen.Ssc.Communication;
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Discovery;
using System.ServiceProcess;

namespace SelsaRen.Ssc.Host.NtService
{
   /// <summary>
   /// Host service class
   /// </summary>
   public class HostService : NtServiceBase
   {
      #region Members

      /// <summary>
      /// Holds the open WCF host between start and stop; it is null once stopped.
      /// </summary>
      private ServiceHost m_serviceHost;
      private SscServer m_sscServer;
      private IContainer components;

      #endregion

      #region Constants

      internal const string SERVICE_DESCRIPTION = "Manage distributed components for SelsaRen applications";
      internal const string SERVICE_DISPLAY_NAME = "SelsaRen server side components host service";
      internal const string SERVICE_NAME = "SelsaRenSscHost";

      #endregion

      public HostService()
      {
         InitializeComponent();
         // This must follow InitializeComponent, which sets a placeholder name that this line
         // replaces.
         ServiceName = SERVICE_NAME;
      }

      #region AbstractProperties

      public override string Description
      {
         get { return SERVICE_DESCRIPTION; }
      }

      public override string DisplayName
      {
         get { return SERVICE_DISPLAY_NAME; }
      }

      public override string Name
      {
         get { return SERVICE_NAME; }
      }

      /// <summary>
      /// Here you have to set main assembly of the service
      /// </summary>
      public override Assembly ServiceAssembly
      {
         get
         {
            return Assembly.GetExecutingAssembly();
         }
      }

      #endregion

      protected override void ServiceStart(string[] args)
      {
         // Closes a host left from an earlier start, so a repeated start does not leave the
         // previous host open.
         m_serviceHost?.Close();

         m_sscServer = new SscServer();
         var binding = SscServer.GetTcpBinding();
         var errorBehavior = new ErrorHandler();

         var baseAddress = SscServer.GetUri(Environment.MachineName);

         // Passing an instance rather than a type makes WCF serve every call from this one
         // SscServer object.
         m_serviceHost = new ServiceHost(m_sscServer, new Uri[] { new Uri(baseAddress) });
         m_serviceHost.AddServiceEndpoint(typeof(ISscServer), binding, baseAddress);
         m_serviceHost.Faulted += WcfFaulted;

         m_serviceHost.Description.Behaviors.Add(errorBehavior);

         // discovery - UDP over multicast
         m_serviceHost.Description.Behaviors.Add(new ServiceDiscoveryBehavior());
         // The discovery behavior only answers probes through a discovery endpoint, so both are
         // added together.
         m_serviceHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());

         // The manager starts only after Open succeeds; if Open throws, the manager is never
         // started.
         m_serviceHost.Open();
         ApplicationManager.Instance.StartManager();
      }

      protected override void ServiceStop()
      {
         try
         {
            if (m_serviceHost != null)
            {
               m_serviceHost.Close();
               // Cleared so a later start or stop finds no host to close.
               m_serviceHost = null;
            }
         }
         catch (Exception e)
         {
            Logger.Exception(e);
         }

         try
         {
            ApplicationManager.Instance.StopManager();
         }
         catch(Exception e)
         {
            Logger.Exception(e);
         }
      }

      private void WcfFaulted(object sender, EventArgs e)
      {
         // This only logs; the faulted host is not reopened or replaced here.
         Logger.Fatal("Communication has faulted");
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
         components = new Container();
         ServiceName = "Service1";
      }

      #endregion


   }
}
