namespace SelsaRen.Common.UpdaterService
{
	using System.Xml.Serialization;

	/// <summary>
	/// Describes the options for updater
	/// </summary>
	[XmlRoot( "AutoUpdater" )]
	public class UpdaterAppOptions
	{
		/// <summary>
		/// XmlSerializer calls this constructor and then sets only the elements present in the
		/// file, so a missing element leaves its flag true.
		/// </summary>
		public UpdaterAppOptions()
		{
			this.checkAtStart = true;
			this.restartAfterUpdate = true;
		}

		/// <summary>
		/// Gets or sets whether new versions are checked for at application start up.
		/// </summary>
		/// <value>
		/// True if new versions are checked at application start up. False otherwise.
		/// </value>
		public bool CheckAtStart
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
		public bool RestartAfterUpdate
		{
			get { return this.restartAfterUpdate; }
			set { this.restartAfterUpdate = value; }
		}

		private bool checkAtStart;
		private bool restartAfterUpdate;
	}
}
