/*
 * About box that shows product version, licence holder, activation key, hardware ID and an add-in
 * list, driven by an optional ActivationManager. The static Show overloads create the dialog,
 * either through ShowShared or through the nag/splash constructor, and show it modally. If
 * activation succeeded while it was open, they return Abort and call Activate.ExitApp with
 * beforeRestart. OnLoad fills the texts from GuiStrings and ProductInfo, and shrinks the window
 * when the static AddInManager is unset; OnClosed clears that static again. Activation runs
 * through a handler registered with SetActivationDialogHandler, or else through the shared
 * Activate dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Activation;
using SelsaRen.Common.AddIns;
using SelsaRen.Common.Misc;
using SelsaRen.Common.Properties;

namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Application "About" box.
    /// </summary>
    public class About : Form
    {
        /// <summary>
        /// Abstracts showing of the activation dialog for different products
        /// </summary>
        public delegate bool ShowActivationDialogHandler(ActivationManager manager);

        #region Display size for layout

        /// <summary>
        /// Target client width at the form's original scale; AdjustWindowSize multiplies it by the
        /// current scaling ratio.
        /// </summary>
        private const int DisplayWidth = 530;
        #endregion

        #region Private members

        private System.ComponentModel.IContainer components;
        private PictureBox pbxLogo;
        private Label lblReg;
        private Label lblVersion;
        private GroupBox gbxMain;
        private Label lblUser;
        private Label lblUnlockCodeText;
        private Label lblUnlockCode;
        private Label lblBottomText;
        private Button btnOk;
        private Label lblCopyright;
        private Button btnActivate;
        private Label lblSeparator;
        private TextBox edtUserText;
        private GroupBox gbxAddinManager;
        private AddInManagerControl addInManager1;
        private TextBox edtHardwareID;
        /// <summary>
        /// True for the Show overloads without a manager; in that case, with no manager, the
        /// licence group box is hidden.
        /// </summary>
        private readonly bool appRunning;
        private readonly ActivationManager activationManager;
        private Timer timer1;
        /// <summary>
        /// Set from perServerActivation; with no activation info, it chooses between the
        /// "unactivated" and "not connected" messages.
        /// </summary>
        private bool checkOnlineResult;
        /// <summary>
        /// Set once an activation succeeds; after the dialog closes it makes the Show methods
        /// return Abort and exit the application.
        /// </summary>
        private bool registered;
        private bool nagScreen;
        private bool splash;
        private Label lblHardwareID;
        /// <summary>
        /// Static and shared by every About dialog; OnClosed clears it, so callers must set it
        /// again before each Show.
        /// </summary>
        private static IAddInManager addInManager;
        /// <summary>
        /// Static; when set, it replaces the built-in Activate dialog for every later About dialog.
        /// </summary>
        private static ShowActivationDialogHandler showActivationDialogHandler = null;

        #region Form dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Form dispose

        #region Init methods

        /// <summary>
        /// Designer layout. btnOk is both AcceptButton and CancelButton with DialogResult Cancel,
        /// so Enter and Esc both close the dialog. timer1 is created disabled, and only the
        /// nag/splash constructor turns it on. KeyPreview lets About_KeyUp see keys pressed in
        /// child controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(About));
            this.pbxLogo = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lblReg = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.gbxMain = new System.Windows.Forms.GroupBox();
            this.edtUserText = new System.Windows.Forms.TextBox();
            this.edtHardwareID = new System.Windows.Forms.TextBox();
            this.lblHardwareID = new System.Windows.Forms.Label();
            this.lblUnlockCodeText = new System.Windows.Forms.Label();
            this.lblUnlockCode = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblBottomText = new System.Windows.Forms.Label();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnActivate = new System.Windows.Forms.Button();
            this.lblSeparator = new System.Windows.Forms.Label();
            this.gbxAddinManager = new System.Windows.Forms.GroupBox();
            this.addInManager1 = new SelsaRen.Common.AddIns.AddInManagerControl();
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).BeginInit();
            this.gbxMain.SuspendLayout();
            this.gbxAddinManager.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbxLogo
            // 
            this.pbxLogo.Location = new System.Drawing.Point(0, 0);
            this.pbxLogo.Name = "pbxLogo";
            this.pbxLogo.Size = new System.Drawing.Size(164, 313);
            this.pbxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxLogo.TabIndex = 0;
            this.pbxLogo.TabStop = false;
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lblReg
            // 
            this.lblReg.AutoSize = true;
            this.lblReg.Location = new System.Drawing.Point(260, 396);
            this.lblReg.Name = "lblReg";
            this.lblReg.Size = new System.Drawing.Size(0, 13);
            this.lblReg.TabIndex = 10;
            this.lblReg.Visible = false;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(180, 8);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(408, 20);
            this.lblVersion.TabIndex = 13;
            this.lblVersion.Text = "label5";
            this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // gbxMain
            // 
            this.gbxMain.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.gbxMain.Controls.Add(this.edtUserText);
            this.gbxMain.Controls.Add(this.edtHardwareID);
            this.gbxMain.Controls.Add(this.lblHardwareID);
            this.gbxMain.Controls.Add(this.lblUnlockCodeText);
            this.gbxMain.Controls.Add(this.lblUnlockCode);
            this.gbxMain.Controls.Add(this.lblUser);
            this.gbxMain.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbxMain.Location = new System.Drawing.Point(172, 56);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(417, 96);
            this.gbxMain.TabIndex = 14;
            this.gbxMain.TabStop = false;
            this.gbxMain.Text = "This Product is Licensed To:";
            // 
            // edtUserText
            // 
            this.edtUserText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.edtUserText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtUserText.Location = new System.Drawing.Point(104, 24);
            this.edtUserText.Name = "edtUserText";
            this.edtUserText.ReadOnly = true;
            this.edtUserText.Size = new System.Drawing.Size(296, 13);
            this.edtUserText.TabIndex = 2;
            // 
            // edtHardwareID
            // 
            this.edtHardwareID.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.edtHardwareID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtHardwareID.Location = new System.Drawing.Point(104, 72);
            this.edtHardwareID.Name = "edtHardwareID";
            this.edtHardwareID.ReadOnly = true;
            this.edtHardwareID.Size = new System.Drawing.Size(296, 13);
            this.edtHardwareID.TabIndex = 5;
            // 
            // lblHardwareID
            // 
            this.lblHardwareID.AutoSize = true;
            this.lblHardwareID.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHardwareID.Location = new System.Drawing.Point(16, 72);
            this.lblHardwareID.Name = "lblHardwareID";
            this.lblHardwareID.Size = new System.Drawing.Size(72, 13);
            this.lblHardwareID.TabIndex = 4;
            this.lblHardwareID.Text = "Hardware ID:";
            // 
            // lblUnlockCodeText
            // 
            this.lblUnlockCodeText.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblUnlockCodeText.Location = new System.Drawing.Point(102, 48);
            this.lblUnlockCodeText.Name = "lblUnlockCodeText";
            this.lblUnlockCodeText.Size = new System.Drawing.Size(298, 16);
            this.lblUnlockCodeText.TabIndex = 3;
            this.lblUnlockCodeText.Text = "Unactivated";
            // 
            // lblUnlockCode
            // 
            this.lblUnlockCode.AutoSize = true;
            this.lblUnlockCode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUnlockCode.Location = new System.Drawing.Point(16, 48);
            this.lblUnlockCode.Name = "lblUnlockCode";
            this.lblUnlockCode.Size = new System.Drawing.Size(80, 13);
            this.lblUnlockCode.TabIndex = 1;
            this.lblUnlockCode.Text = "Activation Key:";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUser.Location = new System.Drawing.Point(16, 24);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(33, 13);
            this.lblUser.TabIndex = 0;
            this.lblUser.Text = "User:";
            // 
            // lblBottomText
            // 
            this.lblBottomText.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblBottomText.Location = new System.Drawing.Point(8, 328);
            this.lblBottomText.Name = "lblBottomText";
            this.lblBottomText.Size = new System.Drawing.Size(579, 56);
            this.lblBottomText.TabIndex = 16;
            this.lblBottomText.Text = resources.GetString("lblBottomText.Text");
            // 
            // lblCopyright
            // 
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new System.Drawing.Point(180, 32);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(187, 13);
            this.lblCopyright.TabIndex = 21;
            this.lblCopyright.Text = "Copyright © 1999-2010 SelsaRen LLC";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOk.Location = new System.Drawing.Point(517, 389);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(72, 21);
            this.btnOk.TabIndex = 17;
            this.btnOk.Text = "&Close";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnActivate
            // 
            this.btnActivate.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.btnActivate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnActivate.Location = new System.Drawing.Point(437, 389);
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Size = new System.Drawing.Size(72, 21);
            this.btnActivate.TabIndex = 19;
            this.btnActivate.Text = "&Activate";
            this.btnActivate.Visible = false;
            this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
            // 
            // lblSeparator
            // 
            this.lblSeparator.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.lblSeparator.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSeparator.Location = new System.Drawing.Point(0, 314);
            this.lblSeparator.Name = "lblSeparator";
            this.lblSeparator.Size = new System.Drawing.Size(599, 2);
            this.lblSeparator.TabIndex = 22;
            // 
            // gbxAddinManager
            // 
            this.gbxAddinManager.Controls.Add(this.addInManager1);
            this.gbxAddinManager.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.gbxAddinManager.Location = new System.Drawing.Point(172, 160);
            this.gbxAddinManager.Name = "gbxAddinManager";
            this.gbxAddinManager.Size = new System.Drawing.Size(417, 144);
            this.gbxAddinManager.TabIndex = 23;
            this.gbxAddinManager.TabStop = false;
            this.gbxAddinManager.Text = "Available Add-Ins";
            // 
            // addInManager1
            // 
            this.addInManager1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.addInManager1.AddIn = null;
            this.addInManager1.Location = new System.Drawing.Point(3, 16);
            this.addInManager1.Name = "addInManager1";
            this.addInManager1.Size = new System.Drawing.Size(411, 125);
            this.addInManager1.TabIndex = 24;
            // 
            // About
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(597, 417);
            this.Controls.Add(this.gbxAddinManager);
            this.Controls.Add(this.lblSeparator);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.gbxMain);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblReg);
            this.Controls.Add(this.pbxLogo);
            this.Controls.Add(this.lblBottomText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About ...";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.About_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.pbxLogo)).EndInit();
            this.gbxMain.ResumeLayout(false);
            this.gbxMain.PerformLayout();
            this.gbxAddinManager.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Init methods

        #endregion Private members

        #region Private constructor

        /// <summary>
        /// Backing field for ServerName; empty means no server, which changes the group box title
        /// and the messages shown when unactivated.
        /// </summary>
        private string sericeName = string.Empty;
        /// <summary>
        /// Scale captured right after InitializeComponent; AdjustWindowSize compares the current
        /// AutoScaleDimensions with it to get its ratio.
        /// </summary>
        private readonly SizeF originalSize;
        /// <summary>
        /// Defaults to true. Only the Activate dialog path can change it, through
        /// ExitAppOnActivation, and only ShowShared reads it.
        /// </summary>
        private bool isActivationCompleted = true;

        /// <summary>
        /// InitializeComponent must run before originalSize is read and before addInManager1
        /// exists.
        /// </summary>
        private About(ActivationManager mgr, bool running)
        {
            this.activationManager = mgr;
            this.appRunning = running;

            InitializeComponent();

            this.originalSize = AutoScaleDimensions;
            this.addInManager1.SetActivationManager(mgr);
        }

        /// <summary>
        /// If both flags are true, the splash settings come second, so the 3000 ms interval wins
        /// and btnOk is hidden. However, timer1_Tick checks nagScreen first, so such a dialog never
        /// closes itself.
        /// </summary>
        private About(ActivationManager mgr, bool nagScreen, bool splashScreen)
            : this(mgr, false)
        {
            this.nagScreen = nagScreen;
            this.splash = splashScreen;
            if (nagScreen)
            {
                timer1.Interval = 7000;
                timer1.Enabled = true;
                btnOk.Enabled = false;
            }
            if (splash)
            {
                timer1.Interval = 3000;
                timer1.Enabled = true;
                btnOk.Visible = false;
                btnActivate.Visible = false;
            }
        }

        #endregion Private constructor

        #region Refresh UI

        private void FillUnlockCodeText()
        {
            string actInfo = activationManager == null ? string.Empty : activationManager.ActivationInformation;
            
            try 
            {
                // Activate appears only when there is a manager whose state is not Activated.
                btnActivate.Visible = (activationManager != null && 
                    activationManager.State != ActivationManager.ProductState.Activated);

                if (actInfo.Length > 0)
                {
                    if (activationManager == null)
                    {
                        edtUserText.Text = string.Empty;
                        lblUnlockCodeText.Text = string.Empty;
                    }
                    else
                    {
                        // Control characters such as line breaks are collapsed into single spaces
                        // so the text fits the one-line read-only box.
                        edtUserText.Text = FormatActInfoString(activationManager.ActivationInformation);
                        lblUnlockCodeText.Text = activationManager.ProductKey;
                    }
                }
                else
                {
                    // Without activation info, "not connected" appears only when per-server
                    // activation is on and no server name is set; for example, an empty server
                    // name with checkOnlineResult true gives NotConnectedToServer. Any other
                    // combination shows Unactivated.
                    if (!string.IsNullOrEmpty(ServerName) || !this.checkOnlineResult)
                    {
                        edtUserText.Text = GuiStrings.Unactivated;
                        lblUnlockCodeText.Text = GuiStrings.Unactivated;
                    }
                    else
                    {
                        edtUserText.Text = GuiStrings.NotConnectedToServer;
                        lblUnlockCodeText.Text = GuiStrings.NotConnectedToServer;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sets the server name
        /// </summary>
        public string ServerName
        {
            get { return sericeName; }
            set { sericeName = value; }
        }

        /// <summary>
        /// Gets or sets add-ins manager
        /// </summary>
        public static IAddInManager AddInManager
        {
            get { return addInManager; }
            set { addInManager = value; }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            InitLocalization();

            // Without an add-in manager, the add-in group is hidden and the window is shrunk.
            if (addInManager == null)
            {
                AdjustWindowSize();
            }

            addInManager1.AddIn = addInManager;

            Text = string.Format(GuiStrings.AboutCaptionFmt, ProductInfo.ProductName, ProductInfo.FormatVersionCli);

            // Without a manager, the hardware row is always hidden, and the licence box is hidden
            // too when appRunning is true.
            if (activationManager == null)
            {
                lblHardwareID.Visible = false;
                edtHardwareID.Visible = false;
                gbxMain.Visible = !this.appRunning;
            }
            else
            {
                edtHardwareID.Text = activationManager.HardwareId;
            }

            lblVersion.Text = string.Format(GuiStrings.AppVersionFmt, ProductInfo.ProductName, ProductInfo.FormatVersion);
            // The group box title names the server only when ServerName is non-empty.
            gbxMain.Text = !string.IsNullOrEmpty(sericeName)
                ? string.Format(GuiStrings.ProductOnServerLicensedToFmt, sericeName)
                : GuiStrings.ProductLicensedTo;

            FillUnlockCodeText();
            // The add-in control receives this form's icon and logo, so the images set in the Show
            // methods must be in place before load.
            addInManager1.Icon = Icon;
            addInManager1.LogoImage = LogoImage;
            btnOk.Select();
        }

        /// <summary>
        /// Clears the static add-in manager so it does not carry over to the next dialog.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            addInManager = null;
        }

        
        #endregion Refresh UI

        #region Layout members

        /// <summary>
        /// At the original scale (ratio 1) with the designer sizes, incrFontAvailWidth = 597 - 530
        /// = 67 and incrWinAvailWidth = 417 - 313 = 104. The client area becomes 530 × 313, and the
        /// bottom controls move into the space the hidden add-in group leaves free.
        /// </summary>
        private void AdjustWindowSize()
        {
            // Evaluate scaling ratio
            var ratio = (double)(AutoScaleDimensions.Width / originalSize.Width);

            // How much should we adjust width basing on font dimensions
            var incrFontAvailWidth = ClientSize.Width - (int)((double)ratio * DisplayWidth);

            // Measure window compensation
            var incrWinAvailWidth = ClientSize.Height - pbxLogo.Height;

            // Set anchors
            lblSeparator.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            // These controls are re-anchored to Top|Left so that shrinking ClientSize below does
            // not drag controls anchored bottom or right along with it.
            lblBottomText.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnActivate.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Left;

            // The separator and bottom text move into the add-in group's area. With the numbers
            // above, the separator sits at (172,160) with width 417 - 67 = 350, and the text at
            // (176,176), 346 wide and 144 high.
            lblSeparator.Location = gbxAddinManager.Location;
            lblSeparator.Width = gbxAddinManager.Width - incrFontAvailWidth;

            lblBottomText.Location = new Point(gbxAddinManager.Location.X + 4,
                gbxAddinManager.Location.Y + 16);
            lblBottomText.Width = gbxAddinManager.Width - incrFontAvailWidth - 4;
            lblBottomText.Height = gbxAddinManager.Height;

            // Both buttons move 67 left and 104 up; for example Close goes from (517,389) to
            // (450,285).
            btnActivate.Location = new Point(btnActivate.Location.X - incrFontAvailWidth,
                btnActivate.Location.Y - incrWinAvailWidth);
            btnOk.Location = new Point(btnOk.Location.X - incrFontAvailWidth,
                btnOk.Location.Y - incrWinAvailWidth);


            // Reset window size
            ClientSize = new Size((int)((double)ratio * DisplayWidth), (ClientSize.Height - incrWinAvailWidth));
            // Hidden last, after its location and size have been used as the reference for the
            // moves above.
            gbxAddinManager.Visible = false;
        }

        /// <summary>
        /// Replaces the designer's English texts with localized ones; called from OnLoad before the
        /// other texts are filled.
        /// </summary>
        void InitLocalization()
        {
            lblUser.Text = GuiStrings.User;
            lblUnlockCode.Text = GuiStrings.ActivationKey;
            lblHardwareID.Text = GuiStrings.HardwareID;
            btnActivate.Text = GuiStrings.Activate;
            btnOk.Text = GuiStrings.Close;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion Layout members

        #region Nagscreen & splash

        /// <summary>
        /// The timer is never stopped; in nag mode later ticks just re-enable the button, and in
        /// splash mode the first tick closes the form.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (nagScreen)
            {
                btnOk.Enabled = true;
            }
            else if (splash)
            {
                Close();
            }
        }

        #region Activation methods

        /// <summary>
        /// With no registered handler, the Activate dialog's static ActivationCompleted event is
        /// subscribed only while that modal dialog is open. The finally block removes it again, so
        /// the static event does not keep this form alive. A handler returning true marks the
        /// product as registered but leaves isActivationCompleted at its default. Either way the
        /// texts are refreshed afterwards.
        /// </summary>
        private void btnActivate_Click(object sender, EventArgs e)
        {
            if (showActivationDialogHandler == null)
            {
                try
                {
                    SelsaRen.Common.UI.Forms.Activate.ActivationCompleted += new EventHandler(Activate_ActivationCompleted);
                    SelsaRen.Common.UI.Forms.Activate.ShowDialog(activationManager, null, LogoImage, Icon, true, sericeName, true);
                }
                finally
                {
                    SelsaRen.Common.UI.Forms.Activate.ActivationCompleted -= new EventHandler(Activate_ActivationCompleted);
                }
            }
            else if (showActivationDialogHandler(activationManager))
            {
                this.registered = true;
            }

            FillUnlockCodeText();
        }

        /// <summary>
        /// Besides marking success, it reads ExitAppOnActivation from the Activate dialog, which
        /// decides whether ShowShared exits the application.
        /// </summary>
        private void Activate_ActivationCompleted(object sender, EventArgs e)
        {
            this.registered = true;
            Activate activate = sender as Activate;
            if (activate != null)
            {
                this.isActivationCompleted = activate.ExitAppOnActivation;
            }            
        }

        #endregion Activation methods

        #region Image, Icon, Show

        /// <summary>
        /// Product large image (at the left of dialog).
        /// </summary>
        public Image LogoImage
        {
            get { return pbxLogo.Image; }
            set { pbxLogo.Image = value; }
        }

        /// <summary>
        /// Product icon.
        /// </summary>
        public Icon LogoIcon
        {
            // Set-only; it just forwards to the form icon.
            set { Icon = value; }
        }

        /// <summary>
        /// Shows standard "About" dialog.
        /// </summary>
        /// <param name="logoImage">Logo image to display.</param>
        /// <param name="logoIcon">Product icon. Null if default icon (empty icon).</param>
        /// <returns>DialogResult.</returns>
        public static DialogResult Show(Image logoImage, Icon logoIcon)
        {
            // Runs in "app running" mode with no manager, so there is no activation and the
            // licence box is hidden.
            return ShowShared(true, null, null, logoImage, logoIcon, string.Empty, false);
        }

        /// <summary>
        /// Shows standard "About" dialog with possibility to register product / enter activation code (if passed manager provides this functionality).
        /// </summary>
        /// <param name="mgr">Activation logic provider.</param>
        /// <param name="beforeRestart">Handler called before application restart after activation/deactivation operation. The sender argument is a three-state value of the activation/deactivation process.</param>
        /// <param name="logoImage">Logo image to display.</param>
        /// <param name="logoIcon">Product icon. Null if default icon (empty icon).</param>
        /// <returns>DialogResult</returns>
        /// <remarks>If an activation/deactivation operation was performed, DialogResult.Abort is returned and the application exit is triggered.</remarks>
        public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon)
        {
            return Show(mgr, beforeRestart, logoImage, logoIcon, string.Empty, false);
        }

        /// <summary>
        /// Show the licensing dialog and set the name of the server.
        /// </summary>
        /// <param name="mgr">Activation logic provider.</param>
        /// <param name="beforeRestart">Handler called before application restart after activation/deactivation operation. The sender argument is a three-state value of the activation/deactivation process.</param>
        /// <param name="logoImage">Logo image to display.</param>
        /// <param name="logoIcon">Product icon. Null if default icon (empty icon).</param>
        /// <param name="serverName"></param>
        /// <param name="perSreverActivation"></param>
        /// <returns></returns>
        public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon,
            string serverName, bool perSreverActivation)
        {
            return ShowShared(false, mgr, beforeRestart, logoImage, logoIcon, serverName, perSreverActivation);
        }

        /// <summary>
        /// The font is set after construction, so the layout is re-scaled before OnLoad. A null
        /// icon hides the icon rather than showing a default one.
        /// </summary>
        private static DialogResult ShowShared(bool running, ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon,
            string serverName, bool perServerActivation)
        {
            using (About dlg = new About(mgr, running))
            {
                dlg.Font = new Font("Tahoma", 8F);

                dlg.LogoImage = logoImage;

                if (logoIcon == null)
                {
                    dlg.ShowIcon = false;
                }
                else
                {
                    dlg.LogoIcon = logoIcon;
                }

                dlg.ServerName = serverName;
                dlg.checkOnlineResult = perServerActivation;

                // Blocks until the dialog closes; registered and isActivationCompleted are only
                // final after this returns.
                DialogResult res = dlg.ShowDialog();

                // Both conditions are required; in that case Abort is returned and ExitApp runs
                // before this method returns.
                if (dlg.registered && dlg.isActivationCompleted)
                {
                    res = DialogResult.Abort;
                    SelsaRen.Common.UI.Forms.Activate.ExitApp(beforeRestart);
                }
                return res;
            }
        }

        /// <summary>
        /// Ctrl+Alt+Backspace deliberately throws a TestException out of the key handler.
        /// </summary>
        private void About_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back && e.Alt && e.Control)
            {
                throw new TestException();
            }
        }
        /// <summary>
        /// Shows "Register" and "About" dialogs.
        /// </summary>
        /// <param name="mgr">Activation logic provider.</param>
        /// <param name="beforeRestart">Handler called before application restart after activation/deactivation operation. The sender argument is a three-state value of the activation/deactivation process.</param>
        /// <param name="logoImage">Logo image to display.</param>
        /// <param name="logoIcon">Product icon. Null if default icon (empty icon).</param>
        /// <param name="smallLogoImage">Parameter not used</param>
        /// <param name="nagScreen">Display as nag screen (closing is disabled until timeout).</param>
        /// <param name="splash">Display logo image only for timeout.</param>
        /// <returns>DialogResult</returns>
        /// <remarks>If an activation/deactivation operation was performed, DialogResult.Abort is returned and the application exit is triggered.</remarks>
        public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon, Image smallLogoImage, bool nagScreen, bool splash)
        {
            // This path leaves ServerName empty and checkOnlineResult false, ignores
            // smallLogoImage, and checks only registered, so an Activate dialog that sets
            // ExitAppOnActivation to false still leads to an exit here.
            using (About dlg = new About(mgr, nagScreen, splash))
            {
                dlg.Font = new Font("Tahoma", 8F);

                dlg.LogoImage = logoImage;

                if (logoIcon == null)
                {
                    dlg.ShowIcon = false;
                }
                else
                {
                    dlg.LogoIcon = logoIcon;
                }
                DialogResult res = dlg.ShowDialog();

                if (dlg.registered)
                {
                    res = DialogResult.Abort;
                    SelsaRen.Common.UI.Forms.Activate.ExitApp(beforeRestart);
                }
                return res;
            }
        }

        /// <summary>
        /// Shows standard "About" dialog.
        /// </summary>
        /// <param name="logoImage">Logo image to display.</param>
        /// <param name="logoIcon">Product icon. Null if default icon (empty icon).</param>
        /// <param name="smallLogoImage">Parameter not used</param>
        /// <returns>DialogResult</returns>
        [Obsolete("This method is obsolete and is used for backward compatibility", true)]
        public static DialogResult Show(Image logoImage, Icon logoIcon, Image smallLogoImage)
        {
            // Marked obsolete as an error, so new calls do not compile; smallLogoImage is ignored.
            return ShowShared(true, null, null, logoImage, logoIcon, string.Empty, false);
        }

        /// <summary>
        /// Shows standard "About" dialog with possibility to register product / enter activation code (if passed manager provides this functionality).
        /// </summary>
        /// <param name="mgr">Activation logic provider.</param>
        /// <param name="beforeRestart">Handler called before application restart after activation/deactivation operation. The sender argument is a three-state value of the activation/deactivation process.</param>
        /// <param name="logoImage">Logo image to display.</param>
        /// <param name="logoIcon">Product icon. Null if default icon (empty icon).</param>
        /// <param name="smallLogoImage">Parameter not used</param>
        /// <returns>DialogResult</returns>
        /// <remarks>If an activation/deactivation operation was performed, DialogResult.Abort is returned and the application exit is triggered.</remarks>
        public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon, Image smallLogoImage)
        {
            // Not marked obsolete; it drops smallLogoImage and forwards with no server name and
            // per-server activation off.
            return Show(mgr, beforeRestart, logoImage, logoIcon, string.Empty, false);
        }

        /// <summary>
        /// Shows standard "About" dialog with possibility to register product / enter activation code (if passed manager provides this functionality).
        /// </summary>
        /// <param name="mgr">Activation logic provider.</param>
        /// <param name="beforeRestart">Handler called before application restart after activation/deactivation operation. The sender argument is a three-state value of the activation/deactivation process.</param>
        /// <param name="logoImage">Logo image to display.</param>
        /// <param name="logoIcon">Product icon. Null if default icon (empty icon).</param>
        /// <param name="smallLogoImage">Parameter not used</param>
        /// <param name="serverName">Server name</param>
        /// <param name="perSreverActivation">Defines whether activation is done per server</param>
        /// <returns>DialogResult</returns>
        /// <remarks>If an activation/deactivation operation was performed, DialogResult.Abort is returned and the application exit is triggered.</remarks>
        [Obsolete("This method is obsolete and is used for backward compatibility", true)]
        public static DialogResult Show(ActivationManager mgr, EventHandler beforeRestart, Image logoImage, Icon logoIcon, Image smallLogoImage, string serverName, bool perSreverActivation)
        {
            // Marked obsolete as an error; smallLogoImage is ignored.
            return ShowShared(false, mgr, beforeRestart, logoImage, logoIcon, serverName, perSreverActivation);
        }
        #endregion Image, Icon, Show

        /// <summary>
        /// Each run of control characters becomes one space, but none is added at the start because
        /// lastWasSpace begins true. For example, "\nA\r\nB\n" becomes "A B ". Ordinary spaces are
        /// copied and reset the flag, so "A \nB" becomes "A  B".
        /// </summary>
        private static string FormatActInfoString(String val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return string.Empty;
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            bool lastWasSpace = true;

            foreach (char c in val)
            {
                if (Char.IsControl(c))
                {
                    if (!lastWasSpace)
                    {
                        sb.Append(" ");                        
                        lastWasSpace = true;

                    }
                }
                else
                {
                    sb.Append(c);
                    lastWasSpace = false;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Static and affects every later dialog; passing null restores the built-in Activate
        /// dialog.
        /// </summary>
        public static void SetActivationDialogHandler(ShowActivationDialogHandler handler)
        {
            showActivationDialogHandler = handler;
        }
        #endregion Nagscreen & splash
    }
}
