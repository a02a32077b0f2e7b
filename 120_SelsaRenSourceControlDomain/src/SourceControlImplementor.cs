// Missing from the first commit: the source-control engine's events the add-in listens to (a link's login failed, an
// operation threw), written from their caller in 121's PresentationLayer.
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
