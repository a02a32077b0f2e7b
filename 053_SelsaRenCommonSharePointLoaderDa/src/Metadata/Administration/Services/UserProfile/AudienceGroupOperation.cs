/*
 * Group operations numbered 0 to 3, with the NOGROUP value at zero as the default. MIX (3) equals
 * OR (1) ORed with AND (2).
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum AudienceGroupOperation
    {
        AUDIENCE_NOGROUP_OPERATION = 0x00,
        AUDIENCE_OR_OPERATION = 0x01,
        AUDIENCE_AND_OPERATION = 0x02,
        AUDIENCE_MIX_OPERATION = 0x03,
    }
}
