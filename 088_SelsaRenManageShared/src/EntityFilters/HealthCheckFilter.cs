using System.Runtime.Serialization;

namespace SelsaRen.Manage.Shared.EntityFilters
{
    /// <summary>
    /// Every criterion is nullable, so an unset filter value can be told apart from false or zero.
    /// </summary>
    [DataContract]
    public class HealthCheckFilter : SelsaRen.Manage.Shared.Classes.EncryptedSerializer<HealthCheckFilter>
    {
        /// <summary>
        /// The date from the time the health check was done (today - LastNDays)
        /// </summary>
        [DataMember]
        public int? LastNDays { get; set; }
        
        /// <summary>
        /// Check if it is a snapshot or instance health check
        /// </summary>
        [DataMember]
        public bool? IsSnapshot { get; set; }
        
        /// <summary>
        /// Check if the rule is ignored
        /// </summary>
        [DataMember]
        public bool? IsIgnored { get; set; }
        
        /// <summary>
        /// The ID of the server for which the health checks are shown
        /// </summary>
        [DataMember]
        public int? ServerId { get; set; }
    }
}
