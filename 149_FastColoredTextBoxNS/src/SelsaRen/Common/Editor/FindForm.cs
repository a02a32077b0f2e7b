using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using FastColoredTextBoxNS.Controls;
using FastColoredTextBoxNS.Forms;


namespace SelsaRen.Common.Editor
{
    /// <summary>
    /// 
    /// Find form with options
    /// 
    /// </summary>
    public partial class FindForm : Metro.MetroForm, FastColoredTextBoxNS.Forms.FindForm
    {
        #region Fields

        /// <summary>
        /// 
        /// Find options
        /// 
        /// </summary>
        private readonly FindReplaceOptions m_findOptions;

        /// <summary>
        /// 
        /// Reference to syntax editor
        /// 
        /// </summary>
        private TextEditor m_syntaxEditor;

        /// <summary>
        /// 
        /// Flag indicating has find immidiately to be performed
        /// 
        /// </summary>
        private bool bImmidiatelyFind = false;

        /// <summary>
        /// 
        /// Flag indicating form has to be hide
        /// 
        /// </summary>
        private bool bHideFind = false;

        /// <summary>
        /// 
        /// Find thread
        /// 
        /// </summary>
        private Thread m_findThread;

        /// <summary>
        /// 
        /// Manual reset event instance
        /// 
        /// </summary>
        private ManualResetEvent m_manualResetEvent = new ManualResetEvent(false);

        #endregion

        #region Construction

        /// <summary>
        /// 
        /// Find form constructor
        /// 
        /// </summary>
        /// <param name="editor">Reference to syntax editor</param>
        /// <param name="options">Find options</param>
        public FindForm(TextEditor editor, FindReplaceOptions options)
        {
            InitializeComponent();

            m_findOptions = options;

            m_syntaxEditor = editor;

            matchCaseCheckBox.Checked = options.MatchCase;
            matchWholeWordCheckBox.Checked = options.MatchWholeWord;
            searchUpCheckBox.Checked = options.SearchUp;

            UpdateButtonState();
        }

        #endregion

        #region Properties

        /// <summary>
        /// 
        ///Get or Set reference to syntax editor
        /// 
        /// </summary>
        public TextEditor SyntaxEditor
        {
            get
            {
                return m_syntaxEditor;
            }
            set
            {
                // A null value is ignored and the previous editor is kept.
                if (value != null)
                {
                    m_syntaxEditor = value;
                }
            }
        }

        /// <summary>
        /// 
        /// Find parameters
        /// 
        /// </summary>
        private class FindParams
        {
            public TextEditor SyntaxEditor { get; set; }
            public FindReplaceOptions FindOptions { get; set; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 
        /// Start find in async mode
        /// 
        /// </summary>
        public void FindAsync(object o)
        {
            // Thread.Start takes a single object, so the editor and options arrive bundled in a
            // FindParams.
            FindParams p = (FindParams) o;

            try
            {
                // Runs on the worker thread and returns when the search ends or the reset event is
                // set by Escape, Close or FormClosing.
                p.SyntaxEditor.Find(p.FindOptions,m_manualResetEvent);

                // The form may already be closed by the time the search returns, and BeginInvoke
                // on a disposed control throws.
                if (!btnFindNext.IsDisposed)
                {
                    try
                    {
                        // Control state may only be changed on the UI thread, so the reset is
                        // marshalled there.
                        btnFindNext.BeginInvoke(new Action(() =>
                        {
                            btnFindNext.Enabled = true;

                            waitPictureBox.Visible = false;

                            // Set only by an immediate search from ShowAndFind, so the dialog
                            // closes itself once that search is done.
                            if (bHideFind)
                            {
                                bHideFind = false;
                                m_manualResetEvent.Set();
                                Close();
                            }
                        }));
                    }
                    catch (Exception Ex)
                    {
                        Logging.Logger.Exception(Ex);
                    }
                }
            }
            catch (OperationCanceledException OCE) { Logging.Logger.Exception(OCE); }
        }

        /// <summary>
        /// 
        /// Start find
        /// 
        /// </summary>
        public void Find(TextEditor syntaxEditor, FindReplaceOptions findOptions)
        {
            // Disabled while a search runs so Find next cannot start a second worker; it is
            // enabled again when the search completes or the form closes.
            btnFindNext.Enabled = false;

            waitPictureBox.Visible = true;

            // A new thread is created for every search.
            m_findThread = new Thread(FindAsync);

            m_findThread.Start(new FindParams()
            {
                SyntaxEditor = syntaxEditor,
                FindOptions = findOptions
            });
        }

        #endregion

        #region Events

        #region Keyboard

        /// <summary>
        /// 
        /// Handle KeyUp event
        /// 
        /// </summary>
        /// <param name="e">Key arguments</param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);


            if (e.KeyCode == Keys.Escape)
            {
                // The event is set to cancel any running search before the form closes.
                if (m_manualResetEvent != null)
                {
                    m_manualResetEvent.Set();
                }

                Close();
            }
        }

        #endregion

        #region DialogLoad

