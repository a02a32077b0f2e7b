// Missing from the first commit: gen B's InvokeSafe, one call at a time on a link's driver, written from its callers in 120.
using System;
using SelsaRen.Common.ISourceControl;

namespace SelsaRen.Common.SC
{
    public static class SourceControlCoreExtensions
    {
        public static T InvokeSafe<T>(this ISourceControlCore sourceControl, Func<ISourceControlCore, T> func)
        {
            lock (sourceControl)
            {
                return func(sourceControl);
            }
        }

        public static void InvokeSafe(this ISourceControlCore sourceControl, Action<ISourceControlCore> action)
        {
            lock (sourceControl)
            {
                action(sourceControl);
            }
        }
    }
}
