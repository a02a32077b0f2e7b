/*
 * Holds one server entry with display name, locality, encryption and execution-timeout settings,
 * and maps it to and from an XML element's attributes. FromXmlElement reads attributes leniently
 * and keeps the constructor's values for missing or invalid ones. Save writes only values that
 * differ from fixed defaults. ToString supplies the label exposed as DisplayNameFull. Equality
 * treats two entries as the same server when the case-insensitive name and the Local flag both
 * match.
 */
using System;
using System.Globalization;
using System.Xml;

namespace SelsaRen.Common.Settings
{
    public class ServerInfo2 : ServerInfo
    {
        bool local;
        bool encryptConnection;
        int execuptionTimeout = 7200;

        public ServerInfo2(string name) : base(name)
        {
        }

        /// <summary>
        /// Copies only the server and display names; the ServerInfo2 overload below chains here and
        /// then copies the remaining settings.
        /// </summary>
        public ServerInfo2(ServerInfo another) : base(another.ServerName)
        {
            DisplayName = another.DisplayName;
        }

        public ServerInfo2(ServerInfo2 another)
            : this((ServerInfo)another)
        {
            Local = another.Local;
            Timeout = another.Timeout;
            ExecuptionTimeout = another.ExecuptionTimeout;
            EncryptConnection = another.EncryptConnection;
        }

        public ServerInfo2(string name, string displayName)
            : base(name)
        {
            DisplayName = displayName;
        }
        
        public string DisplayNameFull
        {
            get
            {
                return ToString();
            }
        }

        public bool Local
        {
            get { return local; }
            set { local = value; }
        }

        public bool EncryptConnection
        {
            get { return encryptConnection; }
            set { encryptConnection = value; }
        }

        public int ExecuptionTimeout
        {
            get { return execuptionTimeout; }
            set { execuptionTimeout = value; }
        }

        public static ServerInfo2 FromXmlElement(XmlElement e)
        {
            // GetAttribute gives an empty string for a missing attribute, so a missing or
            // whitespace-only Name yields null instead of an entry.
            var serverName = TrimText(e.GetAttribute("Name"));
            if (string.IsNullOrEmpty(serverName))
                return null;

            var res = new ServerInfo2(serverName);
            var displayName = TrimText(e.GetAttribute("DisplayName"));
            if (!string.IsNullOrEmpty(displayName))
                res.DisplayName = displayName;

            // Each value is applied only if it parses and, for timeouts, is not negative;
            // otherwise the existing value stays. For example, ExecutionTimeout=" 300 " trims to
            // 300, while "-5" or "abc" leaves 7200.
            int tempInt;
            if (int.TryParse(TrimText(e.GetAttribute("ConnectionTimeout")), out tempInt) && tempInt >= 0)
                res.Timeout = tempInt;
            if (int.TryParse(TrimText(e.GetAttribute("ExecutionTimeout")), out tempInt) && tempInt >= 0)
                res.ExecuptionTimeout = tempInt;
            bool tempBool;
            if (bool.TryParse(TrimText(e.GetAttribute("Encrypt")), out tempBool))
                res.EncryptConnection = tempBool;
            return res;
        }

        public void Save(XmlElement e)
        {
            // Clearing first stops attributes from an earlier save from lingering, such as a
            // DisplayName that now matches Name.
            e.Attributes.RemoveAll();
            e.SetAttribute("Name", ServerName);
            if (NameComparer.Compare(ServerName, DisplayName) != 0)
                e.SetAttribute("DisplayName", DisplayName);
            // Settings equal to 15, 7200 or false are left out to keep the element short, and
            // Local is never written.
            if (15 != Timeout)
                e.SetAttribute("ConnectionTimeout", Timeout.ToString(CultureInfo.InvariantCulture));
            if (7200 != ExecuptionTimeout)
                e.SetAttribute("ExecutionTimeout", ExecuptionTimeout.ToString(CultureInfo.InvariantCulture));
            if (EncryptConnection)
                e.SetAttribute("Encrypt", EncryptConnection.ToString(CultureInfo.InvariantCulture));
        }

        static string TrimText(string text)
        {
            return text == null ? null : text.Trim();
        }

        public object ID
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Gives "Main (srv1)" for DisplayName Main and ServerName srv1, but just the server name
        /// when DisplayName is empty or differs only by case.
        /// </summary>
        public override string ToString()
        {
            if (!string.IsNullOrEmpty(DisplayName) && string.Compare(ServerName, DisplayName, StringComparison.OrdinalIgnoreCase) != 0)
                return string.Format("{0} ({1})", DisplayName, ServerName);
            return ServerName;
        }

        /// <summary>
        /// Local must agree as well as the name, so the same server name can appear once as local
        /// and once as not.
        /// </summary>
        public override bool Equals(object obj)
        {
            var another = obj as ServerInfo2;
            if ((object)another == null)
                return false;
            if (Local != another.Local)
                return false;
            return string.Compare(ServerName, another.ServerName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Hashes the ServerName ignoring case, so equal entries always hash the same.
        /// </summary>
        public override int GetHashCode()
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(ServerName);
        }
    }
}
