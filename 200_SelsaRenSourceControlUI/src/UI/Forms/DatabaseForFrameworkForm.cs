using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI;
using System;
using SelsaRen.SourceControlUI.Properties;

namespace SelsaRen.SourceControlUI.UI.Forms
{
    /// <summary>
    /// Display a form for selecting database for framework objects.
    /// </summary>
    public partial class DatabaseForFrameworkForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Allow closing form
        /// </summary>
        bool m_allowClosing = false;

        /// <summary>
        /// All databases on server.
        /// </summary>
        private List<string> m_allDatabases = new List<string>();

        /// <summary>
        /// Initialize DatabaseForFrameworkForm.
        /// </summary>
        /// <remarks>
        /// Initialize components. Add application name item.
        /// </remarks>
        public DatabaseForFrameworkForm()
        {
            //Initialize components
            InitializeComponent();

            //Remove default items
            ctrlFoDatabase.CmbDatabases.Properties.Items.Clear();

            //Instance application name
            DevExpress.XtraEditors.Controls.ImageComboBoxItem applicationItem = new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Resource.COMPANY_NAME);
            DevExpress.Utils.ImageCollection imgCollection = new DevExpress.Utils.ImageCollection();

            // The image takes index 0, which the application-name item refers to.
            imgCollection.AddImage(Resource.DATABASE);
            ctrlFoDatabase.CmbDatabases.Properties.SmallImages = imgCollection;

            //Add application name
            ctrlFoDatabase.CmbDatabases.Properties.Items.Add(Resource.COMPANY_NAME, applicationItem, 0);
            // Preselects the application-name entry so the dialog opens with a name already
            // chosen.
            ctrlFoDatabase.CmbDatabases.SelectedIndex = 0;

            //Set position center screen
            StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Returns the combo's text, which may be a typed name not present in the database list.
        /// </summary>
        public string GetDatabaseName
        {
            get { return ctrlFoDatabase.CmbDatabases.Text; }
        }

        /// <summary>
        /// Set database source
        /// </summary>
        /// <param name="databases">List of databases</param>
        public void SetDatabaseSource(List<string> databases)
        {
            // Keeps the caller's list reference; the closing check compares the typed name against
            // this list, case-sensitively, to decide whether to ask about creating it.
            m_allDatabases = databases;
            ctrlFoDatabase.SetDatabasesList(databases);
        }

        /// <summary>
        /// Set connected databases
        /// </summary>
        /// <param name="linkedDatabases">List of linked databases</param>
        public void SetCurrentDatabases(List<string> linkedDatabases)
        {
            ctrlFoDatabase.CurrentDatabases = linkedDatabases;
        }

        /// <summary>
        /// For validate database exist.
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="e">Event arguments</param>
        private void DatabaseForFrameworkFormFormClosing(object sender, FormClosingEventArgs e)
        {
            //Check database if exist or user don`t allow create new database
            if (m_allowClosing && !m_allDatabases.Contains(GetDatabaseName) &&
                DialogResult.No ==
                MetroMessageSC.Question(this, string.Format(Resource.FO_DATABASE_WILL_BE_CREATED_QUESTION, GetDatabaseName),
                    MessageBoxButtons.YesNo))
            {
                // Declining creation keeps the dialog open so the user can pick another name; an
                // existing name or a Yes answer lets it close.
                e.Cancel = true;
            }

            //If user select x not allow
            if(!m_allowClosing)
            {
                // Reached for any close not started by OK, such as the title-bar X or Alt+F4, so
                // the dialog cannot be dismissed without a choice.
                MetroMessageSC.Info(this, Resource.DB_FOR_FOS_MUST_BE_SPECIFIED);
                e.Cancel = true;
            }

            // Reset on every close attempt, so a cancelled OK press does not let a later title-bar
            // close through; each close needs a fresh OK click first.
            m_allowClosing = false;
        }

        /// <summary>
        /// Allow closing form button ok click
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="e">Event arguments</param>
        private void BtnOkClick(object sender, EventArgs e)
        {
            // Runs before FormClosing because btnOK.DialogResult closes the form only after its
            // Click handlers have run.
            m_allowClosing = true;
        }
    }
}
