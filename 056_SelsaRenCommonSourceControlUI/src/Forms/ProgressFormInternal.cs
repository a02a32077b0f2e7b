/*
 * Shows a progress dialog that, once displayed, runs the caller's ProgressFunction handler on a
 * new thread and passes the form itself so the handler can post status text and poll for
 * cancellation. The state starts at None and becomes InProgress at start. The Cancel button or a
 * close attempt sets it to Canceled, and assigning ErrorMessage or an exception escaping the
 * handler sets it to Error. When the handler returns, the form closes itself, unless an error
 * occurred and CloseOnError is false. In that case it grows to show the error details and relabels
 * the button. Worker-thread calls reach the controls through Invoke or BeginInvoke.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SourceControl.UI.Core.Enum;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// Callers subscribe to ProgressFunction before showing the form. With no subscriber, the call
    /// throws a NullReferenceException, which is caught and reported like any other failure.
    /// </summary>
    internal class ProgressFormInternal: XtraForm
    {
        #region Enum

        /// <summary>
        /// ProgressState
        /// </summary>
        private enum ProgressState
        {
            /// <summary>
            /// None
            /// </summary>
            None = 0,
            /// <summary>
            /// InProgress
            /// </summary>
            InProgress,
            /// <summary>
            /// Canceled
            /// </summary>
            Canceled,
            /// <summary>
            /// Error
            /// </summary>
            Error
        }

        #endregion Enum

        #region Delegate

        /// <summary>
        /// RunLongOperationDelegate
        /// </summary>
        private delegate void RunLongOperationDelegate();

        /// <summary>
        /// UpdateProgressDelegate
        /// </summary>
        /// <param name="value">string value</param>
        public delegate void UpdateProgressDelegate(string value);

        /// <summary>
        /// ProgressFunctionDelegate
        /// </summary>
        /// <param name="progressForm">ProgressFormInternal progressForm</param>
        public delegate void ProgressFunctionDelegate(ProgressFormInternal progressForm);

        /// <summary>
        /// ProgressFunction
        /// </summary>
        public event ProgressFunctionDelegate ProgressFunction;

        #endregion Delegate

        #region Variables

        /// <summary>
        /// These are the Win32 system-menu command id and EnableMenuItem flags; BtnCloseClick uses
        /// SC_CLOSE and MF_GRAYED to gray out the title-bar close command.
        /// </summary>
        private const int SC_CLOSE = 0xF060;
        private const int MF_ENABLED = 0x00000000;
        private const int MF_GRAYED = 0x00000001;
        private const int MF_DISABLED = 0x00000002;

        //Skip our OnCloseProcessing method if true
        private bool m_skipOnCloseProcessing = true;

        // State of our progress from start to finish
        private ProgressState m_state;

        // Our thread that runs in the background
        private Thread m_thread;

        private const string CLOSE = "Close";
        private const string LINKING_OBJECTS = "Linking objects";
        private const string ERROR_OCCURED = "Error occurred";
        /// <summary>
        /// This text replaces the status once cancel is requested; UpdateProgressText then stops
        /// overwriting it because the state is no longer InProgress.
        /// </summary>
        private const string ATTEMPTIING_TO_CANCEL = "Attempting to cancel...";
        /// <summary>
        /// Reset to empty by StartTest; written through the ErrorMessage setter, which also moves
        /// the state to Error.
        /// </summary>
        private string m_errorMessage = string.Empty;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private SimpleButton btnClose;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private LabelControl lblStatus;
        private LabelControl lblHeader;
        private LabelControl lblErrorDetails;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.LayoutControlItem lciErrorDetails;
        private DevExpress.XtraLayout.LayoutControlItem lciHeader;
        private DevExpress.XtraLayout.LayoutControlItem lciStatus;
        private DevExpress.XtraWaitForm.ProgressPanel progressPanel1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// ProgressFormInternal
        /// </summary>
        public ProgressFormInternal()
        {
            InitializeComponent();
            // The flag is cleared only after InitializeComponent has attached the FormClosing
            // handler; it is set back to true right before each self-initiated close so that close
            // is not vetoed.
            m_skipOnCloseProcessing = false;
            // Replaces the "Connection test" title assigned inside InitializeComponent.
            Text = LINKING_OBJECTS;
            // The default keeps failures on screen until the user closes the form.
            CloseOnError = false;
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Text
        /// </summary>
        public sealed override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Behaves like the base property; because it is sealed, the constructor's Text
                // assignment cannot reach a subclass override.
                base.Text = value;
            }
        }

        /// <summary>
        /// CloseOnError
        /// </summary>
        public bool CloseOnError { get; set; }

        /// <summary>
        /// ErrorMessageType
        /// </summary>
        public MessageType ErrorMessageType { get; private set; }

        /// <summary>
        /// ErrorMessage
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return m_errorMessage;
            }
            set
            {
                m_errorMessage = value;
                // Any assignment resets the type to Error, so a caller wanting another type must
                // set ErrorMessageType afterwards, as the OperationMessageException catch does.
                ErrorMessageType = MessageType.Error;
                m_state = ProgressState.Error;
            }
        }

        #endregion Properties

        #region DLL Methodes

        /// <summary>
        /// GetSystemMenu
        /// </summary>
        /// <param name="hWnd">hWnd</param>
        /// <param name="bRevert">bRevert</param>
        /// <returns>IntPtr</returns>
        [DllImport("user32.dll", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        /// <summary>
        /// EnableMenuItem
        /// </summary>
        /// <param name="hMenu">hMenu</param>
        /// <param name="wIDEnableItem">wIDEnableItem</param>
        /// <param name="wEnable">wEnable</param>
        /// <returns>int</returns>
        [DllImport("user32.dll", EntryPoint = "EnableMenuItem")]
        private static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);

        #endregion DLL Methodes

        #region Overriden methodes

        /// <summary>
        /// OnShown
        /// </summary>
        /// <param name="e">EventArgs e</param>
        protected override void OnShown(EventArgs e)
        {
            // The worker is started from here so the window handle already exists for the Invoke
            // and BeginInvoke calls it later makes.
            StartTest();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">bool disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Overriden methodes

        #region Methodes

        /// <summary>
        /// UpdateProgressText
        /// </summary>
        /// <param name="value">string value</param>
        public void UpdateProgressText(string value)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has applied the text.
                Invoke(new UpdateProgressDelegate(UpdateProgressText), new object[] { value });
                return;
            }

            // Once the state is Canceled or Error, status updates are dropped so "Attempting to
            // cancel..." or "Error occurred" stays visible.
            if ((m_state == ProgressState.InProgress) || (m_state == ProgressState.None))
            {
                lblStatus.Text = value;
            }
        }

        /// <summary>
        /// IsCanceled
        /// </summary>
        /// <returns>bool</returns>
        public bool IsCanceled()
        {
            // The worker polls this; it turns true after the Cancel button is clicked or a close
            // is attempted during the run.
            return (m_state == ProgressState.Canceled);
        }

        /// <summary>
        /// OnError
        /// </summary>
        private void OnError()
        {
            if (CloseOnError)
            {
                // The close is posted without waiting, and the skip flag lets it pass FormClosing;
                // ErrorMessage and ErrorMessageType remain readable by the caller afterwards.
                m_skipOnCloseProcessing = true;
                BeginInvoke(new RunLongOperationDelegate(Close));
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new RunLongOperationDelegate(OnError));
                return;
            }

            btnClose.Text = CLOSE;
            lblStatus.Text = ERROR_OCCURED;
            lblErrorDetails.Text = m_errorMessage;
            // A height of 0 leaves the height unbounded, so long messages wrap at the label's
            // current width instead of widening the form.
            lblErrorDetails.MaximumSize = new System.Drawing.Size(lblErrorDetails.Width, 0);

            lblHeader.Font = new System.Drawing.Font(lblHeader.Font, System.Drawing.FontStyle.Bold);
            ShowErrors();
            // The header and details become visible first, then the client height is fitted to the
            // layout plus a 10-pixel margin; for example, a group height of 150 gives a client
            // height of 160.
            ClientSize = new System.Drawing.Size(ClientSize.Width, layoutControlGroup1.Height + 10);
        }

        #endregion Methodes

        #region Events

        /// <summary>
        /// ProgressFormFormClosing
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">FormClosingEventArgs e</param>
        private void ProgressFormFormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_skipOnCloseProcessing)
            {
                return;
            }

            // During a run, a close is vetoed and treated as a Cancel click; the form then closes
            // by itself when the worker returns. In the Canceled or Error state the close goes
            // through.
            if ((m_state == ProgressState.InProgress) || (m_state == ProgressState.None))
            {
                e.Cancel = true;
                BtnCloseClick(sender, null);
            }
        }

        /// <summary>
        /// RunLongOperation
        /// </summary>
        private void RunLongOperation()
        {
            try
            {
                // Runs on the worker thread. The handler may throw, or it may assign ErrorMessage
                // and return normally; either way the error path below runs.
                this.ProgressFunction(this);

                if (m_state == ProgressState.Error)
                {
                    OnError();
                }
                else if (m_state == ProgressState.Canceled)
                {
                    // BeginInvoke needs a window handle, so without one the form is not closed
                    // from here.
                    if (this.IsHandleCreated)
                    {
                        m_skipOnCloseProcessing = true;
                        BeginInvoke(new RunLongOperationDelegate(this.Close));
                    }
                }
                else
                {
                    // On success, the form closes just as it does after a cancel.
                    if (this.IsHandleCreated)
                    {
                        m_skipOnCloseProcessing = true;
                        BeginInvoke(new RunLongOperationDelegate(this.Close));
                    }
                }
            }
            catch (OperationMessageException ome)
            {
                ErrorMessage = ome.Message;
                // Assigned after ErrorMessage because that setter forces the type to Error.
                ErrorMessageType = ome.MessageType;
                OnError();
            }
            catch (Exception err)
            {
                ErrorMessage = err.Message;
                // Any other exception is shown with its message and type Error.
                OnError();
            }
        }

        /// <summary>
        /// StartTest
        /// </summary>
        private void StartTest()
        {
            // The state is reset before the thread starts, so the handler never sees a leftover
            // Canceled or Error state.
            m_state = ProgressState.InProgress;
            m_errorMessage = string.Empty;
            ErrorMessageType = MessageType.None;

            // A new Thread is a foreground thread by default, so the process keeps running until
            // the handler returns.
            m_thread = new Thread(RunLongOperation);
            m_thread.Start();
        }

        /// <summary>
        /// BtnCloseClick
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">EventArgs e</param>
        private void BtnCloseClick(object sender, EventArgs e)
        {
            // After an error the button reads Close and simply closes; FormClosing lets it through
            // because the state is Error.
            if (m_state == ProgressState.Error)
            {
                Close();
                return;
            }

            // Cancelling is cooperative: the thread is not stopped here, and the form stays open
            // until the handler notices IsCanceled and returns.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                EnableMenuItem(GetSystemMenu(Handle, false), SC_CLOSE, MF_GRAYED);
            lblStatus.Text = ATTEMPTIING_TO_CANCEL;
            // The state is set after the UI changes; UpdateProgressText keeps the cancel text
            // because this state blocks further updates.
            m_state = ProgressState.Canceled;
        }

        /// <summary>
        /// ShowErrors
        /// </summary>
        private void ShowErrors()
        {
            // Both items start hidden (Never) in InitializeComponent and appear only on the error
            // path.
            lciHeader.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            lciErrorDetails.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
        }

        #endregion Events

        #region Designer

        /// <summary>
        /// InitializeComponent
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            progressPanel1 = new DevExpress.XtraWaitForm.ProgressPanel();
            lblStatus = new LabelControl();
            lblHeader = new LabelControl();
            lblErrorDetails = new LabelControl();
            btnClose = new SimpleButton();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciErrorDetails = new DevExpress.XtraLayout.LayoutControlItem();
            lciHeader = new DevExpress.XtraLayout.LayoutControlItem();
            lciStatus = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciErrorDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciHeader)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            SuspendLayout();
            //
            // layoutControl1
            //
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(progressPanel1);
            layoutControl1.Controls.Add(lblStatus);
            layoutControl1.Controls.Add(lblHeader);
            layoutControl1.Controls.Add(lblErrorDetails);
            layoutControl1.Controls.Add(btnClose);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(922, 191, 504, 549);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(408, 96);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            //
            // progressPanel1
            //
            progressPanel1.Appearance.BackColor = System.Drawing.Color.Transparent;
            progressPanel1.Appearance.Options.UseBackColor = true;
            progressPanel1.BarAnimationElementThickness = 2;
            progressPanel1.Location = new System.Drawing.Point(23, 12);
            progressPanel1.Name = "progressPanel1";
            progressPanel1.ShowCaption = false;
            progressPanel1.ShowDescription = false;
            progressPanel1.Size = new System.Drawing.Size(50, 54);
            progressPanel1.StyleController = layoutControl1;
            progressPanel1.TabIndex = 10;
            progressPanel1.Text = "progressPanel1";
            //
            // lblStatus
            //
            lblStatus.Location = new System.Drawing.Point(77, 12);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(319, 20);
            lblStatus.StyleController = layoutControl1;
            lblStatus.TabIndex = 7;
            lblStatus.Text = "label1";
            //
            // lblHeader
            //
            lblHeader.Location = new System.Drawing.Point(77, 36);
            lblHeader.Name = "lblHeader";
            lblHeader.Size = new System.Drawing.Size(319, 13);
            lblHeader.StyleController = layoutControl1;
            lblHeader.TabIndex = 8;
            lblHeader.Text = "Error details:";
            //
            // lblErrorDetails
            //
            lblErrorDetails.Location = new System.Drawing.Point(77, 53);
            lblErrorDetails.Margin = new Padding(12, 4, 3, 0);
            lblErrorDetails.Name = "lblErrorDetails";
            lblErrorDetails.Size = new System.Drawing.Size(319, 13);
            lblErrorDetails.StyleController = layoutControl1;
            lblErrorDetails.TabIndex = 9;
            lblErrorDetails.Text = "label1";
            //
            // btnClose
            //
            btnClose.Location = new System.Drawing.Point(323, 83);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(73, 22);
            btnClose.StyleController = layoutControl1;
            btnClose.TabIndex = 5;
            btnClose.Text = "Cancel";
            btnClose.Click += new EventHandler(BtnCloseClick);
            //
            // layoutControlGroup1
            //
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                emptySpaceItem2,
                emptySpaceItem4,
                layoutControlItem2,
                emptySpaceItem5,
                lciErrorDetails,
                lciHeader,
                lciStatus,
                layoutControlItem1});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Size = new System.Drawing.Size(408, 117);
            layoutControlGroup1.TextVisible = false;
            //
            // emptySpaceItem2
            //
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(11, 58);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            //
            // emptySpaceItem4
            //
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(0, 58);
            emptySpaceItem4.MaxSize = new System.Drawing.Size(388, 13);
            emptySpaceItem4.MinSize = new System.Drawing.Size(388, 13);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(388, 13);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            //
            // layoutControlItem2
            //
            layoutControlItem2.Control = btnClose;
            layoutControlItem2.Location = new System.Drawing.Point(311, 71);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(77, 26);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            //
            // emptySpaceItem5
            //
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(0, 71);
            emptySpaceItem5.MaxSize = new System.Drawing.Size(311, 26);
            emptySpaceItem5.MinSize = new System.Drawing.Size(311, 26);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(311, 26);
            emptySpaceItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            //
            // lciErrorDetails
            //
            lciErrorDetails.Control = lblErrorDetails;
            lciErrorDetails.Location = new System.Drawing.Point(65, 41);
            lciErrorDetails.MinSize = new System.Drawing.Size(32, 17);
            lciErrorDetails.Name = "lciErrorDetails";
            lciErrorDetails.Size = new System.Drawing.Size(323, 17);
            lciErrorDetails.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciErrorDetails.TextSize = new System.Drawing.Size(0, 0);
            lciErrorDetails.TextVisible = false;
            lciErrorDetails.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            //
            // lciHeader
            //
            lciHeader.Control = lblHeader;
            lciHeader.Location = new System.Drawing.Point(65, 24);
            lciHeader.MinSize = new System.Drawing.Size(66, 17);
            lciHeader.Name = "lciHeader";
            lciHeader.Size = new System.Drawing.Size(323, 17);
            lciHeader.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciHeader.TextSize = new System.Drawing.Size(0, 0);
            lciHeader.TextVisible = false;
            lciHeader.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            //
            // lciStatus
            //
            lciStatus.Control = lblStatus;
            lciStatus.Location = new System.Drawing.Point(65, 0);
            lciStatus.MinSize = new System.Drawing.Size(24, 24);
            lciStatus.Name = "lciStatus";
            lciStatus.Size = new System.Drawing.Size(323, 24);
            lciStatus.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciStatus.TextSize = new System.Drawing.Size(0, 0);
            lciStatus.TextVisible = false;
            //
            // layoutControlItem1
            //
            layoutControlItem1.Control = progressPanel1;
            layoutControlItem1.Location = new System.Drawing.Point(11, 0);
            layoutControlItem1.MinSize = new System.Drawing.Size(54, 20);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(54, 58);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            //
            // ProgressFormInternal
            //
            ShowInTaskbar = false;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(408, 96);
            Controls.Add(layoutControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ProgressFormInternal";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Connection test";
            FormClosing += new FormClosingEventHandler(ProgressFormFormClosing);
            ((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciErrorDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciHeader)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
