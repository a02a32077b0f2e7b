/*
 * Hosts the documentation filter panel and runs documentation generation for the servers chosen
 * elsewhere. The three buttons only forward to the filters control to load the product defaults,
 * load the user's defaults or save the current choice as the user's defaults. A caller hands over
 * the checked servers with SetCheckedServers and then calls GenerateDocumentation. That method
 * takes a fresh snapshot of the checked filters and dispatches to one Prepare method per format.
 * Each Prepare method calls the matching Generate.Instance method and reads the returned string as
 * nothing to report, a failure text or a file path the user may open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Activities;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Manage.UI.Classes.Documentation;
using SelsaRen.Manage.UI.Properties;
using SharedResources = SelsaRen.Manage.Shared.Properties.Resources;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Documentation tab
    /// </summary>
    public partial class DocumentationControl : axBaseControl
    {
        /// <summary>
        /// Holds the list reference passed to SetCheckedServers, not a copy, and is null until that
        /// call; every Generate call receives it unchanged.
        /// </summary>
        private List<SqlServerInfo> m_checkedServers = null;
        /// <summary>
        /// Documentation filters to be applied to documentation file
        /// </summary>
        private DocumentationFilters m_documentationFilters;
        /// <summary>
        /// Message after documentation file is generated
        /// </summary>
        private string m_message;

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentationControl()
        {
            // Builds the layout and wires the three button click handlers; filter settings are
            // loaded separately through LoadFilters.
            this.InitializeComponent();
        }

        /// <summary>
        /// Load documentation filters
        /// </summary>
        public void  LoadFilters()
        {
            this.documentationFiltersControl.LoadDocumentationFiltersSettings(null);
        }

        /// <summary>
        /// Set checked servers for documentation
        /// </summary>
        /// <param name="checkedServers">Checked server from ServerExplorer control</param>
        public void SetCheckedServers(List<SqlServerInfo> checkedServers)
        {
            // Because only the reference is stored, later edits to the caller's list are seen by
            // the next generation.
            this.m_checkedServers = checkedServers;
        }

        /// <summary>
        /// Set checked documentation filters for output file
        /// </summary>
        private void SetCheckedDocumentationFilters()
        {
            // Replaces the previous snapshot on every generation, so output always reflects the
            // checkboxes at the moment GenerateDocumentation runs.
            this.m_documentationFilters = this.documentationFiltersControl.GetCheckedFilters(); 
        }

        /// <summary>
        /// Load SelsaRen default documentation filters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAxDefaults_Click(object sender, EventArgs e)
        {
            // Like the two handlers below, this only forwards to the filters control and changes
            // no state held by this control.
            this.documentationFiltersControl.LoadSelsaRenDefaultDocumentationFilters();
        }

        /// <summary>
        /// Apply defaults documentation filters
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMyDefaults_Click(object sender, EventArgs e)
        {
            this.documentationFiltersControl.LoadMyDefaultDocumentationFiltersSettings();
        }

        /// <summary>
        /// Save my defaults filter settings
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveMyDefaults_Click(object sender, EventArgs e)
        {
            this.documentationFiltersControl.SaveMyDefaults();
        }

        /// <summary>
        /// Generate documentation with selected format
        /// </summary>
        /// <param name="format">Documentation format</param>
        public void GenerateDocumentation(DocumentationFormat format)
        {
            // Must run before the dispatch, because each Prepare method reads
            // m_documentationFilters; calling a public Prepare method directly uses whatever was
            // captured last, or null if GenerateDocumentation never ran.
            this.SetCheckedDocumentationFilters();

            switch (format)
            {
                case DocumentationFormat.CHM:
                    this.PrepareChmDocumentation();
                    break;
                case DocumentationFormat.HTML:
                    this.PrepareHtmlDocumentation();
                    break;
                case DocumentationFormat.DOC:
                    this.PrepareDocDocumentation();
                    break;
                case DocumentationFormat.DOCX:
                    this.PrepareDocxDocumentation();
                    break;
                case DocumentationFormat.PDF:
                    this.PreparePdfDocumentation();
                    break;
                default:
                    // This throw sits outside any try block, so an unknown format reaches the
                    // caller, unlike generation errors, which are logged below.
                    throw new ArgumentOutOfRangeException("format", format, null);
            }
        }

        /// <summary>
        /// Prepare *.chm documentation
        /// </summary>
        public void PrepareChmDocumentation()
        {
            try
            {
                // The output location comes from ManageOptions, and the parent form and
                // InitializationType.Manual are passed through; the returned string carries three
                // meanings, told apart by the checks that follow.
                this.m_message = Generate.Instance.GenerateChm(this.m_checkedServers, this.m_documentationFilters, ManageOptions.Instance.DocumentationOutput, base.ParentForm, InitializationType.Manual);

                // A null result ends the method silently, with no message box.
                if (this.m_message == null)
                    return;

                // Failure is detected by string equality with the shared resource text, so any
                // other non-null result is taken as the path of the generated file.
                if (this.m_message == SharedResources.DocumentationFailed)
                {
                    MetroMessage.Info(null, this.m_message);
                }
                else
                {
                    // The prompt text is built from the OpenFile resource with the format name,
                    // here "CHM", and the returned path; only a Yes answer goes on to open it.
                    if(MetroMessage.Question(null, string.Format(Resources.OpenFile, DocumentationFormat.CHM.ToString(), this.m_message), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Starts the returned path as a process; if this throws, the catch below
                        // logs it.
                        Process.Start(this.m_message);
                    }                                       
                }
            }
            catch (Exception ex)
            {
                // Every exception in this method, including one from Process.Start, is logged and
                // swallowed, so the user sees no message for it.
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Prepare *.pdf documentation
        /// </summary>
        public void PreparePdfDocumentation()
        {
            try
            {
                this.m_message = Generate.Instance.GeneratePdf(this.m_checkedServers, this.m_documentationFilters, ManageOptions.Instance.DocumentationOutput, base.ParentForm, InitializationType.Manual);

                // Only the PDF path checks for this UI resource text, and it must come before the
                // failure check; otherwise the text would fall into the else branch and be offered
                // as a file to open.
                if (this.m_message == Resources.DocumentInUse)
                {
                    MetroMessage.Info(null, Resources.DocumentInUse);
                    return;
                }

                if (this.m_message == null)
                    return;

                if (this.m_message == SharedResources.DocumentationFailed)
                {
                    MetroMessage.Info(null, this.m_message);
                }
                else
                {
                    if (MetroMessage.Question(null, string.Format(Resources.OpenFile, DocumentationFormat.PDF.ToString(), this.m_message), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Process.Start(this.m_message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Prepare *.doc documentation
        /// </summary>
        public void PrepareDocDocumentation()
        {
            try
            {
                // Same flow as the CHM method, differing only in the Generate call and the "DOC"
                // name shown in the prompt.
                this.m_message = Generate.Instance.GenerateDoc(this.m_checkedServers, this.m_documentationFilters, ManageOptions.Instance.DocumentationOutput, base.ParentForm, InitializationType.Manual);

                if (this.m_message == null)
                    return;

                if (this.m_message == SharedResources.DocumentationFailed)
                {
                    MetroMessage.Info(null, this.m_message);
                }
                else
                {
                    if (MetroMessage.Question(null, string.Format(Resources.OpenFile, DocumentationFormat.DOC.ToString(), this.m_message), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Process.Start(this.m_message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Prepare *.docx documentation
        /// </summary>
        public void PrepareDocxDocumentation()
        {
            try
            {
                // Same flow as the CHM method, with GenerateDocx and "DOCX" in the prompt; there
                // is no document-in-use check here.
                this.m_message = Generate.Instance.GenerateDocx(this.m_checkedServers, this.m_documentationFilters, ManageOptions.Instance.DocumentationOutput, base.ParentForm, InitializationType.Manual);
           
                if (this.m_message == null)
                    return;

                if (this.m_message == SharedResources.DocumentationFailed)
                {
                    MetroMessage.Info(null, this.m_message);
                }
                else
                {
                    if (MetroMessage.Question(null, string.Format(Resources.OpenFile, DocumentationFormat.DOCX.ToString(), this.m_message), MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        Process.Start(this.m_message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        /// <summary>
        /// Prepare *.html documentation
        /// </summary>
        public void PrepareHtmlDocumentation()
        {
            try
            {
            	// Same flow as the CHM method, with GenerateHtml and "HTML" in the prompt.
            	this.m_message = Generate.Instance.GenerateHtml(this.m_checkedServers, this.m_documentationFilters, ManageOptions.Instance.DocumentationOutput, base.ParentForm, InitializationType.Manual);

            	if (this.m_message == null)
            		return;

            	if (this.m_message == SharedResources.DocumentationFailed)
            	{
            		MetroMessage.Info(null, this.m_message);
            	}
            	else
            	{
            		if (MetroMessage.Question(null, string.Format(Resources.OpenFile, DocumentationFormat.HTML.ToString(), this.m_message), MessageBoxButtons.YesNo) == DialogResult.Yes)
            		{
            			Process.Start(this.m_message);
            		}
            	}
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is declared null in the designer part and never assigned there, so this
            // branch runs only if something else fills it; the base call runs in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
