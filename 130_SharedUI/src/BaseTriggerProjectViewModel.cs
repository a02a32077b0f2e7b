/*
 * Holds the TriggerProject passed at construction and exposes it read-only through Project; the
 * private field is set only in the constructor, so the reference never changes afterwards.
 */
using SelsaRen.Trigger.Core;
using SelsaRen.Common.Documenter.Classes;

namespace SharedUI
{
    public class BaseTriggerProjectViewModel : PropertyChangedBase
    {
        #region Fields

        private TriggerProject m_project;

        #endregion Fields

        #region Constructors

        public BaseTriggerProjectViewModel(TriggerProject project)
        {
            m_project = project;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Get the Trigger project
        /// </summary>
        public TriggerProject Project
        {
            get { return m_project; }
        }

        #endregion Properties
    }
}
