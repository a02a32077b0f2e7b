/*
 * Drives the create-label dialog for a linked database. CreateLabelInvoke checks that the source
 * control driver supports additional commands and that the link is online, then shows a modal form
 * wired to two handlers. When the form raises its create event, CreateLabelOnExec fetches latest,
 * refuses an empty repository, creates the label and records the outcome in LabelCreated, which
 * CreateLabelInvoke reads after the dialog returns. The validation handler keeps the form open by
 * resetting its dialog result, and the busy indicator started through Initializer is stopped on
 * each exit path.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.UI.Forms;
using SelsaRen.SourceControl.Domain;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Database;
using SelsaRen.SourceControl.Presentation.Properties;
using SelsaRen.Common.SourceControl.UI.NewImplementation.Forms.Initializer;
using SelsaRen.Common.SC;
using DevExpress.XtraEditors;

namespace SelsaRen.SourceControl.Presentation.CreateLabel
{
    /// <summary>
    /// CreateLabelFunctionality object
    /// </summary>
    public class CreateLabelFunctionality
    {
        #region Private Fields

        /// <summary>
        /// Assigned by CreateLabelInvoke before the form is shown; CreateLabelOnExec uses it to
        /// resolve the source control driver, so it must be set first.
        /// </summary>
        private LinkDatabaseInfo m_dbInfo;

        #endregion

        #region Public Properties

        /// <summary>
        /// Property returning if process of creating label was successful
        /// </summary>
        public bool LabelCreated { get; set; } = true;
        #endregion

        #region Private Methods

        /// <summary>
        /// Informs CreateLabel logic if there were validation errors
        /// </summary>
        /// <param name="sender">The XtraForm object</param>
        /// <param name="e">The CreateLabelValidationEventArgs object</param>
        private void CreateLabelForm_onValidationFail(object sender, EventArgs e)
        {
            // A different argument type makes the cast null, so the message shown is null;
            // resetting DialogResult to None stops the modal form from closing on the button's
            // result.
            CreateLabelForm.CreateLabelValidationEventArgs exception = e as CreateLabelForm.CreateLabelValidationEventArgs;
            MetroMessage.Info(PresentationLayer.MainWindow, exception?.Message);
            var form = sender as XtraForm;
            if (form != null)
                form.DialogResult = DialogResult.None;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// method that invokes dialog for creating label
        /// </summary>
        public bool CreateLabelInvoke(LinkDatabaseInfo linkDatabaseInfo)
        {
            try
            {
                new FeatureSensor("Forms.CreateLabel", "OpenForm").Dispose();
                m_dbInfo = linkDatabaseInfo;

                // When additional commands are unsupported or the database is linked offline, the
                // user is told why and false is returned before any form is created.
                if (!SourceControlDriver.Driver(m_dbInfo.SourceControlConnectionInfo).AdditionalSCCommandsSupported)
                {
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.CREATE_LABEL_NOT_SUPPORTED_FOR_WORKING_FOLDER);
                    return false;
                }

                if (linkDatabaseInfo.IsLinkedInOffline)
                {
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.CANNOT_USE_OPTION_OFFLINE);
                    return false;
                }

                // Stopped once both handlers are attached, just before the modal dialog appears;
                // the catch block also stops it if the form's construction throws.
                Initializer.Start("");
                using (var labelForm = new CreateLabelForm())
                {                   
                    labelForm.OnCreateLabel += CreateLabelOnExec;
                    labelForm.OnValidationFail += CreateLabelForm_onValidationFail;
                    Initializer.Stop();

                    // A non-Cancel close returns the current LabelCreated, which starts true and
                    // is set by the click handler, so a failed CreateLabel call followed by a
                    // non-Cancel close returns false.
                    if (labelForm.ShowDialog() == DialogResult.Cancel)
                        return false;

                    if (!LabelCreated)
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including one raised while the dialog is open, is logged and
                // shown, and the indicator is stopped in case it was still running.
                Initializer.Stop();
                SourceControl.Domain.AddinLogger.Instance.Exception(ex);
                MetroMessage.Info(PresentationLayer.MainWindow, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// On clik event for create label btn
        /// </summary>
        /// <param name="sender">The CreateLabelForm object</param>
        /// <param name="e">The EventArgs</param>
        private void CreateLabelOnExec(object sender, EventArgs e)
        {
            // Every return path below is expected to stop this indicator.
            Initializer.Start(GUIStrings.CREATING_LABEL + "\t\t");
            try
            {
                Telemetry.Instance.FeatureClick("Forms.CreateLabel", "CreateLabelButtonClicked");

                // A sender of another type, or a null result from the form's input, ends the
                // handler after stopping the indicator.
                var createLabelDlg = sender as CreateLabelForm;
                var info = createLabelDlg?.LabelInfoFromInput();

                if (info == null)
                {
                    Initializer.Stop();
                    return;
                }
                var ssdtConnection = SourceControlDriver.Driver(m_dbInfo.SourceControlConnectionInfo);

                // Latest is fetched before labelling; a false result ends the handler silently and
                // leaves LabelCreated unchanged.
                if (!ssdtConnection.InvokeSafe(sc => sc.GetLatest(true)))
                {
                    Initializer.Stop();
                    return;
                }

                // An empty repository has nothing to label, so the user is informed instead.
                if (ssdtConnection.InvokeSafe(sc => sc.IsRepositoryEmpty()))
                {
                    Initializer.Stop();
                    MetroMessage.Info(PresentationLayer.MainWindow, GUIStrings.LABEL_CANNOT_BE_CREATED_ON_AN_EMPTY_REPO);
                    return;
                }

                // On failure the form's CanCLoseForm is set false so the dialog stays open for
                // another attempt, and LabelCreated becomes false for CreateLabelInvoke.
                if (!ssdtConnection.InvokeSafe(sc => sc.CreateLabel(info)))
                {
                    Initializer.Stop();
                    LabelCreated = false;
                    createLabelDlg.CanCLoseForm = false;
                    return;
                }
                Initializer.Stop();
                MetroMessage.Info(PresentationLayer.MainWindow, String.Format(GUIStrings.ADD_LABEL_SUCCESS, info?.Name));
                LabelCreated = true;
                // The close is queued with BeginInvoke, so the form closes after this event
                // handler returns rather than from inside it.
                createLabelDlg?.BeginInvoke((Action)((Form)createLabelDlg).Close);
            }
            catch (Exception ex)
            {
                // Errors here are shown but not logged, and LabelCreated keeps its previous value.
                Initializer.Stop();
                MetroMessage.Info(PresentationLayer.MainWindow, ex.Message);
            }
        }
        #endregion
    }
}
