// Stand-in for the Windows Script Host shell COM class (WshShell): shortcuts are kept as small text files of its own, no Windows .lnk.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        /// <summary>
        /// Like the COM method, returns a late-bound object that the caller casts to its own
        /// (embedded) IWshShortcut. An existing file is loaded; one not written by this stand-in
        /// (and not empty) is refused rather than overwritten.
        /// </summary>
        public object CreateShortcut(string pathLink)
        {
            return new TextShortcut(pathLink).GetTransparentProxy();
        }

        private class TextShortcut : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
        {
            private const string HEADER = "[Shortcut]";

            private readonly string m_path;
            private readonly Dictionary<string, string> m_values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

            public TextShortcut(string path) : base(typeof(MarshalByRefObject))
            {
                m_path = Path.GetFullPath(path);
                if (!File.Exists(m_path))
                    return;
                string[] lines = File.ReadAllLines(m_path);
                if (lines.Length == 0)
                    return;
                if (lines[0] != HEADER)
                    throw new NotSupportedException("Not a shortcut file of this stand-in: " + m_path);
                for (int i = 1; i < lines.Length; i++)
                {
                    int eq = lines[i].IndexOf('=');
                    if (eq > 0)
                        m_values[lines[i].Substring(0, eq)] = lines[i].Substring(eq + 1);
                }
            }

            public string TypeName { get; set; }

            public bool CanCastTo(Type fromType, object o)
            {
                return fromType.FullName == "IWshRuntimeLibrary.IWshShortcut";
            }

            public override IMessage Invoke(IMessage msg)
            {
                IMethodCallMessage call = (IMethodCallMessage)msg;
                string name = call.MethodName;
                object result = null;
                if (name == "Save")
                    Save();
                else if (name == "get_FullName")
                    result = m_path;
                else if (name.StartsWith("set_", StringComparison.Ordinal))
                    m_values[name.Substring(4)] = (string)call.GetArg(0) ?? string.Empty;
                else if (name.StartsWith("get_", StringComparison.Ordinal))
                    result = m_values.TryGetValue(name.Substring(4), out string value) ? value : string.Empty;
                else
                    return new ReturnMessage(new NotSupportedException(name), call);
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }

            private void Save()
            {
                List<string> lines = new List<string> { HEADER };
                foreach (KeyValuePair<string, string> pair in m_values)
                    lines.Add(pair.Key + "=" + pair.Value);
                File.WriteAllLines(m_path, lines);
            }
        }
    }
}
