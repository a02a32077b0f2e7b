using System.Collections.Generic;

namespace SelsaRen.Plan.Interop.Diagram
{
    /// <summary>
    /// Item with property collection
    /// </summary>
    public interface IHasProperties
    {
        /// <summary>
        /// Gets the information that is going to be populated in the information tab
        /// </summary>
        IEnumerable<DiagramProperty> Properties { get; }
    }
}
