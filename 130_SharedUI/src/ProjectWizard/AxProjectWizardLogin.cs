/*
 * Serves as the database login step of the project wizard, built around an embedded SQL Server
 * datasource editor. LoadStep fills the editor from the project's session. CompleteStep checks the
 * editor's input and connection, fills in a blank database name from the server, and then writes
 * the editor's settings to the project session and to the last-used session in the root options.
 * When CompleteStep returns false, neither session is updated.
 */
using System;
using System.Windows.Forms;

using SelsaRen.Common.Db;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Model.Utils;
using SelsaRen.Trigger.Core;
using Database = SelsaRen.Common.Db.Database;

namespace SharedUI.ProjectWizard
{
    /// <summary>
    /// Login panel of the Project Wizard.
    /// </summary>
    public partial class AxProjectWizardLogin : AxProjectWizardBase
    {
        /// <summary>
        /// Initial constructor.
        /// </summary>
        public AxProjectWizardLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Validates the connection input, checks the connection and stores the session.
        /// </summary>
        /// <returns>True if the input is valid and the connection succeeded, false otherwise.</returns>
        public override bool CompleteStep()
        {
            // The waiting indicator ends when this block is left, including the early returns, so
            // it is already gone while the session is being stored below.
            using ( new WaitingOperation( this ) )
            {
                // Because of short-circuiting, the connection is tested only after input
                // validation passes, and either failure ends the step before anything is stored.
                if ( !this.connectToDatabase.ValidateUserInput( false ) || !this.connectToDatabase.CheckConnection() )
                {
                    return false;
                }
                else
                {
                    // With no database named, the server is asked which database this login lands
                    // in, so the stored session names a concrete database.
                    if ( string.IsNullOrEmpty( this.connectToDatabase.DatabaseName ) )
                    {
                        CurrentSession curSess = new CurrentSession( this.connectToDatabase );
                        SelsaRen.Common.Db.Database query = new Database( curSess );
                        try
                        {
                            query.Connect();
                            //Querying the current database name returns the default database
                            var scalarObject = query.ExecuteScalar( "SELECT db_name()" );
                            // A non-string result, such as a database null, becomes null here, so
                            // the editor's database name can still end up empty.
                            var autoSavedDatabaseName = scalarObject as string;
                            this.connectToDatabase.DatabaseName = autoSavedDatabaseName;
                        }
                        catch
                        {
                            String serverName = curSess.ServerName;
                            // "<default>" is used only in the warning text and does not change the
                            // session.
                            String databaseName = string.IsNullOrEmpty( curSess.DatabaseName ) ? "<default>" : curSess.DatabaseName;
                            string sMessage = string.Format( System.Globalization.CultureInfo.CurrentCulture, 
                                "Connection to the {0} database on the server {1} failed. Possible reasons are:\n" +
                                "• Connection parameters for the specified SQL Server are invalid\n" +
                                "• SQL Server is not running\n" +
                                "• Network connection is lost\n"+
                                "• Selected database is offline\n"
                                , databaseName, serverName );

                            MetroMessage.Warning( this, sMessage, MessageBoxButtons.OK );
                            // The finally block still runs after this return, so the connection is
                            // closed on both the success and the failure path.
                            return false;
                        }
                        finally
                        {
                            query.CloseConnection();
                        }
                    }
                }
            }

            //Store the session in the project and as the last used session
            TriggerInfo.Audit.RepositoryName = string.Empty;
            // Both sessions are built from the editor after the database name may have been filled
            // in above, so they carry the resolved name.
            Model.Project.SetSession( this.connectToDatabase );
            SelsaRen.Trigger.Core.TriggerOptions.RootOptions.LastUsedSession = new CurrentSession( this.connectToDatabase );
            
            // Unless encrypted storage was chosen, the password is cleared from the last-used
            // session.
            if ( !TriggerOptions.RootOptions.LastUsedSession.StoreEncryptedPassword )
            {
                TriggerOptions.RootOptions.LastUsedSession.Password = string.Empty;
            }
            return true;
        }

        /// <summary>
        /// Loads the project session into the login panel of the Project Wizard.
        /// </summary>
        public override void LoadStep()
        {
            using ( new WaitingOperation( this ) )
            {
                this.connectToDatabase.Clone( Model.Project.Session );
            }
        }

        /// <summary>
        /// Hands off to the editor's own SaveOptions; nothing in this class calls it.
        /// </summary>
        public void SaveOptions()
        {
            this.connectToDatabase.SaveOptions();
        }

        private bool CheckConnect()
        {
            return false;
        }
    }
}
