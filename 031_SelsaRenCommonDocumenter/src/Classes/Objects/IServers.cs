/*
 * Exposes one event that is raised to advance a progress indicator.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    using System;

    public interface IServers
    {
        event EventHandler IncrementProgress;
    }
}
