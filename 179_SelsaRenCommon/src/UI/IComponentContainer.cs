using System.ComponentModel;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Object that holds a components container.
    /// </summary>
    public interface IComponentContainer
    {
        /// <summary>
        /// Gets the components.
        /// </summary>
        /// <value>The components.</value>
        IContainer Components { get; }
    }
}
