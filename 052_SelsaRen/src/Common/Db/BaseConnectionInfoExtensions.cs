/*
 * Clones connection info by creating a new T and filling it through CopyFrom.
 */
namespace SelsaRen.Common.Db
{
    public static class BaseConnectionInfoExtensions
    {
        public static T Clone<T>(this T obj) where T : BaseConnectionInfo, new()
        {
            T copy = new T();
            copy.CopyFrom(obj);

            return copy;
        }
    }
}
