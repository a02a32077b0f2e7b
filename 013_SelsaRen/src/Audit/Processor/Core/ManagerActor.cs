namespace SelsaRen.Audit.Processor.Core
{
    /// <summary>
    /// The actor that runs one processor instance and owns its worker actors.
    /// </summary>
    public abstract class ManagerActor : Actor
    {
    }
}
