namespace SelsaRen.Common.SyncScriptBuilder
{
    /// <summary>
    /// Class that represents the script build options.
    /// </summary>
    public class BuildOptions
    {
        #region Private Enums, Constants, Fields

        #endregion

        #region Public Enums, Constants

        #endregion

        #region Public Properties

        /// <summary>
        /// Property that specified whether to preserve the original script formating. Default value is true.
        /// </summary>
        public bool KeepOriginalFormating { set; get; }

        /// <summary>
        /// Whether the rebuilt script gets extra debug comments. Not set by the constructor, so it
        /// starts as false.
        /// </summary>
        public bool GenerateDebugComments { set; get; }

        #endregion

        #region Static Methods

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public BuildOptions()
        {
            // The property defaults to true here; setting it to false drops the original layout of
            // the script when it is rebuilt.
            KeepOriginalFormating = true;
        }

        #endregion
    }
}
