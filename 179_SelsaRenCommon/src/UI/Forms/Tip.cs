/*
 * Implements a modal tip-of-the-day dialog. On load it reads the tip file from the current
 * directory, one tip per line, into a table keyed 1 to N, and shows a random tip. Next Tip draws
 * another random tip that differs from the one shown, unless there is only one tip. The static
 * Show methods create the form, show it modally, return the state of the startup check box and
 * then dispose the form.
 */
namespace SelsaRen.Common.UI.Forms
{
	using System;
	using SysDrawing = System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.IO;

	/// <summary>
	/// Tip of the day dialog.
	/// </summary>
	public class Tip : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pbx1;
		private System.Windows.Forms.PictureBox pbx2;
		private System.Windows.Forms.Label lblDidYouKnow;
		private System.Windows.Forms.Label lblTipText;
		private System.Windows.Forms.GroupBox gbx;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.CheckBox chkLoadTipsAtStartup;
		private System.Windows.Forms.Button btnNextTip;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// Gets whether tips are shown at startup.
		/// </summary>
		public bool ShowTips
		{
			get { return this.chkLoadTipsAtStartup.Checked; }
		}

		/// <summary>
		/// Keys are consecutive ints starting at 1 in file order, so valid keys always run from 1
		/// to Count.
		/// </summary>
		private Hashtable htTips = new Hashtable();
		private Random rand = new Random();
		/// <summary>
		/// Key of the tip on screen; 0 means no tip has been shown yet, which cannot collide with a
		/// key because keys start at 1.
		/// </summary>
		private int iLast = 0;
		private const string tipFile = "TIPOFDAY.TXT";

