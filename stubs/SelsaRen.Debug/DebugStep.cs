// Stand-in for the debugger engine's record of one executed statement.
namespace SelsaRen.Debug
{
    public class DebugStep
    {
        public string ObjectName { get; set; }
        public int Line { get; set; }
        public string Statement { get; set; }
    }
}
