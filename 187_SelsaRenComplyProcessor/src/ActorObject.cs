using SelsaRen.Comply.Processor.Actors;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Processor
{
    /// <summary>
    /// Base for helpers owned by an actor; the parent is fixed at construction and is never null.
    /// </summary>
    internal abstract class ActorObject
    {
        private readonly Actor m_parent;

        /// <summary>
        /// ActorObject constructor
        /// </summary>
        protected ActorObject(Actor parent)
        {
            CodeContract.ArgumentNotNull(parent, "parent");

            m_parent = parent;
        }

        /// <summary>
        /// Gets the parent of this actor.
        /// </summary>
        protected Actor Parent
        {
            get { return m_parent; }
        }
    }
}
