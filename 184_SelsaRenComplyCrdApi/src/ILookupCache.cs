using System.Collections.Generic;

namespace SelsaRen.Comply.Crd.Api
{
    /// <summary>
    /// Lookup cache interface returning strings
    /// </summary>
    public interface ILookupCache
    {
        /// <summary>
        /// All loaded values in the lookup cache
        /// </summary>
        IEnumerable<string> Values { get; }

        /// <summary>
        /// Load all lookup cache table values into memory
        /// </summary>
        void LoadAll();
    }
}
