/*
 * Profile kinds numbered 1 to 3 with no zero member. Group (3) equals User ORed with Organization
 * numerically.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.UserProfile
{
    public enum ProfileType
    {
        User = 0x0001,
        /// <summary>
        /// Referencing Organization gives a compiler warning, not an error, because Obsolete is
        /// given only a message.
        /// </summary>
        [Obsolete("This enum value is no longer supported.")]
        Organization = 0x0002,
        Group = 0x0003
    }
}
