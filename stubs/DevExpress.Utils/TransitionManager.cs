// Stand-in for the DevExpress transition manager (Utils, not served by NuGet): animates nothing; a transition started on a control is in progress until it is ended
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Animation
{
    public class TransitionManager : Component
    {
        public TransitionManager() { }
        public TransitionManager(IContainer container) { container?.Add(this); }

        public bool IsTransition { get; private set; }

        public void StartTransition(Control control) { IsTransition = true; }

        public void EndTransition() { IsTransition = false; }
    }
}
