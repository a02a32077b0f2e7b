using System.Collections.Generic;
using System.Collections.Specialized;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Statements of a code structure view that report their changes
    /// </summary>
    public interface INotifyCollection : IEnumerable<Statement>, INotifyCollectionChanged
    {
    }
}
