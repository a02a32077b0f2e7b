using System.Threading.Tasks;
using System.Windows.Media.Animation;

namespace SelsaRen.Comply.Gui.Shared
{
    /// <summary>
    /// Runs animations for the screens and lets them await the end.
    /// </summary>
    public static class Graphics
    {
        /// <summary>
        /// Plays the timelines together (their targets set with Storyboard.SetTarget) and finishes
        /// when all have ended.
        /// </summary>
        public static Task PerfromAnimation(Timeline[] timelines)
        {
            var completion = new TaskCompletionSource<bool>();
            var storyboard = new Storyboard();
            foreach (Timeline timeline in timelines)
                storyboard.Children.Add(timeline);
            storyboard.Completed += (s, e) => completion.TrySetResult(true);
            storyboard.Begin();
            return completion.Task;
        }
    }
}
