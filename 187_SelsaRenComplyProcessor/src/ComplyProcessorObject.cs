using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared;

namespace SelsaRen.Comply.Processor
{
    /// <summary>
    /// Base for objects owned by a ComplyProcessor; instance data and id are read through the
    /// parent on each access.
    /// </summary>
    internal abstract class ComplyProcessorObject
    {
        private ComplyProcessor m_parent;

        protected ComplyProcessorObject(ComplyProcessor parent)
        {
            CodeContract.ArgumentNotNull(parent, "parent");

            m_parent = parent;
        }

        internal ComplyProcessor Parent 
        { 
            get { return m_parent; } 
        }

        /// <summary>
        /// Contains all information related to Comply instance.
        /// </summary>
        internal InstanceData InstanceData 
        { 
            get { return Parent.ComplyInstanceData; } 
        }

        /// <summary>
        /// Gets the information about SQL Server instance that Comply audits.
        /// </summary>
        internal InstanceId InstanceId
        {
            get { return InstanceData.Instance; }
        }

        /// <summary>
        /// Stops Comply processor instance.
        /// </summary>
        protected void StopProcessor()
        {
            m_parent.Stop();
        }
    }
}
