/*
 * Base for a tree of named nodes: server, database, test class and test. Each node keeps a Parent
 * link upward and a list of children downward. Subclasses supply the node type, the factory that
 * Rename uses to build a copy, and the equality rules; ObjectsEqual lets them compare parents that
 * may be null. The connection string is not stored on each node but found by walking Parent links
 * up to a type that overrides it. Setting State always clears HasOldResult.
 */
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Properties;
using System;
using System.Collections.Generic;

namespace SelsaRen.UnitTest.Objects
{
    public abstract class BaseObject : IObject
    {
        #region external data members
        
        public abstract ObjectType ObjectType { get; }
        protected abstract BaseObject CreateInstance(string newName);
        public virtual bool NameCanBeEmpty { get { return false; } }
        public IObject Parent { get; protected set; }
        /// <summary>
        /// Both directions copy: the getter hands out a new array and the setter refills the list
        /// from the given elements, so callers can't alter m_childs through either. Assigning null
        /// leaves the list empty.
        /// </summary>
        public IObject[] Childs
        {
            get
            {
                return m_childs.ToArray();
            }
            protected set
            {
                m_childs.Clear();
                if (value == null)
                {
                    return;
                }

                m_childs.AddRange(value);
            }
        }
        
        public virtual State State
        {
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;
                HasOldResult = false;
            }
        }

        /// <summary>
        /// Walks up the Parent chain until a type overrides this property; a node with no parent
        /// yields an empty string.
        /// </summary>
        public virtual string ConnectionString
        {
            get
            {
                if (Parent == null)
                {
                    return String.Empty;
                }

                return Parent.ConnectionString;
            }
        }

        public bool HasOldResult { get; set; }
        public string Name { get; private set; }

        #endregion

        #region internal data members

        private readonly List<IObject> m_childs = new List<IObject>();
        private State m_state;


        #endregion

        #region constructors and destructors

        protected BaseObject(IObject parent, string name)
        {
            // NameCanBeEmpty is virtual and is read here before any subclass constructor body
            // runs, so an override must not depend on state set in such a body.
            if (!NameCanBeEmpty && string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name", Resources.Object_name_can_not_be_null_or_empty);
            }

            Name = name;
            Parent = parent;
            // Goes through the virtual setter, so an overriding State stores Unknown in its own
            // field, and HasOldResult starts false.
            State = State.Unknown;
        }

        #endregion

        #region external functions

        /// <summary>
        /// Builds a new node with the given name via CreateInstance, then copies Parent, the child
        /// list and State onto it; the original node is left unchanged. The State copy passes
        /// through the setter, so the new node's HasOldResult is false.
        /// </summary>
        public IObject Rename(string newName)
        {
            var newObject = CreateInstance(newName);
            //use clone attributes
            newObject.Parent = Parent;
            newObject.Childs= Childs;
            newObject.State= State;
            return newObject;
        }

        protected void AddChild(IObject obj)
        {
            m_childs.Add(obj);
        }
        protected bool RemoveChild(IObject obj)
        {
            return m_childs.Remove(obj);
        }

        #endregion

        #region Static helper to objects manipulation

        /// <summary>
        /// Starts at the descendant's parent, so a node is never its own ancestor; the comparison
        /// uses Equals, so an equal but distinct node also counts.
        /// </summary>
        public static bool IsNodeAncestor(IObject nodeToCheck, IObject descendantNode)
        {
            for (IObject parent = descendantNode.Parent; parent != null; parent = parent.Parent)
            {
                if (parent.Equals(nodeToCheck))
                {
                    return true;
                }
            }

            return false;
        }

        public static IObject FindRoot(IObject obj)
        {
            if (obj.Parent == null)
            {
                return obj;
            }

            return FindRoot(obj.Parent);
        }

        #endregion

        /// <summary>
        /// Two nulls are equal and a single null is unequal; otherwise the first object's Equals
        /// decides.
        /// </summary>
        protected static bool ObjectsEqual(IObject obj1, IObject obj2)
        {
            if(obj1 == null || obj2 == null)
            {
                return (obj1 == obj2);
            }
            return obj1.Equals(obj2);
        }
    }
}
