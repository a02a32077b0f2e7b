// The Visual Studio loader that 202's registrator names in its .Addin file
// (SelsaRen.Complete.MsvsLoader.dll, class SelsaRen.Complete.Msvs.MsvsCommandTargetLoader); as with 108's and 113's
// loaders, Visual Studio 2005 to 2013 all take 063's command target, which gets every call of the host.
using System;
using EnvDTE;
using Extensibility;

namespace SelsaRen.Complete.Msvs
{
    public class MsvsCommandTargetLoader : IDTExtensibility2, IDTCommandTarget
    {
        private readonly MsvsCommandTarget m_target = new MsvsCommandTarget();

        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            m_target.OnConnection(Application, ConnectMode, AddInInst, ref custom);
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            m_target.OnDisconnection(RemoveMode, ref custom);
        }

        public void OnAddInsUpdate(ref Array custom)
        {
            m_target.OnAddInsUpdate(ref custom);
        }

        public void OnStartupComplete(ref Array custom)
        {
            m_target.OnStartupComplete(ref custom);
        }

        public void OnBeginShutdown(ref Array custom)
        {
            m_target.OnBeginShutdown(ref custom);
        }

        public void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
        {
            m_target.Exec(CmdName, ExecuteOption, ref VariantIn, ref VariantOut, ref Handled);
        }

        public void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref object CommandText)
        {
            m_target.QueryStatus(CmdName, NeededText, ref StatusOption, ref CommandText);
        }
    }
}
