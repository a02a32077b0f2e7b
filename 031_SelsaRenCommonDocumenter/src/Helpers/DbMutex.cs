/*
 * Exposes one shared DbMutex instance through the static Mutex field.
 */
namespace SelsaRen.Common.Documenter.Helpers
{
    internal class DbMutex
    {
        public static DbMutex Mutex = new DbMutex();
    }
}
