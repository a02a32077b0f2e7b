/*
 * Holds one named value for display, with flags for favourite, visibility and footer placement and
 * an optional short name; JSON serialization leaves out the original value.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace SelsaRen.QueryExecutionPlan.Deadlocks.Interop.Diagram
{
    public class DiagramProperty
    {
        public bool IsFavorite { get; set; }
        public string Name { get; set; }
        public bool IsVisible { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// Newtonsoft.Json skips this property, so a serialized copy keeps only Value.
        /// </summary>
        [JsonIgnore]
        public object OriginalValue { get; set; }
        public string ShortName { get; set; }

        public bool IsFooter { get; set; }
    }
}
