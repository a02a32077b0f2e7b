using System;

namespace SelsaRen.Audit.Shared.Messages
{
    /// <summary>
    /// Represents the message sent from Central to Instance with information that new package is available and 
    /// from source server to central server with GetUpdate method if server asks for new version
    /// </summary>
    [Serializable]
    public class CommPackageAvailableMessage : CommMessageBase
    {
        #region Constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommPackageAvailableMessage" /> class.
        /// </summary>
        /// <param name="packageFileName">Name of the package file.</param>
        public CommPackageAvailableMessage(
            string packageFileName
            )
        {
            // PackageData stays null unless it is set separately.
            PackageFileName = packageFileName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommPackageAvailableMessage"/> class.
        /// </summary>
        public CommPackageAvailableMessage()
        {
            // Keep it
        }

        #endregion // Constructors and destructor

        #region Properties

        /// <summary>
        /// Gets package file content.
        /// </summary>
        public byte[] PackageData { get; set; }

        /// <summary>
        /// Gets name of the package file.
        /// </summary>
        public string PackageFileName { get; set; }

        #endregion // Properties
    }
}
