// The SSMS loader that 202's registrator names in its .Addin file
// (SelsaRen.Complete.SsmsLoader.dll, class SelsaRen.Complete.Ssms.SsmsCommandTargetLoader), like 072's loader:
// SSMS takes the Complete add-in (062's Addin), which 033's loader starts as a COM add-in and hands the host's calls.
using System;
using EnvDTE;
using Extensibility;
using Microsoft.VisualStudio.Shell;
using SelsaRen.Common.Extensibility;

namespace SelsaRen.Complete.Ssms
{
    public class SsmsCommandTargetLoader : IDTExtensibility2, IDTCommandTarget, ILocalServiceProvider
    {
        private readonly VsPackageLoader m_loader = new VsPackageLoader();
        private ServiceProvider m_serviceProvider;

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            m_serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)application);
            m_loader.OnConnection(application, connectMode, addInInst, ref custom, new SelsaRen.Complete.Addin.Addin(), this);
        }

        public void OnDisconnection(ext_DisconnectMode removeMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
            m_loader.OnStartupComplete(ref custom);
        }

        public void OnBeginShutdown(ref Array custom)
        {
            m_loader.OnBeginShutdown(ref custom);
        }

        public void Exec(string cmdName, vsCommandExecOption executeOption, ref object variantIn, ref object variantOut, ref bool handled)
        {
            m_loader.Exec(cmdName, executeOption, ref variantIn, ref variantOut, ref handled);
        }

        public void QueryStatus(string cmdName, vsCommandStatusTextWanted neededText, ref vsCommandStatus statusOption, ref object commandText)
        {
            m_loader.QueryStatus(cmdName, neededText, ref statusOption, ref commandText);
        }

        public object GetServiceLocal(Type serviceType)
        {
            return m_serviceProvider.GetService(serviceType);
        }

        public System.IServiceProvider GetSystemServiceProvider()
        {
            return m_serviceProvider;
        }
    }
}
