/*
 * Sets up an SSRS instance whose metadata comes from local files, tagged as local origin with a
 * fixed display name.
 */
using SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Enums;

namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs
{
    /// <inheritdoc />
    public class LocalInstance : SsrsInstance
    {
        /// <inheritdoc />
        public LocalInstance()
        {
            MetadataOrigin = MetadataOrigin.Local;
            InstanceName = "Reporting items";
        }
    }
}
