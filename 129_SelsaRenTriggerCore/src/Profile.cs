namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers a collection of strings representing the profile's attributes
    /// </summary>
    public class Profile
    {
        /// <summary>
        /// An <see cref="System.String"/> indicating the connection parameters
        /// </summary>
        public const string profileConnectionParams = "SelsaRenScriptProfileConnectionParameters";

        /// <summary>
        /// An <see cref="System.String"/> indicating the mode parameters
        /// </summary>
        public const string profileModeParams = "SelsaRenScriptProfileMode";

        /// <summary>
        /// An <see cref="System.String"/> indicating the profile options name
        /// </summary>
        public const string profileOptionsName = "SelsaRenScriptProfile";

        /// <summary>
        /// An <see cref="System.String"/> indicating a project
        /// </summary>
        public const string profileProject = "SelsaRenScriptProjectProfile";

        /// <summary>
        /// An <see cref="System.String"/> indicating the selection data
        /// </summary>
        public const string profileSelectionData = "SelsaRenScriptProfileSelectionData";

        /// <summary>
        /// An <see cref="System.String"/> indicating the selection structure
        /// </summary>
        public const string profileSelectionStrucutre = "SelsaRenScriptProfileSelectionStructure";
    }
}
