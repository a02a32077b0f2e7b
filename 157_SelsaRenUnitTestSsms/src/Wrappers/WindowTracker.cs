namespace SelsaRen.UnitTest.Ssms.Wrappers
{
    /// <summary>
    /// The command target's tracker of its tool windows (it keeps no state of its own)
    /// </summary>
    internal class WindowTracker
    {
    }
}
