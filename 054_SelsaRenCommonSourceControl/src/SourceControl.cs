/*
 * Looks up a source control implementor by unique name in the shared descriptor registry, then
 * keeps the chosen descriptor and the implementor it produced. Implementor and
 * ImplementorDescriptor stay null until SelectImplementor has succeeded.
 */
using System;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Properties;

namespace SelsaRen.Common.SourceControl
{
    public class SourceControl
    {
        #region Instance variables

        private ISourceControlImplementor m_implementor;
        public void SelectImplementor(string uniqueName)
        {
            var implementors = SourceControlImplementorDescriptorsCollection.Instance();
            // An unknown name only writes a trace and returns, so any earlier selection stays
            // unchanged.
            if (!implementors.Contains(uniqueName))
            {
                Logger.Trace(String.Format(Resources.LOGGERIMPLEMENTORNOTFOUND, uniqueName));
                return;
            }

            m_implementorDescriptor = implementors[uniqueName];
            // Replaces the previously held implementor with whatever the descriptor returns now.
            m_implementor = m_implementorDescriptor.ImplementorInstance();
        }

        public ISourceControlImplementor Implementor
        {
            get { return m_implementor; }
        }

        private SourceControlImplementorDescriptor m_implementorDescriptor;
        public SourceControlImplementorDescriptor ImplementorDescriptor
        {
            get { return m_implementorDescriptor; }
        }
        #endregion
    }
}
