using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace SelsaRen.Debug.Ssms
{
    /// <summary>
    /// Offers the command target to other processes over the IPC channel "SelsaRen SSMS", so they can have SSMS connect to a
    /// server and open an object's dialogs
    /// </summary>
    public static class SsmsRemoteControl
    {
        private const string OBJECT_URI = "SsmsCommandTarget";
        private static IpcServerChannel s_channel;
        private static SsmsCommandTarget s_target;

        public static void Configure(SsmsCommandTarget target)
        {
            if (s_channel != null)
                return;
            s_channel = new IpcServerChannel(target.IpcChannelName);
            ChannelServices.RegisterChannel(s_channel, false);
            RemotingServices.Marshal(target, OBJECT_URI);
            s_target = target;
        }

        public static void Unconfigure()
        {
            if (s_channel == null)
                return;
            RemotingServices.Disconnect(s_target);
            ChannelServices.UnregisterChannel(s_channel);
            s_channel = null;
            s_target = null;
        }
    }
}
