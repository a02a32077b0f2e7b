/*
 * Base for the tree of monitored sources, where each node knows its parent and inherits connection
 * settings and availability from it. Subclasses set Type and implement CheckAvailable, which
 * updates IsAvailable; IsAvailableWithParent combines that flag up the chain. Setting Parent calls
 * the ReinitializeParent hook so subclasses can rebuild state that depends on it.
 */
using System;
using SelsaRen.Monitor.Core.Sql;

namespace SelsaRen.Monitor.Core.Sources
{
    public abstract class SourceBase
    {
        public SourceBase m_parent;

        /// <summary>
        /// New sources start available and following their parent; Enabled keeps its default false
        /// until set.
        /// </summary>
        public SourceBase(Guid id)
        {
            Id = id;
            IsAvailable = true;
            IgnoreParent = false;
        }

        /// <summary>
        /// Walks up to the nearest ancestor that overrides this, and returns null at the root.
        /// </summary>
        public virtual LoginInfo ConnectionParams
        {
            get
            {
                if (Parent != null)
                    return Parent.ConnectionParams;
                return null;
            }
        }
        public virtual bool Enabled { get; set; }

        public virtual Guid Id { get; set; }

        public bool IsAvailable { get; protected set; }

        public bool IgnoreParent { get; protected set; }

        /// <summary>
        /// Recursive: an unavailable ancestor makes this false, but a node with IgnoreParent set
        /// stops the walk and decides by its own flag. Example: a database under a server that
        /// ignores an unavailable machine follows only the server.
        /// </summary>
        public bool IsAvailableWithParent
        {
            get
            {
                if (Parent != null && !IgnoreParent && !Parent.IsAvailableWithParent)
                    return false;
                return IsAvailable;
            }
        }

        public virtual string Name { get; set; }

        /// <summary>
        /// Adds only the direct parent's name, separated by a backslash.
        /// </summary>
        public virtual string NameWithParent
        {
            get
            {
                string parentName = string.Empty;
                if (Parent != null && Parent.Name != null)
                {
                    parentName = string.Format("{0}\\", Parent.Name);
                }
                return string.Format("{0}{1}", parentName, Name);
            }
        }

        public virtual object Params
        {
            get
            {
                return null;
            }
        }

        public virtual SourceBase Parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                m_parent = value;
                ReinitializeParent();
            }
        }

        /// <summary>
        /// Returns this node when it is a T, otherwise the nearest ancestor that is one, or null
        /// when none is.
        /// </summary>
        public T ParentOfType<T>() where T : SourceBase
        {
            if (this is T)
                return this as T;
            if (Parent == null)
                return null;
            return Parent.ParentOfType<T>();
        }

        public Guid ParentId { get; set; }

        public abstract bool CheckAvailable();

        public virtual SourceType Type { get; protected set; }

        //used for sorting when performing checks. Lower number is performed first, higher number is performed after
        public int SourcePriority
        {
            get
            {
                switch (Type)
                {
                    //group goes first
                    case SourceType.Group:
                        return 0;
                    case SourceType.Machine:
                        return 2;
                    case SourceType.Server:
                    case SourceType.Device:
                        return 1;
                    default:
                        return 0;
                }
            }
        }
        /// <summary>
        /// Checks only this node and its direct parent, not higher ancestors.
        /// </summary>
        public bool EnabledWithParent()
        {
            if (Enabled && Parent != null)
                return Parent.Enabled;
            return Enabled;
        }
        protected virtual void ReinitializeParent()
        {
        }
    }
}
