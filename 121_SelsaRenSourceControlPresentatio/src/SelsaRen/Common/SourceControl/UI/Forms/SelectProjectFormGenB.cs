// Gen B's project picker (the folders of the link's repository, through its driver, in gen A's SelectProjectForm).
using System;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    internal class SelectProjectForm : IDisposable
    {
        private readonly SourceControlConnectionInfo m_info;
        private Controls.Login.SelectProjectForm m_form;

        /// <summary>
        /// The folders are listed from the repository's root (gen A's picker always shows it).
        /// </summary>
        public SelectProjectForm(SourceControlConnectionInfo info, bool hasRootNode)
        {
            m_info = info;
        }

        /// <summary>
        /// The repository is mapped again before its folders are listed (its settings changed since it was mapped).
        /// </summary>
        public bool ForceRemap { get; set; }

        public bool ErrorOccurred { get; private set; }

        public string SelectedPathNew => m_form?.SelectedPath;

        public DialogResult ShowDialog()
        {
            ISourceControlFolder root;
            try
            {
                var driver = SourceControlDriver.Driver(m_info);
                if (ForceRemap)
                {
                    driver.MapRepository();
                }
                root = driver.Root;
            }
            catch (Exception ex)
            {
                ErrorOccurred = true;
                MetroMessageSC.Exception(ex);
                return DialogResult.Abort;
            }
            m_form = new Controls.Login.SelectProjectForm(null, root, m_info.SourceControlType);
            return m_form.ShowDialog();
        }

        public void Dispose()
        {
            m_form?.Dispose();
        }
    }
}
