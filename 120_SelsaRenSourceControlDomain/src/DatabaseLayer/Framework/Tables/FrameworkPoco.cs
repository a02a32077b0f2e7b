/*
 * Declares an empty abstract class; the generic FrameworkPoco<T> used elsewhere is a separate
 * type.
 */
namespace SelsaRen.SourceControl.Domain.DatabaseLayer.Framework.Tables
{
    public abstract class FrameworkPoco
    {
    }
}
