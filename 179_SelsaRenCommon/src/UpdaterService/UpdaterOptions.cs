namespace SelsaRen.Common.UpdaterService
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using Microsoft.Win32;
	using SelsaRen.Common.Misc;

	/// <summary>
	/// Describes the options for updater
	/// </summary>
	public class UpdaterOptions
	{
		#region Constructors

		public UpdaterOptions()
		{
		}

		/// <summary>
		/// Copies through the public getters, so a null password in the source becomes an empty
		/// string here.
		/// </summary>
		internal UpdaterOptions( UpdaterOptions copyFrom )
		{
			this.checkAtStart = copyFrom.CheckAtStart;
			this.restartAfterUpdate = copyFrom.RestartAfterUpdate;
			this.proxy = copyFrom.Proxy;
            this.domain = copyFrom.Domain;
			this.defaultCredentials = copyFrom.DefaultCredentials;
			this.userId = copyFrom.UserId;
			this.plainPassword = copyFrom.Password;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets or sets the name of the Proxy server used.
		/// </summary>
		public string Proxy
		{
			get { return this.proxy; }
			set { this.proxy = value; }
		}

		/// <summary>
		/// Gets or sets the user ID of the Proxy server.
		/// </summary>
		public string UserId
		{
			get { return this.userId; }
			set { this.userId = value; }
		}

		/// <summary>
		/// Gets or sets the plain password.
		/// </summary>
		/// <value>The plain password.</value>
		internal string Password
		{
			get
			{
				// Never returns null, so callers can use the result without a null check.
				return (this.plainPassword != null) ? this.plainPassword : string.Empty;
			}
			set
			{
				this.plainPassword = value;
			}
		}

		/// <summary>
		/// Gets or sets the encoded password. This property is mainly designed
		/// for xml serialization
		/// </summary>
		/// <value>The encoded password.</value>
		[DefaultValue(""), XmlElement("Password")]
		public string EncryptedPassword
		{
			// Serialized as the Password element, and DefaultValue("") lets XmlSerializer omit it
			// when this returns empty. If encryption throws, an empty string is written and the
			// password is not kept.
			get
			{
				if (!string.IsNullOrEmpty(this.plainPassword))
				{
					try
					{
						return SelsaRen.Common.Misc.Crypto2.Encrypt(this.plainPassword);
					}
					catch (Exception)
					{
					}
				}
				return string.Empty;
			}
			set
			{
				// Empty input and any decoding failure both leave an empty password instead of
				// throwing, so a damaged settings file still loads.
				if (!string.IsNullOrEmpty(value))
				{
					try
					{
						this.plainPassword = Crypto2.Decrypt(value);
					}
					catch (Exception)
					{
						this.plainPassword = string.Empty;
					}
				}
				else
				{
					this.plainPassword = string.Empty;
				}
			}
		}

		/// <summary>
		/// Gets or sets the domain.
		/// </summary>
		public string Domain
		{
			get { return this.domain; }
			set { this.domain = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the Default Credentials of the Proxy server are used.
		/// </summary>
		public bool DefaultCredentials
		{
			get { return this.defaultCredentials; }
			set { this.defaultCredentials = value; }
		}

		/// <summary>
		/// Gets or sets whether new versions are checked for at application start up.
		/// </summary>
		/// <value>
		/// True if new versions are checked at application start up. False otherwise.
		/// </value>
		internal bool CheckAtStart
		{
			get { return this.checkAtStart; }
			set { this.checkAtStart = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether the product restarts after the update is completed.
		/// </summary>
		/// <value>
		/// True if the application restarts after successful update. False otherwise.
		/// </value>
		internal bool RestartAfterUpdate
		{
			get { return this.restartAfterUpdate; }
			set { this.restartAfterUpdate = value; }
		}

		/// <summary>
		/// Whether there are existing options or not.
		/// </summary>
		/// <returns>
		/// False if options exist, otherwise True.
		/// </returns>
		internal static bool OptionsAreEmpty()
		{
			// Any SystemException while reading the key counts as empty, so callers treat it as no
			// saved options.
			try
			{
				RegistryKey root = ARegistry.Common.GetKey( UpdaterOptions.RootKey );

				return ( root.ValueCount == 0 );
			}
			catch( SystemException )
			{
				return true;
			}
		}

		/// <summary>
		/// Restores valid options from the Windows Registry.
		/// </summary>
		/// <returns>
		/// Valid options
		/// </returns>
		internal static UpdaterOptions Restore()
		{
 			// Starts from the field defaults: the three flags true and the strings null.
 			UpdaterOptions options = new UpdaterOptions();

			try
			{
				// A stored value that is not a string reads as null through the as cast.
				options.Proxy = ARegistry.Common.Get( UpdaterOptions.RootKey, UpdaterOptions.ProxyValue, string.Empty ) as string;
                options.Domain = ARegistry.Common.Get( UpdaterOptions.RootKey, UpdaterOptions.DomainValue, string.Empty ) as string;
				options.UserId = ARegistry.Common.Get( UpdaterOptions.RootKey, UpdaterOptions.UserValue, string.Empty ) as string;

				string encoded = ARegistry.Common.Get( UpdaterOptions.RootKey, UpdaterOptions.PasswordValue, string.Empty ) as string;
				if( string.IsNullOrEmpty( encoded ) )
				{
					options.Password = string.Empty;
				}
				else
				{
					try
					{
						options.Password = Crypto2.Decrypt( encoded );
					}
					catch( Exception )
					{
						// decoding exceptions are not important for us
						options.Password = string.Empty;
					}
				}

				// The default of 1 keeps the flag on when the value is missing. Only values above
				// zero turn it on, so 0 or a negative number turns it off. A value that is not an
				// int leaves the field default of true.
				object val = ARegistry.Common.Get( UpdaterOptions.RootKey, UpdaterOptions.DefCredValue, 1 );
				if( val is int )
				{
					options.DefaultCredentials = 0 < (int)val;
				}

				// These two flags come from the product's own registry area. The proxy settings
				// above come from the common area.
				val = ARegistry.Product.Get( UpdaterOptions.CheckValue, 1 );
				if( val is int )
				{
					options.CheckAtStart = 0 < (int)val;
				}

				val = ARegistry.Product.Get( UpdaterOptions.RestartValue, 1 );
				if( val is int )
				{
					options.RestartAfterUpdate = 0 < (int)val;
				}
			}
			catch( SystemException )
			{
			}

			// If a read throws, values read before it are kept and the rest stay at their
			// defaults.
			return options;
		}

		#endregion

		#region Constants, Fields

		private const string RootKey = "Updater";
		private const string DomainValue = "Domain";
		private const string ProxyValue = "Proxy";
		private const string UserValue = "User";
		private const string PasswordValue = "Password";
		private const string DefCredValue = "UseDefaults";
		private const string CheckValue = "CheckForUpdates";
		private const string RestartValue = "RestartAfterUpdate";

		private string proxy;
        private string domain;
        private string userId;
		private string plainPassword;
		/// <summary>
		/// These defaults match the registry default of 1 used in Restore.
		/// </summary>
		private bool defaultCredentials = true;
		private bool checkAtStart = true;
		private bool restartAfterUpdate = true;

		#endregion
	}
}
