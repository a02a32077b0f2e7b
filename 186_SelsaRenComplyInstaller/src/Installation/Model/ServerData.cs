using System;
using SelsaRen.Common.Db;

namespace SelsaRen.Comply.Installer.Installation.Model
{
	/// <summary>
	/// Stores data about each instance in the repository
	/// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ServerData
	{
        /// <summary>
        /// The name is set only here because its setter is private, so a record's server never
        /// changes after creation.
        /// </summary>
        public ServerData(string name)
        {
            ServerName = name;
        }

		#region Properties
        /// <summary>
        /// Gets or sets if connection is selected
        /// </summary>
        public bool Selected
        {
            get;
            set;
        }
        
		/// <summary>
		/// Gets/sets the server connection
		/// </summary>
        public CurrentSession LastUsedConnection
        {
            // The last connection used for this server, stored together with its selection state.
            get;set;
        }

        /// <summary>
        /// Gets or sets servet name
        /// </summary>
        public string ServerName
        {
            get;
            private set;
        }
        #endregion Properties
	}
}
