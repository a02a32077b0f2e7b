/*
 * Gives the delegate signature for reporting progress text, the current step, the maximum and the
 * loop mode.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public delegate void InitProgressEventHandler(string text, int step, int max, bool useLoop);
}
