using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace SelsaRen.SourceControl.Domain.Options.Enums
{
    /// <summary>
    /// Type of merging preview
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MergingDifferencesTypes
    {
        /// <summary>
        /// Merge differences blocks 
        /// </summary>
        [Description("Blocks")]
        Blocks = 0,

        /// <summary>
        /// Merge differences single lines
        /// </summary>
        [Description("Single lines")]
        SingleLines = 1
    }
}
