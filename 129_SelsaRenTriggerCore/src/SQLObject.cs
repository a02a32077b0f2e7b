using SelsaRen.Common.Db;

namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Abstract base for scripted schema objects: subclasses supply GetScript and call
    /// DirtyChangedFire to raise DirtyChanged, while FilterMatched is a plain flag that starts
    /// true.
    /// </summary>
    public abstract class SQLObject
    {
        public delegate void DirtyChangeEventHandler(bool dirty);

        private bool filterMatched = true;
        public abstract string GetScript();

        public SQLObject(object schema)
        {

        }

        public event DirtyChangeEventHandler DirtyChanged;

        public bool FilterMatched
        {
            get
            {
                return filterMatched;
            }
            set
            {
                 filterMatched = value;
            }
        }

        /// <summary>
        /// Raises DirtyChanged with the given flag, and does nothing when no handler is subscribed.
        /// </summary>
        protected void DirtyChangedFire(bool dirty)
        {
            if (DirtyChanged != null)
            {
                DirtyChanged(dirty);
            }
        }
    }
}
