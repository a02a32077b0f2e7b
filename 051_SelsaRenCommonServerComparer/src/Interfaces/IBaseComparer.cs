using SelsaRen.Common.ServerLoader;

namespace SelsaRen.Common.ServerComparer.Interfaces
{
    /// <summary>
    /// Base comparison method for <see cref="ISqlObject"/> types
    /// </summary>
    public interface IBaseComparer
    {
        /// <summary>
        /// Untyped entry point; callers pass object, and the implementation decides how to handle
        /// the concrete types.
        /// </summary>
        ComparedObject CompareObjects(object master, object target, ComparisonOptions options);
    }

}
