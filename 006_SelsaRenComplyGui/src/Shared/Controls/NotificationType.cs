using System;

namespace SelsaRen.Comply.Gui.Shared.Controls
{
    /// <summary>
    /// Kind of notification a control shows.
    /// </summary>
    public enum NotificationType
    {
        Info,
        Error,
        Progress
    }
}
