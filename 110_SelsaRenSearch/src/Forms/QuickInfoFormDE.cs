/*
 * Shows the rows returned by a supplied SQL query as read-only cards in a small tool window,
 * captioned with the search term. The constructor stores the query and session, then immediately
 * runs and binds the query through LoadInfoSearch. The window closes and disposes itself when
 * Escape is pressed or when it loses focus, unless "Leave open" is ticked. On load its current
 * size becomes its maximum size.
 */
using SelsaRen.Search.Properties;
using SelsaRen.Common.Db;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace SelsaRen.Search.Forms
{
    public partial class QuickInfoFormDE : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Current session details
        /// </summary>
        private CurrentSession m_currentSession;

        /// <summary>
        /// Information search query according to chosen options 
        /// </summary>
        private string m_sqlQuery;

        public QuickInfoFormDE(string query, CurrentSession cs, string searchTerm )
        {
            InitializeComponent();

            //Set default form title
            Text = SelsaRen.Search.Properties.GuiStrings.DATABASE_SEARCH;

            m_sqlQuery = query;
            m_currentSession = cs;
            // Unticked by default, so the first loss of focus closes the form.
            chkLeaveOpen.Checked = false;
            // Runs after m_sqlQuery and m_currentSession are set, because LoadInfoSearch reads
            // both.
            LoadInfoSearch(searchTerm); //load information search result
        }

        protected string GetFullHelpUrl()
        {
            return HelpLinks.HELP_ONLINE_LOCATION;
        }

        /// <summary>
        /// Load information search result
        /// </summary>
        /// <param name="term">Searched term</param>
        private void LoadInfoSearch(string term)
        {
            // The connection string is the session's string with an Application Name entry
            // appended.
            SqlConnection sqlCon = new SqlConnection(m_currentSession.ConnectionString+ ";Application Name=SelsaRen Edit;");
            SqlCommand sqlCom    = new SqlCommand("", sqlCon);
            SqlDataAdapter sda   = new SqlDataAdapter(sqlCom);
            DataSet ds           = new DataSet();

            try
            {
                try
                {
                    // If opening fails, the method returns at once, but the finally block still
                    // disposes the objects, and the grid is left without a data source.
                    sqlCon.Open();
                }
                catch
                {
                    return;
                }
                sqlCom.CommandText = m_sqlQuery;
                // The result goes into a table named "Search", which is looked up by that name
                // when binding below.
                sda.Fill(ds, "Search");
            }
            catch (OverflowException)
            {
                MessageBox.Show(SelsaRen.Search.Properties.GuiStrings.CONVERSION_FAILED);
            }
            catch (SqlException)
            {
                // After either message the method goes on to bind, and ds.Tables["Search"] is null
                // if Fill never created the table.
                MessageBox.Show(SelsaRen.Search.Properties.GuiStrings.COMPARING_FAILED);
            }
            finally
            {
                sqlCom.Dispose();
                sda.Dispose();
                sqlCon.Close();
                sqlCon.Dispose();
            }

            gridInfo.BindingContext = new BindingContext();
            gridInfoCardsView.CardCaptionFormat = "Search results : " + term;
            gridInfo.DataSource = ds.Tables["Search"];
            // Leaves room inside the grid, e.g. the designer width 373 gives cards 355 wide.
            gridInfoCardsView.CardWidth = gridInfoCardsView.GridControl.Width-18;
            gridInfoCardsView.OptionsBehavior.AllowExpandCollapse = false;
            gridInfoCardsView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            gridInfoCardsView.OptionsView.ShowHorzScrollBar = false;
            gridInfoCardsView.OptionsView.ShowQuickCustomizeButton = false;
            gridInfoCardsView.Appearance.Card.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;;
            gridInfoCardsView.OptionsBehavior.Sizeable = false;
            gridInfoCardsView.OptionsBehavior.FieldAutoHeight = true;
        }

        #region Events

        /// <summary>
        /// Forward the key handle to the form.
        /// </summary>
        /// <param name="keyData">Pressed keys</param>
        /// <returns>True</returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape closes and disposes the form and returns true so the key is not processed
            // further; other keys go to the base handling.
            if (keyData == Keys.Escape)
            {
                Close();
                Dispose();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Close form on deactivation
        /// </summary>
        /// <param name="sender">Form</param>
        /// <param name="e">Action</param>
        private void QuickInfoFormDE_Deactivate(object sender, EventArgs e)
        {
            // With "Leave open" ticked, the form stays when another window takes focus.
            if(chkLeaveOpen.Checked)
            {
                return;
            }

            Close();
            Dispose();
        }

        private void QuickInfoFormDE_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
        }

        private void QuickInfoFormDE_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }


        /// <summary>
        /// Mainform load event
        /// </summary>
        /// <param name="sender">Form</param>
        /// <param name="e">Action</param>
        private void QuickInfoFormDE_Load(object sender, EventArgs e)
        {
            // Taken at load, so the form can shrink but never grow beyond its starting size.
            MaximumSize = Size;
        }

        #endregion
    }
}
