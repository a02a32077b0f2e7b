/*
 * Serializable message pairing a database name with a BeforeAfterState. The state constructor
 * chains to the empty one and leaves DatabaseName null for the setter.
 */
using SelsaRen.Comply.Shared.BeforeAfter;

namespace SelsaRen.Comply.Shared.Messages
{
    [System.Serializable]
    public class CommBeforeAfterGetState : CommMessageBase
    {
        public string DatabaseName { get; set; }

        public BeforeAfterState State { get; set; }

        public CommBeforeAfterGetState()
        {
        }

        public CommBeforeAfterGetState(BeforeAfterState state)
            : this()
        {
            State = state;
        }
    }
}
