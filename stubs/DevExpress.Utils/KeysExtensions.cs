// Stand-in for DevExpress.Utils (not served): the flag test on keys the suite calls.
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public static class KeysExtensions
    {
        /// <summary>The value holds all the bits of at least one of the flags.</summary>
        public static bool HasAnyFlag(this Keys value, params Keys[] flags) => flags.Any(flag => (value & flag) == flag);
    }
}
