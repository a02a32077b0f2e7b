using System;
using System.Reflection;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Describes a property difference
    /// </summary>
    /// <typeparam name="T">The objects hosting the property</typeparam>
    /// <typeparam name="PropertyType">The property type</typeparam>
    public class PropertyDifference<T, PropertyType> : Difference
    {
        /// <summary>
        /// The property getter
        /// </summary>
        private Func<T, PropertyType> m_getter;

        /// <summary>
        /// The master value holder
        /// </summary>
        private T m_master;

        /// <summary>
        /// The target value holder
        /// </summary>
        private T m_target;

        /// <summary>
        /// Creates a new member of this class
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="master">The master value</param>
        /// <param name="target">The target value</param>
        public PropertyDifference(string name, T master, T target)
        {
            this.Name = name;
            m_master = master;
            m_target = target;

            // The getter is resolved on the runtime type of whichever side exists, so with both
            // sides null this throws NullReferenceException.
            T getterOwner = master == null ? target : master;
            MethodInfo mi = getterOwner.GetType().GetProperty(name).GetGetMethod();
            // CreateDelegate succeeds only when the property's declaring type matches T and its
            // type matches PropertyType; otherwise it throws ArgumentException.
            m_getter = (Func<T, PropertyType>)Delegate.CreateDelegate(typeof(Func<T, PropertyType>), mi);
        }

        /// <summary>
        /// Creates a new member of this class
        /// </summary>
        /// <param name="name">Name of the property</param>
        /// <param name="master">The master value</param>
        /// <param name="target">The target value</param>
        /// <param name="getter">The getter function</param>
        public PropertyDifference(string name, T master, T target, Func<T, PropertyType> getter)
        {
            this.Name = name;
            m_master = master;
            m_target = target;
            m_getter = getter;
        }

        /// <summary>
        /// Gets the value of the master property
        /// </summary>
        public PropertyType MasterValue 
        {
            get 
            {
                // A missing side yields default(PropertyType), so a value-type property of a
                // missing object reads as 0 or false, not null.
                if (m_master == null)
                {
                    return default(PropertyType);
                }
                // Evaluated on every read, so the value shown is the object's current value, not a
                // snapshot.
                return m_getter(m_master);
            } 
        }

        /// <summary>
        /// The value in the master object
        /// </summary>
        public override object MasterValueObject
        {
            get
            {
                return this.MasterValue;
            }
        }

        /// <summary>
        /// Gets the value of the target property
        /// </summary>
        public PropertyType TargetValue
        {
            get
            {
                if (m_target == null)
                {
                    return default(PropertyType);
                }
                return m_getter(m_target);
            }
        }

        /// <summary>
        /// The value in the target object
        /// </summary>
        public override object TargetValueObject
        {
            get
            {
                return this.TargetValue;
            }
        }
    }
}
