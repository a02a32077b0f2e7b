// Missing from the first commit: gen B's driver over the registered drivers (a logged-in implementor of one link), written from its callers in 120.
using System;
using SelsaRen.Common.ISourceControl;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Common.SourceControl.SourceControlCore
{
    public class SourceControlCore : ISourceControlCore
    {
        private readonly ISCConnectionInfo m_connectionInfo;
        private bool m_loggedIn;

        public SourceControlCore(SourceControlDriver driver, ISCConnectionInfo connectionInfo)
        {
            Driver = driver;
            m_connectionInfo = connectionInfo;
        }

        public SourceControlDriver Driver { get; }

        public ISourceControlImplementor Implementor
        {
            get
            {
                if (!m_loggedIn)
                {
                    Driver.Implementor.Login(m_connectionInfo.ConnectionString, m_connectionInfo.WorkingFolder);
                    m_loggedIn = true;
                }
                return Driver.Implementor;
            }
        }

        public bool IsOfflineModeSupported
        {
            get
            {
                string type = m_connectionInfo.SourceControlType;
                return type == "Git" || type == "Mercurial" || type == SourceControlDriverCollection.GetWorkingFolderDriver().Descriptor.UniqueName;
            }
        }

        public bool GetLatest(bool overwrite)
        {
            return !Implementor.Root.GetLatestVersion(m_connectionInfo.WorkingFolder, true, overwrite).IsError;
        }

        public void CleanLocalRootDirectory()
        {
            IOHelper.CleanDirectory(m_connectionInfo.WorkingFolder, true);
        }
    }
}
