/*
 * Shows code and a description for an autocomplete hint in a borderless window that sits beside a
 * list and can be dragged by its toolbar. Callers fill the tabs through InitScriptTab or
 * InitDescriptionTab, set the footer with SetTitle, place the form with UpdateLocationAndSize and
 * call Show, which uses the stored native parent handle as owner when the form has no Parent.
 * Closing is turned into hiding, so the same instance is reused. When the pointer leaves any
 * control, FocusParentHandler is invoked unless a mouse wheel scroll in the code view came first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.UI.Properties;
using SelsaRen.Common.Metro;

namespace SelsaRen.Complete {

    /// <summary>
    /// Forms that displays comment and code
    /// </summary>
    public sealed partial class AutocompleteCodeForm : MetroFormLite {
        int m_hintId = 0;
        /// <summary>
        /// Native window used as owner by Show when the form has no Parent; replaced only by
        /// non-zero handles in SetParentHWnd.
        /// </summary>
        nint m_parentHandle = IntPtr.Zero;
        /// <summary>
        /// TogMove is 1 between a mouse press and release on the toolbar; valX and valY hold where
        /// the press landed inside the toolbar.
        /// </summary>
        int TogMove;
        int valX;
        int valY;
        /// <summary>
        /// Set by a wheel scroll in codeView and cleared by the next mouse leave, so that one leave
        /// does not return focus to the parent.
        /// </summary>
        bool m_isScrollCodeWindow = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public AutocompleteCodeForm(nint parentHandle)
        {
            m_parentHandle = parentHandle;

            this.InitializeComponent();

            this.Visible = false;
            this.TopLevel = true;

            btnCode.ShowImage = false;
            btnDecription.ShowImage = false;
            btnMaximize.TitleImage = Common.Formatting.UI.Properties.CommonIcons.Maximize_16;

            this.toolTip.UseAnimation = true;
            // Replaces the designer's 10000 ms so tooltips on shortened footer labels stay up
            // while hovered.
            this.toolTip.AutoPopDelay = int.MaxValue;
            this.toolTip.ShowAlways = true;

            this.Padding = new Padding(1);

            // Loads the language definition for codeView from a resource string, turned into a
            // stream, so the read-only document gets syntax highlighting.
            this.codeView.Document.LoadLanguageFromXml(BackwardCompatibilityHelper.StringToStream(Common.Formatting.UI.Properties.CommonIcons.SQLEditor), 0);
            this.Load += AutocompleteCodeForm_Load;
            codeView.MouseWheel += CodeView_MouseWheel;
        }

        /// <summary>
        /// A null control gives a zero handle instead of an exception.
        /// </summary>
        private static nint GetControlHandle(Control someControl) {
            return someControl != null ? someControl.Handle : IntPtr.Zero;
        }

        internal FocusParentTextBox FocusParentHandler { get; set; }

        /// <summary>
        /// Id of the hint that form belongs to. Used for persisting form's position.
        /// </summary>  
        internal int HintId
        {
            get { return this.m_hintId; }
            set { this.m_hintId = value; }
        }

        /// <summary>
        /// Syncs the toolbar highlight with the selected tab by its text; a selected page whose
        /// Text is "Code" highlights btnCode and unhighlights btnDecription.
        /// </summary>
        internal void SelectCodeTab()
        {
            if (tabControl.SelectedTab != null)
            {
                btnCode.IsSelected = (string.Equals(this.tabControl.SelectedTab.Text, "Code"));
                btnDecription.IsSelected = !btnCode.IsSelected;
            }
        }

        /// <summary>
        /// Lowers opacity instead of hiding, so the form keeps its place and can be restored at
        /// once.
        /// </summary>
        internal void TemporaryHideForm(bool hide)
        {
            this.Opacity = hide ? 0.2 : 1;
        }

        #region private methods

        /// <summary>
        /// Removing before adding keeps a control from getting the handler twice when this runs
        /// more than once.
        /// </summary>
        private void AddMouseLeaveHandler(Control c) {
            c.MouseLeave -= childControl_MouseLeave;
            c.MouseLeave += childControl_MouseLeave;
        }

        /// <summary>
        /// Walks the control tree depth first, so handlers reach only controls that exist when it
        /// is called, here at Load.
        /// </summary>
        private void AttachHandler(Control c, Action<Control> addHandler) {
            addHandler(c);
            foreach (Control childC in c.Controls) {
                AttachHandler(childC, addHandler);
            }
        }
        #endregion private methods

        /// <summary>
        /// override onclosing 
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Cancelling keeps the form alive; Hide also moves it off the screens.
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Shows code form.
        /// </summary>
        internal new void Show() {
            copyCodeViewerButton.Select();
            if (this.Parent != null)
                base.Show();
            else {
                // Wraps the native handle only for the duration of Show so it can act as owner;
                // ReleaseHandle detaches the wrapper without destroying that window.
                var nativeParentWindow = new NativeWindow();
                nativeParentWindow.AssignHandle(m_parentHandle);
                this.TopLevel = true;
                this.Visible = false;
                this.Show(nativeParentWindow);
                nativeParentWindow.ReleaseHandle();
            }
            this.BringToFront();
        }

        internal void SetParentHWnd(nint hWnd)
        {
            if(hWnd != IntPtr.Zero)
                m_parentHandle = hWnd;

        }

        /// <summary>
        /// sets the title of the code window
        /// </summary>
        /// <param name="title"></param>
        /// <param name="icon"></param>
        /// <param name="database"></param>
        internal void SetTitle(string title, Image icon, string database)
        {
            // The object label is set last because its TextChanged runs the resize logic, which
            // then measures both new texts.
            lblDatabase.Text = database;

            if (string.IsNullOrEmpty(database))
            {
                pbDatabase.Hide();
            }
            else
            {
                pbDatabase.Image = Common.Formatting.UI.Properties.SqlIcons.Database_16;
                pbDatabase.Show();
            }

            lblObject.Text = title;
            pbObject.Image = icon;

        }

        /// <summary>
        /// Fills code view with given message
        /// </summary>
        /// <param name="title"></param>
        /// <param name="message"></param>
        internal void InitScriptTab(string title, string message)
        {
            // AddScriptTabIfNeed also makes the code tab the selected one before the text is
            // replaced.
            AddScriptTabIfNeed();
            codeView.Document.Text = message;
        }

        internal void InitScriptTabWithoutHtml(string title, string message)
        {
            // Only ensures the code tab exists and is selected; the document text stays as it was.
            AddScriptTabIfNeed();
        }

        internal void InitDescriptionTab(string title, string message)
        {
            AddDescriptionTabIfNeed();
            // Renaming the description page also changes what SelectCodeTab compares against.
            descriptionPage.Text = title;
            descriptionTextBox.Text = message;
        }

        /// <summary>
        /// Removing the code page also hides its toolbar button and moves the highlight to
        /// Description.
        /// </summary>
        internal void RemoveScriptTab()
        {
            if (tabControl.TabPages.Contains(codePage))
            {
                tabControl.TabPages.Remove(codePage);

                btnCode.Hide();
                btnDecription.IsSelected = true;
            }
        }

        internal void RemoveDescriptionTab()
        {
            if (tabControl.TabPages.Contains(descriptionPage))
            {
                tabControl.TabPages.Remove(descriptionPage);

                btnDecription.Hide();
                btnCode.IsSelected = true;
            }
        }

        /// <summary>
        /// Puts the form 10 px right of the list at the list's top, keeping its width. Example:
        /// list Left 600, Right 700, width 491 gives X 710 and right edge 1201; with a client area
        /// from 0 to 1000 that overflows, so X becomes 600 - 501 = 99, which fits. If neither side
        /// fits, the right side is kept.
        /// </summary>
        internal void UpdateLocationAndSize(Rectangle listBounds, Rectangle clientAreaBounds)
        {
            var height = this.Height;
            // Height falls to the minimum when the list is shorter than it; otherwise the current
            // height stays.
            if (listBounds.Height < this.MinimumSize.Height) height = this.MinimumSize.Height;

            var newBounds = new Rectangle(listBounds.Right + 10, listBounds.Y, this.Width, height);
            if (clientAreaBounds.Right - (newBounds.Right + 1) < 0)
            {
                var previousPos = listBounds.Left - (newBounds.Width + 10);
                if (previousPos - (clientAreaBounds.Left + 1) >= 0)
                    newBounds.X = previousPos;
            }
            this.Bounds = newBounds;
        }

        private void AddScriptTabIfNeed()
        {
            btnCode.Show();
            var tabs = tabControl.TabPages;
            if (!tabs.Contains(codePage))
            {
                // Rebuilding the pages keeps Code at index 0 and Description at index 1, the
                // indexes the toolbar handlers select.
                var addDescriptionTabAfter = tabs.Contains(descriptionPage);
                tabs.Clear();
                tabs.Add(codePage);
                if (addDescriptionTabAfter)
                {
                    tabs.Add(descriptionPage);
                }
            }
            tabControl.SelectedTab = codePage;
        }

        private void AddDescriptionTabIfNeed()
        {
            btnDecription.Show();
            var tabs = tabControl.TabPages;
            if (!tabs.Contains(descriptionPage))
            {
                tabs.Add(descriptionPage);
            }
        }

        private void AutocompleteCodeForm_Load(object sender, EventArgs e) {
            AttachHandler(this, AddMouseLeaveHandler);
        }

        private void CodeView_MouseWheel(object sender, MouseEventArgs e) {
            m_isScrollCodeWindow = true;
        }

        /// <summary>
        /// Only the first leave after a wheel scroll is skipped, since the flag is cleared on every
        /// leave.
        /// </summary>
        private void childControl_MouseLeave(object sender, EventArgs e) {
            if (!m_isScrollCodeWindow && FocusParentHandler != null) {
                FocusParentHandler();
            }
            m_isScrollCodeWindow = false;
        }

        /// <summary>
        /// Copy code to clipboard on button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CopyCodeViewerButtonClick(object sender, EventArgs e) {
            // Copies the selected text of the visible tab, or all of it when nothing is selected;
            // an empty tab copies nothing.
            var currentTab = tabControl.SelectedTab;
            if (currentTab == codePage) {
                // When code view is selected
                if (codeView.Document != null && !string.IsNullOrEmpty(codeView.Document.Text)) {
                    if (string.IsNullOrEmpty(codeView.SelectedView.SelectedText))
                        Clipboard.SetText(codeView.Document.Text, TextDataFormat.UnicodeText);
                    else
                        Clipboard.SetText(codeView.SelectedView.SelectedText, TextDataFormat.UnicodeText);
                }
            }
            else if (currentTab == descriptionPage && !string.IsNullOrEmpty(descriptionTextBox.Text)) {
                // When description view is selected
                if (string.IsNullOrEmpty(descriptionTextBox.SelectedText))
                    Clipboard.SetText(descriptionTextBox.Text, TextDataFormat.UnicodeText);
                else
                    Clipboard.SetText(descriptionTextBox.SelectedText, TextDataFormat.UnicodeText);
            }
        }

        private void CloseButton1Click(object sender, EventArgs e) {
            Hide();
        }

        /// <summary>
        /// Hides the form.
        /// </summary>
        new public void Hide()
        {
            // Calls from other threads are posted to the UI thread and return before the form is
            // hidden.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(Hide));
                return;
            }

            if (WindowState == System.Windows.Forms.FormWindowState.Maximized)
                Maximize();

            // Parks the form 10 px beyond the right and bottom edges of the working area of the
            // last screen in Screen.AllScreens before hiding.
            Left = Screen.AllScreens[Screen.AllScreens.Length - 1].WorkingArea.Right + 10;
            Top = Screen.AllScreens[Screen.AllScreens.Length - 1].WorkingArea.Bottom + 10;
            base.Hide();
        }

        public void CloseCodeForm()
        {
            Hide();
        }

        #region Event Handlers

        /// <summary>
        /// Switches to Code tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCode_Click(object sender, EventArgs e)
        {
            // Also wired to MouseEnter, so hovering the button switches tabs as well.
            tabControl.SelectedIndex = 0;
            btnCode.IsSelected = true;
        }

        /// <summary>
        /// Switches to Description tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDecription_Click(object sender, EventArgs e)
        {
            // Wired to MouseEnter and MouseHover too, so hovering switches to the second page.
            tabControl.SelectedIndex = 1;
            btnDecription.IsSelected = true;
        }

        private void btnMaximize_Click(object sender, EventArgs e)
        {
            Maximize();
        }

        private void AutocompleteCodeForm_Resize(object sender, EventArgs e)
        {
            // Old tooltips are cleared so that only labels shortened on this pass get one.
            toolTip.RemoveAll();

            // The labels share the bottom row's width minus 212 px. Example: row 485 gives 273;
            // texts of 200 and 150 sum to 350, so the database label loses 77 and becomes 123, and
            // the object label keeps 150.
            var databaseWidth = tlpBottom.Width - 212;
            var currentDatabaseSize = TextRenderer.MeasureText(lblDatabase.Text, lblDatabase.Font).Width;
            var currentObjectSize = TextRenderer.MeasureText(lblObject.Text, lblObject.Font).Width;

            lblDatabase.Width = currentDatabaseSize;
            lblObject.Width = currentObjectSize;

            // An empty object text measures under 2 px, so the database label takes the whole
            // share.
            if (currentObjectSize < 2)
            {
                lblDatabase.Width = databaseWidth;
                return;
            }

            if (lblDatabase.Width + lblObject.Width > databaseWidth)
            {
                lblDatabase.Width -= (currentDatabaseSize + currentObjectSize) - databaseWidth;
                currentDatabaseSize = lblDatabase.Width;

                // Neither label is made narrower than 20 px, even if the row overflows.
                if(lblDatabase.Width < 20) lblDatabase.Width = 20;

                toolTip.SetToolTip(lblDatabase, lblDatabase.Text);
                toolTip.Active = true;

                if (lblDatabase.Width + currentObjectSize > databaseWidth)
                {
                    lblObject.Width = databaseWidth - currentDatabaseSize;
                    if(lblObject.Width < 20) lblObject.Width = 20;
                    toolTip.SetToolTip(lblObject, lblObject.Text);
                    toolTip.Active = true;
                }
            }
        }

        private void tlpToolbar_MouseDown(object sender, MouseEventArgs e)
        {
            TogMove = 1;
            // Stores the press offset so that dragging moves the form with the cursor instead of
            // jumping its corner to it.
            valX = e.X;
            valY = e.Y;
        }

        private void tlpToolbar_MouseUp(object sender, MouseEventArgs e)
        {
            TogMove = 0;
        }

        private void tlpToolbar_MouseMove(object sender, MouseEventArgs e)
        {
            if (TogMove == 1)
                SetDesktopLocation(MousePosition.X - valX, MousePosition.Y - valY);
        }
        #endregion Event Handlers
    }
}
