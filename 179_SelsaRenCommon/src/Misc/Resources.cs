using System.IO;
using System.Reflection;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Access to embedded resources
    /// </summary>
    public class Resources
    {
        private Resources()
        {
        }

        /// <summary>
        /// Gets an embedded resource of the calling assembly.
        /// </summary>
        /// <param name="resource">The resource name.</param>
        /// <returns>The resource stream.</returns>
        public static Stream GetEmbeddedResource(string resource)
        {
            // Resolves against the assembly that calls this method, so wrapping the call in
            // another helper changes which assembly is searched.
            return Assembly.GetCallingAssembly().GetManifestResourceStream(resource);
        }

        /// <summary>
        /// Gets an embedded resource of this library.
        /// </summary>
        /// <param name="resource">The resource name.</param>
        /// <returns>The resource stream.</returns>
        public static Stream GetCommonEmbeddedResource(string resource)
        {
            // Returns null when no resource with that name exists.
            return Assembly.GetAssembly(typeof(Resources)).GetManifestResourceStream(resource);
        }
    }
}
