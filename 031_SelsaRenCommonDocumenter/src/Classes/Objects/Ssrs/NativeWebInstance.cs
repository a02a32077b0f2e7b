/*
 * Sets up an SSRS instance whose metadata comes from a native report server, tagged with that
 * origin and a fixed display name.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs 
{
    /// <inheritdoc />
    public class NativeWebInstance : SsrsInstance
    {
        /// <inheritdoc />
        public NativeWebInstance()
        {
            MetadataOrigin = MetadataOrigin.NativeWeb;
            InstanceName = "Native server";
        }
    }
}
