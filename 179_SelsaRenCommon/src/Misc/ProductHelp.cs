namespace SelsaRen.Common.Misc
{
	using System;
	using System.Text;
	using System.Drawing;
	using System.Windows.Forms;
	using SelsaRen.Common.UpdaterService.UI;
	using SelsaRen.Common.UI.Forms;
	using SelsaRen.Common.Activation;
    using System.IO;
    using System.Diagnostics;

	/// <summary>
	/// Helper class for show topics with WinHelp or HtmlHelp
	/// (usage: ProductHelp.ShowTopic instead of Help.ShowHelp and
	/// ProductHelp.CheckForUpdates instead of AutoUpdateWizard.CheckForUpdates)
	/// </summary>
	public class ProductHelp
	{
        private const string FORUM_URL = "http://www.vendor.example/forum/";
        private const string SITE_URL = @"http://www.vendor.example";
		private const string PURCHASE_URL = @"http://www.vendor.example/purchase.asp";
		private const string CONTACT_US_URL = @"http://www.vendor.example/comp_contact.asp";

		private static string htmlHelpPath = null;
		/// <summary>
		/// Created on first use and shared by every help call.
		/// </summary>
		private static Control fakeHelpParent = null;

		private ProductHelp()
		{
		}

		/// <summary>
		/// Opens the product support page.
		/// </summary>
		public static void OnlineSupport()
		{
			OpenBrowser( FORUM_URL );
		}

		/// <summary>
		/// Opens the product web site.
		/// </summary>
		public static void Website()
		{
			OpenBrowser( SITE_URL );
		}

		/// <summary>
		/// Opens the product purchase page.
		/// </summary>
		public static void Purchase()
		{
			OpenBrowser( ProductHelp.PURCHASE_URL );
		}

		/// <summary>
		/// Opens the text file with release notes of the product.
		/// </summary>
		public static void ShowReleaseNotes()
		{
			// Passed as a file path, so it opens in the program associated with .txt files.
			OpenBrowser( Application.StartupPath + "\\readme.txt" );
		}

		/// <summary>
		/// Opens the contact us page.
		/// </summary>
		public static void ContactUs()
		{
			OpenBrowser( ProductHelp.CONTACT_US_URL );
		}

		/// <summary>
		/// Opens the specified url.
		/// </summary>
		/// <param name="url">The URL to navigate to.</param>
		public static void OpenBrowser( string url )
		{
			try
			{
				// Process.Start goes through the shell, so both web addresses and local file paths
				// open in their associated program.
				Process.Start( url );
			}
			catch( SystemException ex )
			{
				// Failures are shown to the user and not rethrown, so callers need not handle
				// them.
				Messages.ShowException( ex );
			}
		}

		/// <summary>
		/// Checks if new version is available.
		/// </summary>
		/// <param name="productId">The product id.</param>
		public static void CheckForUpdates( int productId )
		{
			StringBuilder builder = new StringBuilder();

			string url = "http://www.vendor.example/index.asp?pageid=version.asp&titleid=products&product=";

			builder.Append( url );
			// For product 12 at version 3.1 this appends "12&vers=3.1". Only the major and minor
			// numbers are sent.
			builder.AppendFormat( "{0}&vers={1}.{2}", productId,
				ProductInfo.Version.Major, ProductInfo.Version.Minor );

			OpenBrowser( builder.ToString() );
		}

		/// <summary>
		/// Opens HTML Help product index with contents. Works with html help only.
		/// </summary>
		/// <param name="parent">The parent.</param>
		public static void ShowIndex( Control parent )
		{
			// The parent argument is not used here. The shared hidden control owns the help
			// window.
			Help.ShowHelp( FakeHelpParent, ProductInfo.HelpFile, HelpNavigator.Index );
		}

		/// <summary>
		/// Opens HTML Help product contents. Works with html help only.
		/// </summary>
		/// <param name="parent">The parent.</param>
		public static void ShowContents( Control parent )
		{
			Help.ShowHelp( FakeHelpParent, ProductInfo.HelpFile, HelpNavigator.TableOfContents );
		}

		/// <summary>
		/// Shows the specified help topic.
		/// </summary>
		/// <param name="topicName">Name of the topic.</param>
		public static void ShowTopic( string topicName )
		{
            // The browser is used only when the help file is missing and an HTML path was set.
            // Otherwise Help.ShowHelp is called even if the file is absent.
            if (!IsHelpFileAvailable() && !string.IsNullOrEmpty(htmlHelpPath))
            {
                string url = htmlHelpPath;

                if (!string.IsNullOrEmpty(topicName))
                {
                    // Spaces become underscores in the anchor, so the topic "Getting Started"
                    // opens the path with #Getting_Started.
                    url += '#' + topicName.Replace(' ', '_');
                }

                OpenBrowser( url );
            }
            else
            {
				Help.ShowHelp( FakeHelpParent, ProductInfo.HelpFile, HelpNavigator.Topic, topicName );
			}
		}

        private static bool IsHelpFileAvailable()
        {
            // Checked on every call, so a help file that appears later is picked up.
            return File.Exists(ProductInfo.HelpFile);
        }

		/// <summary>
		/// Shows the specified help topic.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="topicName">Name of the topic.</param>
		public static void ShowTopic( Control parent, string topicName )
		{
			// parent is not used, so this behaves like the single-argument overload.
			ProductHelp.ShowTopic( topicName );
		}

		/// <summary>
		/// Sets the html help path.
		/// </summary>
		/// <param name="path">Help path.</param>
		public static void SetHtmlHelpPath( string path )
		{
			// Null or empty turns off the browser fallback in ShowTopic.
			htmlHelpPath = path;
		}

		/// <summary>
		/// Calls the AutoUpdateWizard.CheckForUpdates. Must be called when autoupdater
		/// is used with HTML Help.
		/// </summary>
		/// <param name="parentForm">Parent form.</param>
		/// <param name="icon">Window icon.</param>
		/// <param name="manager">Activation manager.</param>
		public static void CheckForUpdates( Form parentForm, Icon icon,
			ActivationManager manager )
		{
			AutoUpdateWizard.CheckForUpdates( parentForm, icon, manager );
		}

		/// <summary>
		/// Calls the AutoUpdateWizard.CheckForUpdates. Must be called when
		/// autoupdater is used with HTML Help. Simply overloaded version that
		/// allows to overwrite the help topic that will be opened when HELP
		/// button will pressed on first page of autoupdate wizard.
		/// </summary>
		/// <param name="parentForm">Parent form.</param>
		/// <param name="icon">Window icon.</param>
		/// <param name="manager">Activation manager.</param>
		/// <param name="helpTopic">The help topic.</param>
		public static void CheckForUpdates( Form parentForm, Icon icon,
			ActivationManager manager, string helpTopic )
		{
			// Set before the wizard starts so it can use the topic. It stays set for later calls
			// that pass no topic.
			AutoUpdateWizard.HelpTopic = helpTopic;
			AutoUpdateWizard.CheckForUpdates( parentForm, icon, manager );
		}

		/// <summary>
		/// Calls the AutoUpdateWizard.CheckForUpdatesAtStart.
		/// </summary>
		/// <param name="icon">Window icon.</param>
		/// <param name="manager">Activation manager.</param>
		public static void CheckForUpdatesAtStart( Icon icon,
			ActivationManager manager )
		{
			AutoUpdateWizard.CheckForUpdatesAtStart( icon, manager );
		}

		/// <summary>
		/// Calls the AutoUpdateWizard.CheckForUpdatesAtStart.
		/// </summary>
		/// <param name="icon">Window icon.</param>
		/// <param name="manager">Activation manager.</param>
		/// <param name="helpTopic">The help topic.</param>
		public static void CheckForUpdatesAtStart( Icon icon,
			ActivationManager manager, string helpTopic )
		{
			// Same ordering as above: the topic is assigned first and stays set afterwards.
			AutoUpdateWizard.HelpTopic = helpTopic;
			AutoUpdateWizard.CheckForUpdatesAtStart( icon, manager );
		}


		/// <summary>
		/// Shows a message box containing the specified text.
		/// </summary>
		/// <param name="text">The message to display.</param>
		/// <param name="caption">The message caption.</param>
		/// <param name="button">One of the MessageBoxButtons values.</param>
		/// <param name="icon">One of the MessageBoxIcon values.</param>
		/// <param name="defaultButton">One of the MessageBoxButtons values.</param>
		/// <param name="options">One of the MessageBoxOptions values.</param>
		/// <param name="showHelpButton">Indicates whether to show Help button.</param>
		/// <param name="helpTopic">Default help topic.</param>
		/// <returns>One of the DialogResult values.</returns>
		public static DialogResult ShowMessage( string text, string caption, MessageBoxButtons button,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
			MessageBoxOptions options, bool showHelpButton, string helpTopic )
		{
			return Messages.ShowMessage1( text, caption, button, icon, defaultButton, options, showHelpButton, helpTopic );
		}

		/// <summary>
		/// Shows a message box containing the specified text.
		/// </summary>
		/// <param name="owner">The form that owns the message box.</param>
		/// <param name="text">The message to display.</param>
		/// <param name="caption">The message caption.</param>
		/// <param name="button">One of the MessageBoxButtons values.</param>
		/// <param name="icon">One of the MessageBoxIcon values.</param>
		/// <param name="defaultButton">One of the MessageBoxButtons values.</param>
		/// <param name="options">One of the MessageBoxOptions values.</param>
		/// <param name="showHelpButton">Indicates whether to show Help button.</param>
		/// <param name="helpTopic">Default help topic.</param>
		/// <returns>One of the DialogResult values.</returns>
		public static DialogResult ShowMessage( Form owner, string text, string caption, MessageBoxButtons button,
			MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
			MessageBoxOptions options, bool showHelpButton, string helpTopic )
		{
			return Messages.ShowMessage1( owner, text, caption, button, icon, defaultButton, options, showHelpButton, helpTopic );
		}

		/// <summary>
		/// Gets an invisible control that owns a help topic.
		/// </summary>
		private static Control FakeHelpParent
		{
			get
			{
				if( fakeHelpParent == null )
				{
					// Never added to a form. It exists only to serve as the owner argument of
					// Help.ShowHelp.
					fakeHelpParent = new Control();
					fakeHelpParent.Visible = false;
				}
				return fakeHelpParent;
			}
		}
	}
}
