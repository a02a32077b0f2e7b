// Gen B's InvokeSafe, one call at a time on a link's driver.
using System;
using SelsaRen.Common.ISourceControl;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.Common.SC
{
    public static class SourceControlCoreExtensions
    {
        public static T InvokeSafe<T>(this ISourceControlImplementor sourceControl, Func<ISourceControlCore, T> func)
        {
            lock (sourceControl)
            {
                return func((ISourceControlCore)sourceControl);
            }
        }

        public static void InvokeSafe(this ISourceControlImplementor sourceControl, Action<ISourceControlCore> action)
        {
            lock (sourceControl)
            {
                action((ISourceControlCore)sourceControl);
            }
        }
    }
}
