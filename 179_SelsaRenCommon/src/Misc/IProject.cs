namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Interface for handling tasks management operations.
    /// </summary>
 	public interface IProject
 	{
        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <value>The filter.</value>
        string Filter { get;}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is new.
        /// </summary>
        /// <value><c>true</c> if this instance is new; otherwise, <c>false</c>.</value>
        bool IsNew { get;set;}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        bool IsDirty { get;set;}

        /// <summary>
        /// Gets or sets a value indicating whether this instance is exists.
        /// </summary>
        /// <value><c>true</c> if this instance is exists; otherwise, <c>false</c>.</value>
        bool IsExists { get;set;}


        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        /// <value>The name of the file.</value>
        string FileName { get;set;}


        /// <summary>
        /// Gets the project name.
        /// </summary>
        /// <value>The name of the project.</value>
        string ProjectName { get;}


        /// <summary>
        /// Loads from file.
        /// </summary>
        /// <remarks>
        /// Same as <see cref="LoadFromFile(string, bool)"/>, saving works and is
        /// default for automation (from code)
        /// </remarks>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        bool LoadFromFile(string filePath);
        

        /// <summary>
        /// Loads from file.
        /// </summary>
        /// <param name="filePath">Path of the file.</param>
        /// <param name="askForSaveDirtyProject">if set to <c>true</c> [ask for save dirty project].</param>
        /// <returns></returns>
        bool LoadFromFile(string filePath, bool askForSaveDirtyProject);


        /// <summary>
        /// Saves this project.
        /// </summary>
        void Save();

        /// <summary>
        /// Creates new project and destroys any project that was open before.
        /// </summary>
        /// <remarks>This template method provides API for automation and should handle
        /// any asking for save prompt (if any) if current project is dirty</remarks>
        /// <param name="askForSaveDirtyProject">Ask for save prompt if an open project is dirty</param>
        /// <returns><code>true</code> if project is created succesfully and old one is destroyed</returns>
        bool New(bool askForSaveDirtyProject);


        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>The type of the file name.</value>
        string FileTypeName{ get;set;}

        /// <summary>
        /// Saves this project to the given file.
        /// </summary>
        /// <param name="filePath">Path of the file.</param>
        /// <returns></returns>
        bool Save(string filePath);
    }
}
