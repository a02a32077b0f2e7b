using System;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using SelsaRen.Complete.Helpers;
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
            private readonly Func<string, object[], object> m_answer;

            private Fake(Type type, Func<string, object[], object> answer) : base(type)
            {
                m_answer = answer;
            }

            public static T Of<T>(Func<string, object> answer)
            {
                return Of<T>((name, args) => answer(name));
            }

            public static T Of<T>(Func<string, object[], object> answer)
            {
                return (T)new Fake(typeof(T), answer).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage message)
            {
                var call = (IMethodCallMessage)message;
                return new ReturnMessage(m_answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }

        // A query document's text, edited through DTE edit points (offsets from 0 here).
        private sealed class Buffer
        {
            public string Text;

            public EditPoint PointAt(int offset)
            {
                int at = offset;
                return Fake.Of<EditPoint>((name, args) =>
                {
                    switch (name)
                    {
                        case "get_AbsoluteCharOffset": return at;
                        case "CreateEditPoint": return PointAt(at);
                        case "CharLeft": at -= (int)args[0]; return null;
                        case "StartOfLine": at = at == 0 ? 0 : Text.LastIndexOf('\n', at - 1) + 1; return null;
                        case "GetText":
                            int end = ((EditPoint)args[0]).AbsoluteCharOffset;
                            return Text.Substring(Math.Min(at, end), Math.Abs(end - at));
                        case "Delete":
                            int to = ((EditPoint)args[0]).AbsoluteCharOffset;
                            Text = Text.Remove(Math.Min(at, to), Math.Abs(to - at));
                            at = Math.Min(at, to);
                            return null;
                        case "Insert": Text = Text.Insert(at, (string)args[0]); at += ((string)args[0]).Length; return null;
                        default: throw new NotSupportedException(name);
                    }
                });
            }
        }

        private static MsvsCommandTarget Connect()
        {
            var target = new MsvsCommandTarget();
            Array custom = new object[0];
            target.OnConnection(Host(), ext_ConnectMode.ext_cm_AfterStartup, Fake.Of<AddIn>(name => null), ref custom);
            return target;
        }

        private static DTE2 Host()
        {
            var windowEvents = Fake.Of<WindowEvents>(name => null);
            var keyPressEvents = Fake.Of<TextDocumentKeyPressEvents>(name => null);
            var documentEvents = Fake.Of<DocumentEvents>(name => null);
            var events = Fake.Of<Events2>(name =>
                name == "get_WindowEvents" ? windowEvents :
                name == "get_TextDocumentKeyPressEvents" ? keyPressEvents :
                name == "get_DocumentEvents" ? (object)documentEvents : null);
            return Fake.Of<DTE2>(name => name == "get_Events" ? events : null);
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

        // Typing a space after a word in a query document, as Visual Studio reports the key press.
        private static string TypeSpace(MsvsCommandTarget target, string textBefore)
        {
            var buffer = new Buffer { Text = textBefore + " " };
            var activePoint = Fake.Of<VirtualPoint>(name => name == "CreateEditPoint" ? buffer.PointAt(buffer.Text.Length) : null);
            TextDocument textDocument = null;
            var document = Fake.Of<Document>((name, args) => name == "Object" && (string)args[0] == "TextDocument" ? textDocument : null);
            TextSelection selection = null;
            textDocument = Fake.Of<TextDocument>(name => name == "get_Parent" ? document : name == "get_Selection" ? (object)selection : null);
            selection = Fake.Of<TextSelection>(name =>
                name == "get_Parent" ? textDocument :
                name == "get_ActivePoint" ? (object)activePoint : null);

            target.AfterKeyPressEventHandler(" ", selection, false);
            return buffer.Text;
        }

        [Fact]
        public void TypedSpaceReplacesTheWordBeforeItWhileAutoReplaceIsOn()
        {
            var field = typeof(FileHelper).GetField("s_replacementsFilePath", BindingFlags.Static | BindingFlags.NonPublic);
            object oldPath = field.GetValue(null);
            string path = Path.Combine(Path.GetTempPath(), "Replacements-" + Guid.NewGuid().ToString("N") + ".xml");
            field.SetValue(null, path);
            var before = CompleteOptions.Instance.IsEnableReplacement;
            var target = Connect();
            try
            {
                Assert.True(SelsaRen.Complete.AutoReplacement.AutoReplacement.AddReplacement("ssf", "SELECT * FROM"));

                CompleteOptions.Instance.IsEnableReplacement = true;
                Assert.Equal("GO\nSELECT * FROM ", TypeSpace(target, "GO\nssf"));
                Assert.Equal("GO\n  SELECT * FROM ", TypeSpace(target, "GO\n  ssf"));
                Assert.Equal("x.ssf2 ", TypeSpace(target, "x.ssf2"));

                CompleteOptions.Instance.IsEnableReplacement = false;
                Assert.Equal("ssf ", TypeSpace(target, "ssf"));
            }
            finally
            {
                CompleteOptions.Instance.IsEnableReplacement = before;
                field.SetValue(null, oldPath);
                File.Delete(path);
                Array custom = new object[0];
                target.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
            }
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

        [Fact]
        public void TheLoaderTheRegistratorNamesHandsTheHostsCallsToTheCommandTarget()
        {
            var before = CompleteOptions.Instance.IsEnableReplacement;
            var loader = new MsvsCommandTargetLoader();
            Array custom = new object[0];
            loader.OnConnection(Host(), ext_ConnectMode.ext_cm_AfterStartup, Fake.Of<AddIn>(name => null), ref custom);
            try
            {
                object varIn = null, varOut = null;
                bool handled = false;
                loader.Exec(MsvsCommandTarget.AddNamespaceToName("StartStopAutoreplace"), vsCommandExecOption.vsCommandExecOptionDoDefault, ref varIn, ref varOut, ref handled);
                Assert.True(handled);
                Assert.Equal(!before, CompleteOptions.Instance.IsEnableReplacement);
            }
            finally
            {
                CompleteOptions.Instance.IsEnableReplacement = before;
                loader.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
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
