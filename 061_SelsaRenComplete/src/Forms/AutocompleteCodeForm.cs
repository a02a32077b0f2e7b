/*
 * A borderless popup that sits beside an autocomplete list and shows an entry's code in a SQL
 * editor tab and its text in a read-only Description tab, with Copy and Close buttons. The caller
 * fills it with SetTitle, InitScriptTab and InitDescriptionTab, places it with
 * UpdateLocationAndSize, then calls Show. Show uses a stored native window handle as the owner
 * when the form has no WinForms parent. Closing never destroys it: OnClosing cancels the close and
 * Hide moves the form off-screen before hiding it, so one instance is reused. When the pointer
 * leaves any control in the form, FocusParentHandler is called, unless that leave follows a wheel
 * scroll in the code editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using DevExpress.XtraBars.Ribbon;

namespace SelsaRen.Complete.Forms
{
    public class AutocompleteCodeForm : RibbonForm
    {
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage2;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.LabelControl lblObject;
        private DevExpress.XtraEditors.LabelControl lblDatabase;
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage codePage;
        private SelsaRen.Common.UI.Controls.SqlEditor codeView;
        private DevExpress.XtraTab.XtraTabPage descriptionPage;
        private DevExpress.XtraEditors.MemoEdit descriptionTextBox;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;

        /// <summary>
        /// Only stored and returned through HintId; nothing in this form reads it.
        /// </summary>
        private int m_hintId;

        /// <summary>
        /// Owner window used by Show when Parent is null; SetParentHWnd replaces it only with a
        /// non-zero handle.
        /// </summary>
        private IntPtr m_parentHandle = IntPtr.Zero;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControl AutocompleteCodeForm2layoutControl2ConvertedLayout;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton copyCodeViewerButton;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private int TogMove;
        private int valX;
        private int valY;
        /// <summary>
        /// Set by a wheel event on codeView and cleared by the next MouseLeave of any control, so
        /// exactly one leave after scrolling skips FocusParentHandler.
        /// </summary>
        private bool m_isScrollCodeWindow;

        public AutocompleteCodeForm(IntPtr parentHandle)
        {
            m_parentHandle = parentHandle;

            InitializeComponent();

            // The form starts hidden and becomes visible only through Show.
            Visible = false;
            TopLevel = true;
            Padding = new Padding(1);

            // Handlers are attached on Load, when the control tree built by InitializeComponent is
            // complete.
            Load += AutocompleteCodeForm_Load;

            // A wheel scroll in the editor marks the next mouse leave to be ignored.
            codeView.MouseWheel += CodeView_MouseWheel;
        }

        private static IntPtr GetControlHandle(Control someControl)
        {
            return someControl?.Handle ?? IntPtr.Zero;
        }

        /// <summary>
        /// Called on mouse leave; when null, leaving does nothing beyond clearing the scroll flag.
        /// </summary>
        internal FocusParentTextBox FocusParentHandler { get; set; }

        internal int HintId
        {
            get => m_hintId;
            set => m_hintId = value;
        }

        internal void SelectCodeTab() => tabControl.SelectedTabPage = codePage;

        /// <summary>
        /// Fades to 20% opacity instead of hiding, so the form keeps its position and stays
        /// visible.
        /// </summary>
        internal void TemporaryHideForm(bool hide)
        {
            Opacity = hide ? 0.2 : 1;
        }

        private void AddMouseLeaveHandler(Control c)
        {
            // Removing before adding keeps a single subscription per control even if a control is
            // visited more than once.
            c.MouseLeave -= childControl_MouseLeave;
            c.MouseLeave += childControl_MouseLeave;
        }

        /// <summary>
        /// Depth-first: applies addHandler to c and then to every descendant; controls added
        /// afterwards get no handler.
        /// </summary>
        private void AttachHandler(Control c, Action<Control> addHandler)
        {
            addHandler(c);

            foreach (Control childControl in c.Controls)
            {
                AttachHandler(childControl, addHandler);
            }
        }

        /// <summary>
        /// Close requests, including closing from the system menu or keyboard, only hide the form,
        /// so its controls survive and it can be shown again.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            Hide();
            e.Cancel = true;
        }

        internal new void Show()
        {
            copyCodeViewerButton.Select();

            if (Parent != null)
            {
                base.Show();
            }
            else
            {
                // The raw handle is wrapped in a NativeWindow so it can act as the owner for
                // Show(IWin32Window). ReleaseHandle then detaches the wrapper from the window it
                // does not own.
                NativeWindow n = new NativeWindow();
                n.AssignHandle(m_parentHandle);
                TopLevel = true;
                Visible = false;
                Show(n);
                n.ReleaseHandle();
            }

            BringToFront();

        }

        internal void SetParentHWnd(IntPtr hWnd)
        {
            // A zero handle is ignored and the previous owner is kept.
            if (hWnd != IntPtr.Zero)
            {
                m_parentHandle = hWnd;
            }
        }

        internal void SetTitle(string title, Image icon, string database)
        {
            lblDatabase.Text = database;

            // With a null or empty database name the label and its icon are hidden, so only the
            // object label is shown.
            if (string.IsNullOrEmpty(database))
            {
                lblDatabase.Hide();
                lblDatabase.Appearance.Image = null;
            }
            else
            {
                lblDatabase.Appearance.Image = Icons.Database.Small();
                lblDatabase.Show();
            }

            lblObject.Text = title;
            lblObject.Appearance.Image = icon;
        }

        internal void InitScriptTab(string title, string message)
        {
            // Makes sure the code tab exists and is selected before its text is replaced.
            AddScriptTabIfNeed();

            codeView.Scintilla.Text = message;
        }
        internal void InitScriptTabWithoutHtml(string title, string message)
        {
            AddScriptTabIfNeed();
        }

        /// <summary>
        /// Appends the Description tab if it is missing; its caption becomes title.
        /// </summary>
        internal void InitDescriptionTab(string title, string message)
        {
            AddDescriptionTabIfNeed();

            descriptionPage.Text = title;
            descriptionTextBox.Text = message;
        }

        /// <summary>
        /// Both Remove methods do nothing if the tab is already absent.
        /// </summary>
        internal void RemoveScriptTab()
        {
            if (tabControl.TabPages.Contains(codePage))
            {
                tabControl.TabPages.Remove(codePage);
            }
        }

        internal void RemoveDescriptionTab()
        {
            if (tabControl.TabPages.Contains(descriptionPage))
            {
                tabControl.TabPages.Remove(descriptionPage);
            }
        }

        /// <summary>
        /// Places the form 10 px to the right of the list, top-aligned with it. The form moves to
        /// the left of the list only if the right side would overflow and the left side fits.
        /// Example: client area Left 0, Right 1000; list Left 600, Right 800; width 488. Trying X
        /// 810 gives Right 1298, and 1000 - 1299 &lt; 0, so X becomes 600 - 498 = 102, which passes
        /// 102 - 1 &gt;= 0.
        /// </summary>
        internal void UpdateLocationAndSize(Rectangle listBounds, Rectangle clientAreaBounds)
        {

            int height = this.Height;

            // Uses the minimum height when the list is shorter than it; otherwise the current
            // height is kept and the list height is not used.
            if (listBounds.Height < this.MinimumSize.Height)
            {
                height = this.MinimumSize.Height;
            }

            Rectangle newLocationAndBounds = new Rectangle(listBounds.Right + 10, listBounds.Y, this.Width, height);

            // The 1 px term keeps at least one pixel between the form's right edge and the client
            // area's right edge.
            if (clientAreaBounds.Right - (newLocationAndBounds.Right + 1) < 0)
            {
                int xAfterAdjustingToTheLeft = listBounds.Left - (newLocationAndBounds.Width + 10);

                // If the left side also does not fit, X stays to the right of the list and the
                // form overflows the client area.
                if (xAfterAdjustingToTheLeft - (clientAreaBounds.Left + 1) >= 0)
                {
                    newLocationAndBounds.X = xAfterAdjustingToTheLeft;
                }
            }

            Bounds = newLocationAndBounds;
        }

        /// <summary>
        /// If the code tab is missing, all tabs are cleared and rebuilt, so Code becomes index 0
        /// ahead of Description. Description is re-added only if it was present before.
        /// </summary>
        private void AddScriptTabIfNeed()
        {
            var tabPages = tabControl.TabPages;

            if (!tabPages.Contains(codePage))
            {
                bool isDescriptionTabEnable = tabPages.Contains(descriptionPage);

                tabPages.Clear();

                tabPages.Add(codePage);
                if (isDescriptionTabEnable)
                {
                    tabPages.Add(descriptionPage);
                }
            }
            // The code page is selected whether or not it was just added.
            tabControl.SelectedTabPage = codePage;
        }

        private void AddDescriptionTabIfNeed()
        {
            var tabPages = tabControl.TabPages;

            if (!tabPages.Contains(descriptionPage))
            {
                tabPages.Add(descriptionPage);
            }
        }

        private void AutocompleteCodeForm_Load(object sender, EventArgs e)
        {
            AttachHandler(this, AddMouseLeaveHandler);
        }

        private void CodeView_MouseWheel(object sender, MouseEventArgs e)
        {
            m_isScrollCodeWindow = true;
        }

        /// <summary>
        /// Runs whenever the pointer leaves any control in the tree, including moves between
        /// controls inside the form, and always resets the scroll flag afterwards.
        /// </summary>
        private void childControl_MouseLeave(object sender, EventArgs e)
        {
            if (!m_isScrollCodeWindow && FocusParentHandler != null)
            {
                FocusParentHandler();
            }

            m_isScrollCodeWindow = false;
        }

        /// <summary>
        /// Copies the selection on the active tab if there is one, otherwise that tab's whole text,
        /// as Unicode. Empty text copies nothing, because Clipboard.SetText throws on an empty
        /// string.
        /// </summary>
        private void CopyCodeViewerButtonClick(object sender, EventArgs e)
        {
            DevExpress.XtraTab.XtraTabPage selectedPage = tabControl.SelectedTabPage;
            if (selectedPage == codePage)
            {
                if (codeView.Scintilla != null &&
                    !string.IsNullOrEmpty(codeView.Scintilla.Text))
                {
                    if (string.IsNullOrEmpty(codeView.Scintilla.SelectedText))
                    {
                        Clipboard.SetText(
                            codeView.Scintilla.Text,
                            TextDataFormat.UnicodeText);
                    }
                    else
                    {
                        Clipboard.SetText(
                            codeView.Scintilla.SelectedText,
                            TextDataFormat.UnicodeText);
                    }
                }
            }
            else if (selectedPage == descriptionPage && !string.IsNullOrEmpty(descriptionTextBox.Text))
            {
                if (string.IsNullOrEmpty(descriptionTextBox.SelectedText))
                {
                    Clipboard.SetText(
                        descriptionTextBox.Text,
                        TextDataFormat.UnicodeText);
                }
                else
                {
                    Clipboard.SetText(
                        descriptionTextBox.SelectedText,
                        TextDataFormat.UnicodeText);
                }
            }
        }

        /// <summary>
        /// Close only hides the form; it is not disposed.
        /// </summary>
        private void CloseButton1Click(object sender, EventArgs e)
        {
            Hide();
        }

        /// <summary>
        /// A call from another thread is posted to the UI thread with BeginInvoke and returns at
        /// once, before the form is hidden.
        /// </summary>
        public new void Hide()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(Hide));
                return;
            }

            // Puts the top-left corner 10 px past the bottom-right of the working area of the last
            // screen in Screen.AllScreens before hiding.
            Left = Screen.AllScreens[Screen.AllScreens.Length - 1].WorkingArea.Right + 10;
            Top = Screen.AllScreens[Screen.AllScreens.Length - 1].WorkingArea.Bottom + 10;

            base.Hide();
        }

        /// <summary>
        /// Same as the Close button: the form is hidden and kept for reuse.
        /// </summary>
        public void CloseCodeForm()
        {
            Hide();
        }

        private void btnCode_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTabPageIndex = 0;
        }

        private void btnDecription_Click(object sender, EventArgs e)
        {
            tabControl.SelectedTabPageIndex = 1;
        }

        private void btnMaximize_Click(object sender, EventArgs e)
        {

        }

        private void AutocompleteCodeForm_Resize(object sender, EventArgs e)
        {

            var maxWidth = 22;
            //calculate the width and set
            var widthLabelDatabase = TextRenderer.MeasureText(lblDatabase.Text, lblDatabase.Font).Width;
            var widthLabelObject = TextRenderer.MeasureText(lblObject.Text, lblObject.Font).Width;
            lblDatabase.Width = widthLabelDatabase;
            lblObject.Width = widthLabelObject;

            if (widthLabelObject < 2)
            {
                lblDatabase.Width = maxWidth;
                return;
            }

            if (lblDatabase.Width + lblObject.Width >  maxWidth)
            {
                lblDatabase.Width = lblDatabase.Width - (widthLabelDatabase + widthLabelObject - maxWidth);
                widthLabelDatabase = lblDatabase.Width;

                if (lblDatabase.Width < 20)
                {
                    lblDatabase.Width = 20;
                }
                if (lblDatabase.Width + widthLabelObject > maxWidth)
                {
                    lblObject.Width = maxWidth - widthLabelDatabase;
                    if (lblObject.Width < 20)
                    {
                        lblObject.Width = 20;
                    }

                }


            }

        }

        private void tlpToolbar_MouseDown(object sender, MouseEventArgs e)
        {
            TogMove = 1;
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
            {
                this.SetDesktopLocation(MousePosition.X - valX, MousePosition.Y - valY);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container if present; base.Dispose then releases the form and
            // its child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ribbonPage2 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            copyCodeViewerButton = new DevExpress.XtraEditors.SimpleButton();
            lblObject = new DevExpress.XtraEditors.LabelControl();
            lblDatabase = new DevExpress.XtraEditors.LabelControl();
            tabControl = new DevExpress.XtraTab.XtraTabControl();
            codePage = new DevExpress.XtraTab.XtraTabPage();
            codeView = new SelsaRen.Common.UI.Controls.SqlEditor();
            descriptionPage = new DevExpress.XtraTab.XtraTabPage();
            descriptionTextBox = new DevExpress.XtraEditors.MemoEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tabControl).BeginInit();
            tabControl.SuspendLayout();
            codePage.SuspendLayout();
            descriptionPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)descriptionTextBox.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.AutocompleteCodeForm2layoutControl2ConvertedLayout).BeginInit();
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbonPage2
            // 
            ribbonPage2.Name = "ribbonPage2";
            ribbonPage2.Text = "ribbonPage2";
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(btnClose);
            layoutControl1.Controls.Add(copyCodeViewerButton);
            layoutControl1.Controls.Add(lblObject);
            layoutControl1.Controls.Add(lblDatabase);
            layoutControl1.Controls.Add(tabControl);
            layoutControl1.Location = new System.Drawing.Point(6, 3);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsView.UseParentAutoScaleFactor = true;
            layoutControl1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 4);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(475, 421);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(408, 397);
            btnClose.Margin = new System.Windows.Forms.Padding(0);
            btnClose.MaximumSize = new System.Drawing.Size(65, 0);
            btnClose.MinimumSize = new System.Drawing.Size(65, 0);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(65, 22);
            btnClose.StyleController = layoutControl1;
            btnClose.TabIndex = 11;
            btnClose.Text = "Close";
            btnClose.Click += CloseButton1Click;
            // 
            // copyCodeViewerButton
            // 
            copyCodeViewerButton.Location = new System.Drawing.Point(331, 397);
            copyCodeViewerButton.Margin = new System.Windows.Forms.Padding(0);
            copyCodeViewerButton.MaximumSize = new System.Drawing.Size(65, 0);
            copyCodeViewerButton.MinimumSize = new System.Drawing.Size(65, 0);
            copyCodeViewerButton.Name = "copyCodeViewerButton";
            copyCodeViewerButton.Size = new System.Drawing.Size(65, 22);
            copyCodeViewerButton.StyleController = layoutControl1;
            copyCodeViewerButton.TabIndex = 10;
            copyCodeViewerButton.Text = "Copy";
            copyCodeViewerButton.Click += CopyCodeViewerButtonClick;
            // 
            // lblObject
            // 
            lblObject.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            lblObject.Location = new System.Drawing.Point(5, 384);
            lblObject.Margin = new System.Windows.Forms.Padding(0);
            lblObject.Name = "lblObject";
            lblObject.Size = new System.Drawing.Size(3, 13);
            lblObject.StyleController = layoutControl1;
            lblObject.TabIndex = 6;
            lblObject.Text = " ";
            // 
            // lblDatabase
            // 
            lblDatabase.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            lblDatabase.Location = new System.Drawing.Point(0, 384);
            lblDatabase.Name = "lblDatabase";
            lblDatabase.Size = new System.Drawing.Size(3, 13);
            lblDatabase.StyleController = layoutControl1;
            lblDatabase.TabIndex = 5;
            lblDatabase.Text = " ";
            // 
            // tabControl
            // 
            tabControl.Location = new System.Drawing.Point(2, 12);
            tabControl.Margin = new System.Windows.Forms.Padding(0);
            tabControl.Name = "tabControl";
            tabControl.SelectedTabPage = codePage;
            tabControl.Size = new System.Drawing.Size(472, 372);
            tabControl.TabIndex = 4;
            tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { codePage, descriptionPage });
            // 
            // codePage
            // 
            codePage.Controls.Add(codeView);
            codePage.Name = "codePage";
            codePage.Size = new System.Drawing.Size(466, 344);
            codePage.Text = "Code";
            // 
            // codeView
            // 
            codeView.Dock = DockStyle.Fill;
            codeView.EnableContextMenu = false;
            codeView.File = null;
            codeView.Location = new System.Drawing.Point(0, 0);
            codeView.Name = "codeView";
            codeView.Size = new System.Drawing.Size(466, 344);
            codeView.SqlEditorScrollBarType = SelsaRen.Common.UI.Controls.SqlEditorScrollBarType.Both;
            codeView.TabIndex = 0;
            // 
            // descriptionPage
            // 
            descriptionPage.Controls.Add(descriptionTextBox);
            descriptionPage.Name = "descriptionPage";
            descriptionPage.Size = new System.Drawing.Size(469, 349);
            descriptionPage.Text = "Description";
            // 
            // descriptionTextBox
            // 
            descriptionTextBox.Dock = DockStyle.Fill;
            descriptionTextBox.Location = new System.Drawing.Point(0, 0);
            descriptionTextBox.Name = "descriptionTextBox";
            descriptionTextBox.Properties.ReadOnly = true;
            descriptionTextBox.Properties.ScrollBars = ScrollBars.None;
            descriptionTextBox.Size = new System.Drawing.Size(469, 349);
            descriptionTextBox.TabIndex = 0;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem3, layoutControlItem4, emptySpaceItem1, layoutControlItem5, layoutControlItem6, emptySpaceItem2 });
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 1, 10, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(475, 421);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = tabControl;
            layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 2, 0);
            layoutControlItem2.Size = new System.Drawing.Size(474, 374);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            //             
            layoutControlItem3.Control = lblDatabase;            
            layoutControlItem3.Location = new System.Drawing.Point(0, 374);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlItem3.Size = new System.Drawing.Size(3, 13);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = lblObject;            
            layoutControlItem4.Location = new System.Drawing.Point(3, 374);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            layoutControlItem4.Size = new System.Drawing.Size(7, 13);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(10, 374);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 0);
            emptySpaceItem1.Size = new System.Drawing.Size(463, 13);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = copyCodeViewerButton;
            layoutControlItem5.Location = new System.Drawing.Point(328, 387);
            layoutControlItem5.MinSize = new System.Drawing.Size(1, 1);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 2);
            layoutControlItem5.Size = new System.Drawing.Size(77, 24);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = btnClose;
            layoutControlItem6.Location = new System.Drawing.Point(405, 387);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 1, 0, 2);
            layoutControlItem6.Size = new System.Drawing.Size(69, 24);
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 387);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 3);
            emptySpaceItem2.Size = new System.Drawing.Size(333, 24);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup2
            // 
            layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup2.GroupBordersVisible = false;
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1 });
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup2.Size = new System.Drawing.Size(488, 431);
            layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = layoutControl1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControl1item";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 7, 3, 7);
            layoutControlItem1.Size = new System.Drawing.Size(488, 431);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // AutocompleteCodeForm2layoutControl2ConvertedLayout
            // 
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Controls.Add(layoutControl1);
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Location = new System.Drawing.Point(0, 0);
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Margin = new System.Windows.Forms.Padding(0);
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Name = "AutocompleteCodeForm2layoutControl2ConvertedLayout";
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Root = layoutControlGroup2;
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.Size = new System.Drawing.Size(488, 431);
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.TabIndex = 1;
            // 
            // AutocompleteCodeForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(488, 431);
            Controls.Add(AutocompleteCodeForm2layoutControl2ConvertedLayout);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(488, 431);
            Name = "AutocompleteCodeForm";
            ShowInTaskbar = false;
            this.Text = "AutocompleteCodeForm2";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)tabControl).EndInit();
            tabControl.ResumeLayout(false);
            codePage.ResumeLayout(false);
            descriptionPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)descriptionTextBox.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.AutocompleteCodeForm2layoutControl2ConvertedLayout).EndInit();
            this.AutocompleteCodeForm2layoutControl2ConvertedLayout.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
