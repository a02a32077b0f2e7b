/*
 * Keeps one process-wide registry of source control descriptors, keyed by unique name.
 */
using System.Collections.ObjectModel;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Class that maintains a collection of source control descriptors 
    /// that are regsitered.
    /// </summary>
    public class SourceControlImplementorDescriptorsCollection : KeyedCollection<string, SourceControlImplementorDescriptor>
    {
        #region Static methods and members

        private static SourceControlImplementorDescriptorsCollection s_instance = null;
        /// <summary>
        /// Builds the registry on the first call; later calls return the same object.
        /// </summary>
        public static SourceControlImplementorDescriptorsCollection Instance()
        {
            if (s_instance == null)
                s_instance = new SourceControlImplementorDescriptorsCollection();

            return s_instance;
        }

        #endregion

        protected override string GetKeyForItem(SourceControlImplementorDescriptor item)
        {
            // Adding a second descriptor with an existing unique name makes KeyedCollection throw,
            // which is why Register checks Contains first.
            return item.UniqueName;
        }
    }
}