		/// <summary>
		/// Constructor.
		/// </summary>
		public Tip()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Releasing unmanaged resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			
			base.Dispose( disposing );
		}

		/// <summary>
		/// Initialize component.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tip));
			this.pbx1 = new System.Windows.Forms.PictureBox();
			this.pbx2 = new System.Windows.Forms.PictureBox();
			this.chkLoadTipsAtStartup = new System.Windows.Forms.CheckBox();
			this.lblDidYouKnow = new System.Windows.Forms.Label();
			this.lblTipText = new System.Windows.Forms.Label();
			this.gbx = new System.Windows.Forms.GroupBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnNextTip = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pbx1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbx2)).BeginInit();
			this.SuspendLayout();
			// 
			// pbx1
			// 
			this.pbx1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left ) ) );
			this.pbx1.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.pbx1.Location = new System.Drawing.Point( 8, 8 );
			this.pbx1.Name = "pbx1";
			this.pbx1.Size = new System.Drawing.Size( 44, 168 );
			this.pbx1.TabIndex = 0;
			this.pbx1.TabStop = false;
			// 
			// pbx2
			// 
			this.pbx2.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.pbx2.BackColor = System.Drawing.Color.White;
			this.pbx2.Location = new System.Drawing.Point( 52, 8 );
			this.pbx2.Name = "pbx2";
			this.pbx2.Size = new System.Drawing.Size( 372, 168 );
			this.pbx2.TabIndex = 1;
			this.pbx2.TabStop = false;
			// 
			// chkLoadTipsAtStartup
			// 
			this.chkLoadTipsAtStartup.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
			this.chkLoadTipsAtStartup.Checked = true;
			this.chkLoadTipsAtStartup.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkLoadTipsAtStartup.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkLoadTipsAtStartup.Location = new System.Drawing.Point( 8, 188 );
			this.chkLoadTipsAtStartup.Name = "chkLoadTipsAtStartup";
			this.chkLoadTipsAtStartup.Size = new System.Drawing.Size( 164, 16 );
			this.chkLoadTipsAtStartup.TabIndex = 4;
			this.chkLoadTipsAtStartup.Text = "&Show Tips at Startup";
			// 
			// lblDidYouKnow
			// 
			this.lblDidYouKnow.AutoSize = true;
			this.lblDidYouKnow.BackColor = System.Drawing.Color.White;
			this.lblDidYouKnow.Font = ( new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
				( (System.Byte)( 0 ) ) ) );
			this.lblDidYouKnow.Location = new System.Drawing.Point( 56, 16 );
			this.lblDidYouKnow.Name = "lblDidYouKnow";
			this.lblDidYouKnow.Size = new System.Drawing.Size( 91, 13 );
			this.lblDidYouKnow.TabIndex = 5;
			this.lblDidYouKnow.Text = "Did you know...";
			// 
			// lblTipText
			// 
			this.lblTipText.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
				| System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.lblTipText.BackColor = System.Drawing.Color.White;
			this.lblTipText.Location = new System.Drawing.Point( 60, 60 );
			this.lblTipText.Name = "lblTipText";
			this.lblTipText.Size = new System.Drawing.Size( 352, 104 );
			this.lblTipText.TabIndex = 6;
			// 
			// gbx
			// 
			this.gbx.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
				| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.gbx.BackColor = System.Drawing.Color.White;
			this.gbx.Location = new System.Drawing.Point( 52, 32 );
			this.gbx.Name = "gbx";
			this.gbx.Size = new System.Drawing.Size( 368, 4 );
			this.gbx.TabIndex = 8;
			this.gbx.TabStop = false;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point( 351, 185 );
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size( 72, 21 );
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "&Close";
			this.btnClose.Click += new System.EventHandler( this.CloseButton_Click );
			// 
			// btnNextTip
			// 
			this.btnNextTip.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.btnNextTip.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNextTip.Location = new System.Drawing.Point( 271, 185 );
			this.btnNextTip.Name = "btnNextTip";
			this.btnNextTip.Size = new System.Drawing.Size( 72, 21 );
			this.btnNextTip.TabIndex = 3;
			this.btnNextTip.Text = "&Next Tip";
			this.btnNextTip.Click += new System.EventHandler( this.NextTipButton_Click );
			// 
			// Tip
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 14 );
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size( 430, 216 );
			this.Controls.Add( this.gbx );
			this.Controls.Add( this.lblTipText );
			this.Controls.Add( this.lblDidYouKnow );
			this.Controls.Add( this.chkLoadTipsAtStartup );
			this.Controls.Add( this.btnNextTip );
			this.Controls.Add( this.btnClose );
			this.Controls.Add( this.pbx2 );
			this.Controls.Add( this.pbx1 );
			this.Font = ( new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
				( (System.Byte)( 0 ) ) ) );
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ( (System.Drawing.Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Tip";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Tip of the Day";
			this.Closing += new System.ComponentModel.CancelEventHandler( this.SplashScreen_Closing );
			this.Load += new System.EventHandler( this.SplashScreen_Load );
			((System.ComponentModel.ISupportInitialize)(this.pbx1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbx2)).EndInit();
			this.ResumeLayout( false );
			this.PerformLayout();
		}

		/// <summary>
		/// Closing button's Click event 
		/// </summary>
		/// <param name="sender">Source object</param>
		/// <param name="e">Parameters</param>
		private void CloseButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Load and pupulate form with data
		/// </summary>
		/// <param name="sender">Source object</param>
		/// <param name="e">Parameters</param>
		private void SplashScreen_Load(object sender, System.EventArgs e)
		{
			// The path is built from the process working directory, so the file is found only when
			// the working directory holds it; otherwise the label explains how to create the file.
			if( !this.LoadTipsFromFile( Environment.CurrentDirectory + "\\" + tipFile ) )
			{
				this.lblTipText.Text = "That the " + tipFile + " file was not found? " +
					Environment.NewLine + Environment.NewLine +
					"Create a text file named " + tipFile + " using NotePad with 1 tip per line. " +
					"Then place it in the same directory as the application. ";
			}
		}

		private bool LoadTipsFromFile( string fileName )
		{
			// An empty name or a missing file returns false with no tips loaded.
			if( fileName.Length == 0 || !File.Exists( fileName ) )
			{
				return false;
			}

			using( StreamReader reader = new StreamReader( fileName ) )
			{
				// Peek returns -1 at end of stream, which ends the loop.
				while( reader.Peek() > -1 )
				{
					string line = reader.ReadLine();
					// Empty lines are skipped before a key is assigned, so lines "A", "", "B"
					// become 1→A and 2→B with no gap.
					if( line.Length > 0 )
						this.htTips.Add( this.htTips.Count + 1, line );
				}
			}

			// Fills the label right away so a tip is visible as soon as the form loads.
			this.GetRandomTip();

			return  true;
		}

		private void GetRandomTip()
		{
			if( this.htTips.Count > 0 )
			{
				// Generate a random tip # each time
				int i = this.rand.Next( 1, this.htTips.Count + 1 );

				// Next has an exclusive upper bound, so with 3 tips the draw is 1, 2 or 3.
				string s = this.htTips[i].ToString();

				// A repeat of the last tip is redrawn only when more than one tip exists; for
				// example, with 2 tips and iLast 2, each draw of 2 recurses until 1 comes up.
				if( s.Length == 0 || ( i == this.iLast && this.htTips.Count > 1 ) )
				{
					this.GetRandomTip();
					return;
				}
				else
				{
					this.lblTipText.Text = this.htTips[i].ToString();
					this.iLast = i;
				}
			}
		}

		/// <summary>
		/// Closing Form event 
		/// </summary>
		/// <param name="sender">Source object</param>
		/// <param name="e">Parameters</param>
		private void SplashScreen_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Next tip button's Click event 
		/// </summary>
		/// <param name="sender">Source object</param>
		/// <param name="e">Parameters</param>
		private void NextTipButton_Click(object sender, System.EventArgs e)
		{
			this.GetRandomTip();
		}

		/// <summary>
		/// Sets the logo's image
		/// </summary>
		public System.Drawing.Image LogoImage
		{
			set
			{
			}
		}		

		/// <summary>
		/// Returns or sets the logo's icon
		/// </summary>
		public System.Drawing.Icon LogoIcon
		{
			set
			{
				this.Icon = value;
			}
		}

		/// <summary>
		/// Shows the tip dialog.
		/// </summary>
		/// <param name="logoIcon">Logo icon.</param>
		public static bool Show( System.Drawing.Icon logoIcon )
		{
			// ShowTips is read inside the using block, so the check box state from when the dialog
			// closed is returned before the form is disposed.
			using( Tip splashScreen = new Tip() )
			{
				splashScreen.LogoIcon = logoIcon;
				splashScreen.ShowDialog();
				return splashScreen.ShowTips;
			}
		}

		public static bool Show( System.Windows.Forms.Form owner, System.Drawing.Icon logoIcon )
		{
			using( Tip splashScreen = new Tip() )
			{
				splashScreen.LogoIcon = logoIcon;
				// The owner makes CenterParent center the dialog over that form.
				splashScreen.ShowDialog( owner );
				return splashScreen.ShowTips;
			}
		}
	}
}
