namespace SelsaRen.Common.Documenter.Classes.Objects
{
	/// <summary>
	/// Represents database file.
	/// </summary>
	public class DatabaseFile
	{
        #region construction

        /// <summary>
        /// Constructs database file.
        /// </summary>
        /// <param name="name">File name.</param>
        /// <param name="location">File location (absolute path).</param>
        /// <param name="size">File size.</param>
        /// <param name="autoGrowth">If set to <c>true</c> auto growth is enabled.</param>
        /// <param name="growth">File growth value.</param>
        /// <param name="maxSize">Maximum file size.</param>
        /// <param name="fileGroup">File file group.</param>
        public DatabaseFile(string name, string location,
			string size, bool autoGrowth, string growth, string maxSize, string fileGroup):this(name,location,size,autoGrowth,growth,maxSize)
		{
			// FileGroup is set only by this overload; the six-argument constructor leaves it null.
			FileGroup = fileGroup;
		}

        /// <summary>
        /// Constructs database file.
        /// </summary>
        /// <param name="name">File name.</param>
        /// <param name="location">File location (absolute path).</param>
        /// <param name="size">File size.</param>
        /// <param name="autoGrowth">If set to <c>true</c> auto growth is enabled.</param>
        /// <param name="growth">File growth value.</param>
        /// <param name="maxSize">Maximum file size.</param>
        public DatabaseFile(string name, string location,
            string size, bool autoGrowth, string growth, string maxSize)
        {
            Name = name;
            Location = location;
            Size = size;
            AutoGrowth = autoGrowth;
            Growth = growth;
            MaxSize = maxSize;
        }

        #endregion

        #region properties

        #region Public

        /// <summary>
        /// Gets the value indicating if auto-growth is enabled.
        /// </summary>
        /// <value><c>true</c> if auto-growth is enabled; otherwise, <c>false</c>.</value>
        public bool AutoGrowth { get; }

        /// <summary>
        /// Gets the file group name.
        /// </summary>
        /// <value>Name of the file group.</value>
		public string FileGroup { get; }

        /// <summary>
        /// Gets the file growth.
        /// </summary>
        /// <value>The file growth.</value>
        public string Growth { get; }

        /// <summary>
        /// Gets the absolute path to the file.
        /// </summary>
        /// <value>The absolute path.</value>
        public string Location { get; }

        /// <summary>
        /// Gets the maximum size.
        /// </summary>
        /// <value>The maximum size.</value>
        public string MaxSize { get; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name of the file.</value>
        public string Name { get; }

        /// <summary>
        /// Gets the size.
        /// </summary>
        /// <value>The file size.</value>
        public string Size { get; }

        #endregion 

        #endregion
	} // DatabaseFile
} // SelsaRen.Common.Documenter.Classes.Objects
