using SelsaRen.Comply.Shared.Messages;

namespace SelsaRen.Comply.Shared.Communication
{
    [System.Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class IdMessage : CommMessageBase
    {
        /// <summary>
        /// The only constructor requires an id, so every IdMessage carries both the id and the
        /// version string of the build that created it.
        /// </summary>
        public IdMessage(CommunicationId id)
        {
            Id = id;
            // The receiver compares this string with its own version to decide IsUpdateNeeded. It
            // must therefore use the same format on both sides.
            ProductVersion = Constants.VersionString;
        }

        public CommunicationId Id { get; set; }

        /// <summary>
        /// Client ProductVersion
        /// </summary>
        /// <remarks>
        /// Important for checking whether client side needs to be upgraded
        /// </remarks>
        public string ProductVersion { get; set; }
        
        /// <summary>
        /// Whether the client should upgrade himself before further communication
        /// </summary>
        public bool IsUpdateNeeded { get; set; }
    }
}