        /// <summary>
        /// 
        /// Raise OnLoad event
        /// 
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            findEditBox.Focus();
        }

        /// <summary>
        /// 
        /// Close button clicked
        /// 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // The event is signalled only when a search has been started.
            if (m_findThread != null && m_manualResetEvent != null)
            {
                m_manualResetEvent.Set();
            }
            Close();
        }

        /// <summary>
        /// 
        /// Find next button clicked
        /// /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnFindNext_Click(object sender, EventArgs e)
        {
            if (m_manualResetEvent != null)
            {
                // Clears a cancel left over from an earlier Escape or Close, which would otherwise
                // stop the new search at once.
                m_manualResetEvent.Reset();
            }

            // Copies the text and match flags into the shared options before each search.
            UpdateFindReplaceOptions();
            Find(m_syntaxEditor,m_findOptions);
        }

        /// <summary>
        /// 
        /// Mark all button clicked
        /// 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void btnMarkAll_Click(object sender, EventArgs e)
        {

        } 

        #endregion

        #region OptionsChanged

        /// <summary>
        /// 
        /// Find text changed
        /// 
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event arguments</param>
        private void FindEditBox_TextChanged(object sender, EventArgs e)
        {
            UpdateButtonState();
        }

        /// <summary>
        /// 
        /// Updates button state based on edit box content
        /// 
        /// </summary>
        private void UpdateButtonState()
        {
            // An empty search text disables Find next, so no search starts without text.
            btnFindNext.Enabled = findEditBox.Text.Length > 0;
            btnMarkAll.Enabled = btnFindNext.Enabled;
        }

        /// <summary>
        /// 
        /// Update find replace options
        /// 
        /// </summary>
        private void UpdateFindReplaceOptions()
        {
            m_findOptions.FindText = findEditBox.Text;
            m_findOptions.MatchCase = matchCaseCheckBox.Checked;
            m_findOptions.MatchWholeWord = matchWholeWordCheckBox.Checked;
        }

        #endregion
        #endregion

        #region Interface methods & properties

        /// <summary>
        /// 
        /// Gets text for find
        /// 
        /// </summary>
        public string FindText
        {
            get
            {
                return findEditBox.Text;
            }
            set
            {
                findEditBox.Text = value;
            }
        }

        /// <summary>
        /// 
        /// Find next
        /// 
        /// </summary>
        /// <param name="p">Parameter</param>
        public void FindNext(string p)
        {
        }

        /// <summary>
        /// 
        /// Select all find text
        /// 
        /// </summary>
        public void SelectAllFindText()
        {
            findEditBox.SelectAll();
        }

        /// <summary>
        /// 
        /// Raises OnActivated method
        /// 
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnActivated(EventArgs e)
        {
            
        }

        /// <summary>
        /// 
        /// Show form and perform find
        /// 
        /// </summary>
        public void ShowAndFind()
        {
            // ShowDialog blocks until the form closes, so the flag is read in OnShown.
            bImmidiatelyFind = true;
            this.ShowDialog();
        }

        /// <summary>
        /// 
        /// Raises OnShown method
        /// 
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            findEditBox.Focus();

            // Every time the dialog is shown, the next search is marked as the first.
            m_findOptions.FirstSearch = true;

            if (bImmidiatelyFind)
            {
                bImmidiatelyFind = false;
                bHideFind = true;

                // Waits 500 ms off the UI thread, then raises the Find next click on the UI
                // thread, because the handler touches controls.
                Thread oThread = new Thread(() =>
                {
                    Thread.Sleep(500);
                    if (!btnFindNext.IsDisposed)
                    {
                        try
                        {
                            btnFindNext.BeginInvoke(new Action(() =>
                            {
                                btnFindNext_Click(this,e);
                            }));
                        }
                        catch (Exception Ex)
                        {
                            Logging.Logger.Exception(Ex);
                        }
                    }
                });

                oThread.Start();
            }
            else
            {
                // Only a dialog opened without an immediate search resets the direction to down.
                m_findOptions.SearchUp = false;
            }
        }

        /// <summary>
        /// 
        /// Show form
        /// 
        /// </summary>
        void FastColoredTextBoxNS.Forms.FindForm.Show()
        {
            // Inside an explicit interface implementation, this call binds to Form.Show, not back
            // to this method.
            Show();
        }

        /// <summary>
        /// 
        /// Show form as dialog
        /// 
        /// </summary>
        /// <returns>Dialog result</returns>
        DialogResult FastColoredTextBoxNS.Forms.FindForm.ShowDialog()
        {
            // This calls Form.ShowDialog and does not recurse into this method.
            return ShowDialog();
        }

        #endregion

        private void FindForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restores the controls and clears the auto-close flag, because a search may still be
            // running while the form closes.
            btnFindNext.Enabled = true;

            waitPictureBox.Visible = false;

            bHideFind = false;

            if (m_manualResetEvent != null)
            {
                // Setting the event cancels any search still running.
                m_manualResetEvent.Set();
            }
        }
    }
}
