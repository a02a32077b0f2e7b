/*
 * Shows a sync script in a dialog. On load, the script given to the constructor is handed to the
 * embedded updater control. The extra buttons either write that same script to a file or pass it
 * to OpenScript subscribers. Apply and Cancel close the dialog with the OK or Cancel result set in
 * the designer.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelsaRen.SourceControlTool;
using DevExpress.XtraEditors;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    public partial class DatabaseUpdaterForm : XtraForm, IUISyncForm
    {
        #region Properties

        public sealed override Size MinimumSize
        {
            get => base.MinimumSize;
            set => base.MinimumSize = value;
        }

        public bool ShowOpenScriptButton { get; set; }

        #endregion

        #region Fields

        private readonly string m_syncScript;

        #endregion

        #region Event

        public event OpenScriptHandler OpenScript;

        #endregion

        #region Constructor

        public DatabaseUpdaterForm(string syncScript) : this()
        {
            m_syncScript = syncScript;
            // Stops the dialog from being shrunk below the size it has after InitializeComponent,
            // which replaces the designer's 600x600 minimum.
            MinimumSize = Size;
            StartPosition = FormStartPosition.CenterScreen;
        }

        private DatabaseUpdaterForm()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // At design time the parameterless constructor builds the form, so m_syncScript is
            // null and the control is left uninitialized.
            if (DesignMode)
            {
                return;
            }

            databaseUpdaterCtrl.Initialize(m_syncScript);
        }

        private void btnSaveScript_Click(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog
            {
                Filter = @"sql files (*.sql)|*.sql|All files (*.*)|*.*",
                FilterIndex = 1,
                ShowHelp = true,
                CreatePrompt = false,
                OverwritePrompt = true,
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal),
            };
            if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The file is created or overwritten after the dialog's overwrite prompt, and
                // WriteLine adds a trailing newline after the script.
                using (var stream = new StreamWriter(saveFileDialog.FileName))
                {
                    stream.WriteLine(m_syncScript);
                }
            }
        }

        private void btnOpenScript_Click(object sender, EventArgs e)
        {
            // With no subscribers the click does nothing.
            OpenScript?.Invoke(m_syncScript);
        }
        public void SetStatusBar(string databaseInfoDatabaseName, string lblName = null)
        {
        }
        #endregion
    }
}
