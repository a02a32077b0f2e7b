// The source-control engine's events the add-in listens to (a link's login failed, an operation threw).
using System;
using SelsaRen.SourceControl.Domain.Options;

namespace SelsaRen.SourceControl
{
    public static class SourceControlImplementor
    {
        public static event Action<SourceControlConnectionInfo> OnConnectionFailed;

        public static event Action<Exception> OnException;
    }
}
