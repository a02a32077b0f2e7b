/*
 * Holds the account, password, security setting and mode used for impersonation; the tabular
 * mapping puts empty strings in Account and Password when none are stored.
 */
using SSASLoader.MetadataEnums;

namespace SSASLoader.MetadataModels.Server.Database.DataSource.ImpersonationInfo
{
    public class ImpersonationInfoMetadata
    {
        public string Account { get; set; }

        public ImpersonationInfoSecurityMetadata ImpersonationInfoSecurity { get; set; }
        
        public ImpersonationModeMetadata ImpersonationMode { get; set; }

        public string Password { get; set; }
    }
}
