/*
 * Connects an add-in Wrapper to the host IDE: it resolves the DTE, decides whether the host is
 * Visual Studio or SSMS and which version, and then forwards IDE callbacks to the wrapper.
 * InitializeLoader must run first, directly or through OnConnection, because the other methods use
 * the wrapper or service provider it stores. Command execution and status queries look items up by
 * command name in the wrapper, while shutdown, startup, tool window and unhandled exception
 * notifications are raised on the wrapper as events.
 */
using System;
using SelsaRen.Common.Extensibility.Enums;
using Extensibility;
using EnvDTE80;
using EnvDTE;
using SelsaRen.Common.Extensibility.Utils;

namespace SelsaRen.Common.Extensibility
{
    public class VsPackageLoader : ILocalServiceProvider
    {

        private Wrapper m_wrapper;

        //Visual studio and SSMS
        private DTE m_dte;
        private ILocalServiceProvider m_servideProvider;

        public DTE Dte
        {
            get { return m_dte; }

            set { m_dte = value; }
        }

        public ILocalServiceProvider ServiceProvider
        {
            get { return m_servideProvider; }
            set { m_servideProvider = value; }
        }

        public void InitializeLoader(ILocalServiceProvider provider, Wrapper wrapper, IDE def_ide = IDE.VS)
        {
            ServiceProvider = provider;
            try
            {
                // The DTE is resolved only when not already set, first as a service and then
                // through the extensibility globals object; if both fail, the exception is logged
                // and the wrapper is left partly configured.
                if (m_dte == null)
                {
                    DTE dte = (DTE)this.GetServiceLocal(typeof(DTE));
                    m_dte = dte;
                }

                if (m_dte == null)
                {
                    IVsExtensibility extensibility = GetServiceLocal(typeof(IVsExtensibility)) as IVsExtensibility;
                    DTE dte = extensibility.GetGlobalsObject(null).DTE;
                    m_dte = dte;
                }

                m_wrapper = wrapper;
                m_wrapper.IDE = def_ide;
                m_wrapper.Dte = m_dte;
                // Only the major part of the DTE version is kept, so "15.0" becomes 15; a
                // non-numeric part makes int.Parse throw, which is logged.
                m_wrapper.Version = int.Parse(m_dte.Version.Split('.')[0]);

                // A major version above 2000 marks the host as SSMS; 2015 and 2016 are then
                // shifted up by one, so 2015 is stored as 2016.
                if (m_wrapper.Version > 2000)
                {
                    m_wrapper.IDE = IDE.SSMS;
                    switch (m_wrapper.Version)
                    {
                        case 2015:
                            m_wrapper.Version = 2016;
                            break;

                        case 2016:
                            m_wrapper.Version = 2017;
                            break;
                    }
                }

                m_wrapper.RaiseInitialize(this);
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // Each call adds another handler, so unhandled exceptions reach the wrapper once
                // per initialization.
                currentDomain.UnhandledException += CurrentDomain_UnhandledException;
                // Startup is raised here for Visual Studio and for SSMS versions above 2014; older
                // SSMS hosts get it only through OnStartupComplete.
                if (m_wrapper.IDE == IDE.VS || m_wrapper.Version > 2014)
                {
                    m_wrapper.RaiseOnStartup();
                }
            }
            catch (Exception ex)
            {
             ExtensibilityLogger.Instance.Exception(ex);
            }
        }

        /// <summary>
        /// Throws if no service provider has been set yet.
        /// </summary>
        public object GetServiceLocal(Type serviceType)
        {
            return this.ServiceProvider.GetServiceLocal(serviceType);
        }

        public IServiceProvider GetSystemServiceProvider()
        {
            return this.ServiceProvider.GetSystemServiceProvider();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            this.m_wrapper.RaiseOnUnhandledException(sender, e);
        }

        public void OnBeginShutdown(ref Array custom)
        {
            m_wrapper.RaiseOnShutdown();
        }

        public int QueryCloseLoader(out bool canClose)
        {
            // Closing is always allowed, and 0 is returned after the shutdown event has been
            // raised.
            m_wrapper.RaiseOnShutdown();
            canClose = true;
            return 0;
        }

        public void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            // Unknown command names are ignored, and Handled is left unchanged.
            Item item = m_wrapper.FindItem(CmdName);
            if (item != null)
            {
                item.RaiseOnClick();
            }
        }

        public void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref object CommandText)
        {
            // Only requests that need no text are answered, and an unknown command leaves
            // StatusOption as passed in. Disabled items stay enabled on SSMS versions below 2010
            // and are hidden everywhere else.
            if (NeededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
            {
                Item item = m_wrapper.FindItem(CmdName);
                if (item != null)
                {
                    if (item.Enabled)
                    {
                        if (item.Checked)
                        {
                            StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusLatched;
                        }
                        else
                        {
                            StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                        }
                    }
                    else if (m_wrapper.IDE == IDE.SSMS && m_wrapper.Version < 2010)
                    {
                        StatusOption = vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled;
                    }
                    else
                    {
                        StatusOption = vsCommandStatus.vsCommandStatusInvisible;
                    }
                }
            }
        }

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom, Wrapper wrapper, ILocalServiceProvider serviceProvider)
        {
            // Other connect modes do nothing. The IDE default passed is SSMS, and the version
            // check can only set SSMS, so IDE ends up SSMS on this path.
            if (connectMode == ext_ConnectMode.ext_cm_AfterStartup || connectMode == ext_ConnectMode.ext_cm_Startup)
            {
                this.InitializeLoader(serviceProvider, wrapper, IDE.SSMS);
            }
        }

        public void OnStartupComplete(ref Array custom)
        {
            // Raises startup again even if InitializeLoader already did, then the main window
            // event.
            m_wrapper.RaiseOnStartup();
            m_wrapper.RaiseOnMainWindowShow();
        }

        public void OnToolWindowCreated(object w)
        {
            m_wrapper.OnToolWindowCreated(w);
        }
    }
}
