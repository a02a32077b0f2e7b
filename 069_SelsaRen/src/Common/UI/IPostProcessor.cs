using System;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// Common interface for post processors
    /// </summary>
    public interface IPostProcessor : IDisposable
    {
        /// <summary>
        /// Performs the post-processing work; implementations may throw to report failure.
        /// </summary>
        void Run();
        bool IsDeleted { get; }
    }
}
