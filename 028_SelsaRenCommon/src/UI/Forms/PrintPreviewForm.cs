/*
 * Shows a print document in a modal preview dialog whose ribbon commands page through it, switch
 * zoom layouts, open page setup and print. Show forces landscape and assigns the document through
 * the PrintDocument property, which moves this form's event handlers from the old document to the
 * new one. Each preview render raises BeginPrint, PrintPage and EndPrint on the document, so the
 * form counts the rendered pages in m_lastPageIndex and refreshes the commands when rendering
 * ends. Every command handler finishes with UpdateCommands. Closing the form removes its handlers
 * from the caller's document.
 */
using System;
using System.Drawing.Printing;
using System.Windows.Forms;
using SelsaRen.Common.Metro;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Represents print preview form
    /// </summary>
    public partial class PrintPreviewForm : MetroRibbonForm
    {
        /// <summary>
        /// Pages counted in the most recent render or print pass; BeginPrint resets it and each
        /// PrintPage adds one, and UpdateCommands uses it to decide whether Next is enabled.
        /// </summary>
        private int m_lastPageIndex;

        public PrintPreviewForm()
        {
            InitializeComponent();
        }

        private PrintDocument PrintDocument
        {
            get { return ppcMain.Document; }
            // AttachToDocumentEvents always works on ppcMain.Document, so it must unsubscribe
            // before the swap and subscribe after it; reversing the order would leave handlers on
            // the old document.
            set
            {
                AttachToDocumentEvents(false);

                ppcMain.Document = value;

                AttachToDocumentEvents(true);
            }
        }

        /// <summary>
        /// Show print preview form
        /// </summary>
        /// <param name="printDocument"></param>
        /// <param name="caption"></param>
        public static void Show(PrintDocument printDocument, string caption, Form owner)
        {
            // This changes the caller's own document settings, not a copy held by the form.
            printDocument.DefaultPageSettings.Landscape = true;

            using (var previewForm = new PrintPreviewForm())
            {
                previewForm.Text = caption;
                previewForm.PrintDocument = printDocument;
                // OnLoad runs during ShowDialog and calls HandleZoom100, which sets AutoZoom back
                // to false, so the dialog opens at 100%.
                previewForm.ppcMain.AutoZoom = true;

                previewForm.ShowDialog(owner);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            HandleZoom100();
            UpdateCommands();
        }

        private static void Document_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // A paper size of zero or less in either dimension cancels the whole pass and shows a
            // warning, for example a width of 0 with a height of 1100.
            if (e.PageSettings.PaperSize.Width <= 0 || e.PageSettings.PaperSize.Height <= 0)
            {
                e.Cancel = true;

                MetroMessage.Warning(string.Format("Invalid paper size: width - {0}, height - {1}. Print cancelled.", e.PageSettings.PaperSize.Width, e.PageSettings.PaperSize.Height), MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// Does nothing while there is no document, so the first assignment in the PrintDocument
        /// setter only subscribes.
        /// </summary>
        private void AttachToDocumentEvents(bool attach)
        {
            if (ppcMain != null && ppcMain.Document != null)
            {
                if (attach == true)
                {
                    ppcMain.Document.QueryPageSettings += Document_QueryPageSettings;
                    ppcMain.Document.BeginPrint += Document_BeginPrint;
                    ppcMain.Document.PrintPage += Document_PrintPage;
                    ppcMain.Document.EndPrint += Document_EndPrint;
                }
                else
                {
                    ppcMain.Document.QueryPageSettings -= Document_QueryPageSettings;
                    ppcMain.Document.BeginPrint -= Document_BeginPrint;
                    ppcMain.Document.PrintPage -= Document_PrintPage;
                    ppcMain.Document.EndPrint -= Document_EndPrint;
                }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnPageDown_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            // Previous is enabled only while StartPage is above 0, so this never goes below page 0
            // through the button.
            ppcMain.StartPage--;
            UpdateCommands();
        }

        private void btnPageSetup_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            HandlePageSetup();

            UpdateCommands();
        }

        private void btnPageUp_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            ppcMain.StartPage++;
            UpdateCommands();
        }

        private void btnPrint_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            HandlePrint();

            UpdateCommands();
        }

        private void btnZoom100_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            HandleZoom100();
            UpdateCommands();
        }

        private void btnZoomOnePage_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            HandlePages(1);
            UpdateCommands();
        }

        private void btnZoomTwoPages_Click(object sender, Janus.Windows.Ribbon.CommandEventArgs e)
        {
            HandlePages(2);
            UpdateCommands();
        }

        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            // Resetting here keeps the count from adding up when the preview renders again, for
            // example after page setup.
            m_lastPageIndex = 0;
        }

        private void Document_EndPrint(object sender, PrintEventArgs e)
        {
            UpdateCommands();
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            m_lastPageIndex++;
        }

        private void HandlePages(int columns)
        {
            ppcMain.AutoZoom = true;
            ppcMain.Rows = 1;
            ppcMain.Columns = columns;
        }

        private void HandlePageSetup()
        {
            try
            {
                // The dialog holds the document only while it is open; InvalidatePreview renders
                // again with the new settings, which also recounts the pages.
                pageSetupDialog.Document = ppcMain.Document;

                if (pageSetupDialog.ShowDialog(this) == DialogResult.OK)
                {
                    ppcMain.InvalidatePreview();
                }

                pageSetupDialog.Document = null;
            }
            catch (InvalidPrinterException ex)
            {
                MetroMessage.Exception(ex);
            }
        }

        private void HandlePrint()
        {
            try
            {
                // The form closes only when printing succeeds; on any exception the message is
                // shown and the preview stays open.
                ppcMain.Document.Print();

                Close();
            }
            catch (Exception ex)
            {
                MetroMessage.Exception(ex);
            }
        }

        private void HandleZoom100()
        {
            ppcMain.AutoZoom = false;
            ppcMain.Zoom = 1;
            ppcMain.Rows = 1;
            ppcMain.Columns = 1;
        }

        private void ppcMain_StartPageChanged(object sender, EventArgs e)
        {
            UpdateCommands();
        }

        private void PrintPreview_FormClosing(object sender, FormClosingEventArgs e)
        {
            AttachToDocumentEvents(false);
        }

        private void UpdateCommands()
        {
            btnPageDown.Enabled = ppcMain.StartPage > 0;
            // Next stays enabled while the pages past the visible ones remain. With 5 pages in
            // two-page view, 5 - 2 = 3, so Next works at StartPage 2 and is disabled at 3, which
            // shows pages 3 and 4 counted from zero.
            btnPageUp.Enabled = m_lastPageIndex - ppcMain.Rows * ppcMain.Columns > ppcMain.StartPage;

            // The checked states come from the control's state. For the three layouts these
            // handlers set, exactly one zoom button ends up checked.
            btnZoom100.Checked = ppcMain.AutoZoom == false;
            btnZoomOnePage.Checked = ppcMain.AutoZoom == true && ppcMain.Rows == 1 && ppcMain.Columns == 1;
            btnZoomTwoPages.Checked = ppcMain.AutoZoom == true && ppcMain.Rows == 1 && ppcMain.Columns == 2;
        }
    }
}
