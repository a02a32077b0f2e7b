/*
 * Pairs a server, database and framework version with their cached ScConnectionInfoEx settings.
 */
using SelsaRen.SourceControl.SC.Cache;

namespace SelsaRen.SourceControl.SC.Wrapper
{
    public interface IScInfoWrapper
    {
        string Server { get; set; }

        string Database { get; set; }

        decimal FrameworkVersion { get; set; }

        ScConnectionInfoEx SCInfo { get; set; }
    }
}
