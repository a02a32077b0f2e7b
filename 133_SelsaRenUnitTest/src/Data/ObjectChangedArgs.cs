using SelsaRen.UnitTest.Interfaces;
using System;

namespace SelsaRen.UnitTest.Data
{
    /// <summary>
    /// Event args. Contain object changed.
    /// </summary>
    public class ObjectChangedArgs : EventArgs
    {
        /// <summary>
        /// Current object.
        /// </summary>
        public IObject Object { get; private set; }

        /// <summary>
        /// Create events arguments according object
        /// </summary>
        /// <param name="obj">Object, need to pass to the event consumer</param>
        public ObjectChangedArgs(IObject obj)
        {
            // Holds the node as given; it may be null.
            Object = obj;
        }
    }
}
