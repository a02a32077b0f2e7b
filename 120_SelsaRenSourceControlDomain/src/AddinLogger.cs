using System;
using SelsaRen.Common.Misc;

namespace SelsaRen.SourceControl.Domain
{
    /// <summary>
    /// The source-control add-in's logger; every line carries the add-in's header.
    /// </summary>
    public class AddinLogger : SelsaRen.Common.Logging.Logging.AddinLogger
    {
        private static readonly Lazy<AddinLogger> s_instance = new Lazy<AddinLogger>(() => new AddinLogger());

        private string m_header;

        private AddinLogger()
        {
            m_header = "SC:: " + ProductInfo.Instance.Version;
        }

        protected override string Header
        {
            get { return m_header; }
            set { }
        }

        public static AddinLogger Instance
        {
            get { return s_instance.Value; }
        }

        public static void SendLogs(System.Windows.Forms.IWin32Window owner)
        {
            SelsaRen.Common.UI.Classes.LogFilesCollector.PackLogFiles(owner);
        }
    }
}
