using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Complete.Msvs;
using SelsaRen.Complete.Types;
using Xunit;

namespace Complete.Tests
{
    // The older Visual Studio add-in (CPL-7): Visual Studio creates the command target, connects it with its DTE and
    // dispatches the menu commands to it by name.
    public class MsvsCommandTargetTests
    {
        // A test-side fake of the served DTE interfaces: each call is answered by name (events are taken and dropped,
        // the rest of the IDE is absent).
        private sealed class Fake : RealProxy
        {
            private readonly Func<string, object> m_answer;

            private Fake(Type type, Func<string, object> answer) : base(type)
            {
                m_answer = answer;
            }

            public static T Of<T>(Func<string, object> answer)
            {
                return (T)new Fake(typeof(T), answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                return new ReturnMessage(m_answer(call.MethodName), null, 0, call.LogicalCallContext, call);
            }
        }

        private static MsvsCommandTarget Connect()
        {
            var windowEvents = Fake.Of<WindowEvents>(name => null);
            var keyPressEvents = Fake.Of<TextDocumentKeyPressEvents>(name => null);
            var documentEvents = Fake.Of<DocumentEvents>(name => null);
            var events = Fake.Of<Events2>(name =>
                name == "get_WindowEvents" ? windowEvents :
                name == "get_TextDocumentKeyPressEvents" ? keyPressEvents :
                name == "get_DocumentEvents" ? (object)documentEvents : null);
            var dte = Fake.Of<DTE2>(name => name == "get_Events" ? events : null);

            var target = new MsvsCommandTarget();
            Array custom = new object[0];
            target.OnConnection(dte, ext_ConnectMode.ext_cm_AfterStartup, Fake.Of<AddIn>(name => null), ref custom);
            return target;
        }

        private static bool Exec(MsvsCommandTarget target, string command)
        {
            object varIn = null, varOut = null;
            bool handled = false;
            target.Exec(MsvsCommandTarget.AddNamespaceToName(command), vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
            return handled;
        }

        private static vsCommandStatus QueryStatus(MsvsCommandTarget target, string command)
        {
            var status = vsCommandStatus.vsCommandStatusUnsupported;
            object text = null;
            target.QueryStatus(MsvsCommandTarget.AddNamespaceToName(command), vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
            return status;
        }

        [Fact]
        public void AutoReplaceToggleReachesCompleteOptionsAndShowsLatched()
        {
            var before = CompleteOptions.Instance.IsEnableReplacement;
            var target = Connect();
            try
            {
                Assert.True(Exec(target, "StartStopAutoreplace"));
                Assert.Equal(!before, CompleteOptions.Instance.IsEnableReplacement);
                Assert.Equal(!before, QueryStatus(target, "StartStopAutoreplace").HasFlag(vsCommandStatus.vsCommandStatusLatched));

                Assert.True(Exec(target, "StartStopAutoreplace"));
                Assert.Equal(before, CompleteOptions.Instance.IsEnableReplacement);
            }
            finally
            {
                CompleteOptions.Instance.IsEnableReplacement = before;
                Array custom = new object[0];
                target.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }
        }

        // Complete has no product in the activation library: the about command stops at 061's refused licence manager.
        [Fact]
        public void AboutStopsAtTheRefusedLicenceManager()
        {
            var target = Connect();
            try
            {
                Assert.False(Exec(target, "AutocompleteAbout"));
            }
            finally
            {
                Array custom = new object[0];
                target.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }
        }
    }
}
