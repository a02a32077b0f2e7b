/*
 * Lets the user pick a tSQLt class file on disk and reads its whole text as the framework script.
 * The panel that holds the chosen path is built the first time Control or SelectedPath is read, so
 * either one may be read first. Verify checks that a path was chosen and that the file exists, and
 * LoadFrameworkSql then reads that file. Init always succeeds, and the allow-install flag is
 * ignored.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelsaRen.UnitTest.Data.Result;
using SelsaRen.UnitTest.Interfaces.Providers;
using SelsaRen.UnitTest.UI.Controls.FrameworkProvider;
using SelsaRen.UnitTest.UI.Interfaces;
using SelsaRen.UnitTest.UI.Mtms;
using SelsaRen.UnitTest.UI.Properties;

namespace SelsaRen.UnitTest.UI.Utils.FrameworkProviders
{
    public class FileSystemFrameworkProvider : IFrameworkProvider, IControlsContainer
    {
        private readonly IWin32Window m_parentWindow;

        private readonly string m_filesSelector;

        private FileSystemFrameworkProviderPanel m_panel;

        public Control Control
        {
            get
            {
                CreatePanelIfRequired();
                return m_control;
            }
        }

        private Control m_control;

        public virtual string SelectedPath
        {
            get
            {
                CreatePanelIfRequired();
                return m_panel.SelectedPath;
            }
        }

        public string Description => Resources.Install_from_filesystem;

        public string FrameworkSql { get; private set; }

        public Action<bool> InternalBusyListener { get; set; }

        public FileSystemFrameworkProvider(IWin32Window parentWindow, string filesSelector)
        {
            m_parentWindow = parentWindow;
            m_filesSelector = filesSelector;
        }

        public ExecResult Init()
        {
            return ExecResult.TRUE;
        }

        public ExecResult Verify()
        {
            // Reading SelectedPath creates the panel if needed, so Verify works even before the
            // Control has been shown. An empty path asks the user to select a file instead of
            // reporting a missing file.
            var selectedPath = SelectedPath;
            if (string.IsNullOrEmpty(selectedPath))
                return new ExecResult(false, "Select tSQLt class file");

            if (!File.Exists(selectedPath))
                return new ExecResult(false, "tSQLt class file not found");

            return ExecResult.TRUE;
        }

        /// <summary>
        /// The path is not checked again here, so Verify must pass first. An empty or missing path
        /// makes the StreamReader constructor throw instead of returning a failed result.
        /// </summary>
        public ExecResult LoadFrameworkSql()
        {
            using (var reader = new StreamReader(SelectedPath))
            {
                FrameworkSql = reader.ReadToEnd();
            }

            return ExecResult.TRUE;
        }

        public void SetAllowInstall(bool allowInstall)
        {

        }

        private void CreatePanelIfRequired()
        {
            // m_control serves as the created flag. It and m_panel are assigned together, so a
            // non-null m_control means m_panel is ready too.
            if (m_control != null) return;

            m_control = m_panel = new FileSystemFrameworkProviderPanel(m_parentWindow, m_filesSelector);
        }
    }
}
