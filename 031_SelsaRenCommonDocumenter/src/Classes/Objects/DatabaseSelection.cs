using SelsaRen.Common.Documenter.Classes.Options;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
	/// <summary>
	/// Database selection collection.
	/// </summary>
    /// <typeparam name="T">The type of the database collection.</typeparam>
    public class DatabaseSelection<T>
    {
        #region construction

        /// <summary>
        /// Constructs a new instance of the (database object selection)/>.
        /// </summary>
        /// <param name="caseSensitive">Bool value defines if the case is sensitive.</param>
        public DatabaseSelection(bool caseSensitive = false, bool multiselection = true)
        {
            // Defaults are system databases shown and checked mode on, so until something is
            // checked, Databases is empty.
            ShowSystemDatabases = true;
			UseChecked = true;
			// All three dictionaries use the same case rule, so one name matches in each of them
			// consistently.
			AllDatabases = new ListOfDatabasesDictionary<T>(caseSensitive);
            CheckedDatabases = new ListOfDatabasesDictionary<T>(caseSensitive);
            ExceptDatabases = new ListOfDatabasesDictionary<T>(caseSensitive);
            Multiselection = multiselection;
        }

        /// <summary>Whether more than one item can be selected.</summary>
        public bool Multiselection { get; }
        #endregion
        #region properties

        #region public

        /// <summary>
        /// Documented databases.
        /// </summary>
		public ListOfDatabasesDictionary<T> AllDatabases { get; set; }

		/// <summary>
		/// Checked databases.
		/// </summary>
		public ListOfDatabasesDictionary<T> CheckedDatabases { get; }

        /// <summary>
        /// Database selection.
        /// </summary>
        /// <value>List of databases.</value>
		public ListOfDatabasesDictionary<T> Databases
		{
			// Builds a new dictionary on each read. An excluded name is always dropped. With
			// UseChecked, only checked names are kept; without it, only unchecked names are kept.
			// For example, with A, B, C, B checked and C excluded: UseChecked gives {B}, otherwise
			// {A}.
			get
			{
				var dict = new ListOfDatabasesDictionary<T>(AllDatabases.CaseSensitive);
				foreach (string key in AllDatabases.Keys)
				{
					if (!ExceptDatabases.Contains(key))
					{
						if (CheckedDatabases.Contains(key))
						{
							if (UseChecked)
								dict.Add(key, AllDatabases[key]);
						}
						else if (!UseChecked)
						{
							dict.Add(key, AllDatabases[key]);
						}
					}
				}
				return dict;
			}
		}

		/// <summary>
		/// Exception databases.
		/// </summary>
		public ListOfDatabasesDictionary<T> ExceptDatabases { get; }

		/// <summary>
		/// Show system databases.
		/// </summary>
		public bool ShowSystemDatabases { get; set; }

		/// <summary>
		/// Store encrypted password.
		/// </summary>
        public bool StoreEncryptedPassword { get; set; }

		/// <summary>
		/// Use checked databases.
		/// </summary>
		public bool UseChecked { get; set; }
        #endregion 

		#endregion	
	} // DatabaseSelection
} // SelsaRen.Common.Documenter.Classes.Objects
