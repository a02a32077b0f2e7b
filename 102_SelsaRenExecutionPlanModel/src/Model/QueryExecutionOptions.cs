using System;
using System.Reflection;
using System.Xml.Serialization;
using SelsaRen.ExecutionPlanModel.ViewModel;

namespace SelsaRen.ExecutionPlanModel.Model
{
    /// <summary>
    /// Options related to query execution
    /// </summary>
    [Serializable()]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [XmlRoot(ElementName = "QueryExecutionOptions", IsNullable = false)]
    public class QueryExecutionOptions : ViewModelBase
    {
        /// <summary>
        /// If an element is missing from the file, XmlSerializer leaves these initial values in
        /// place. QueryTraceOn starts false and WarnActualPlan starts true.
        /// </summary>
        private bool m_queryTraceOn;
        private bool m_warnActualPlan = true;

        /// <summary>
        /// Indicates whether the changes of this object should 
        /// trigger ApplicationOptions.Changed event or not
        /// </summary>
        [XmlIgnore()]
        public bool RaiseOptionsChanged { get; private set; } = true;

        /// <summary>
        /// If set to true, the query trace will turn on temporary when estimated plan is requested
        /// </summary>
        public bool QueryTraceOn
        {
            get { return m_queryTraceOn; }
            set
            {
                m_queryTraceOn = value;
                this.OnPropertyChanged("QueryTraceOn");
            }
        }

        /// <summary>
        /// Whether WarnActualPlan should be shown to user
        /// </summary>
        public bool WarnActualPlan
        {
            get { return m_warnActualPlan; }
            set
            {
                // No property-changed notification is raised here, unlike QueryTraceOn. Views
                // bound to this see a new value only when they read it again.
                m_warnActualPlan = value;
            }
        }

        /// <summary>
        /// Diables ApplicationOptions.Changed event raise for this object
        /// </summary>
        public void DisableOptionsChanged()
        {
            // RaiseOptionsChanged is XmlIgnore and has a private setter, so it is never stored and
            // every loaded object starts with it true.
            RaiseOptionsChanged = false;
        }

        /// <summary>
        /// Enables ApplicationOptions.Changed event raise for this object
        /// </summary>
        public void EnableOptionsChanged()
        {
            RaiseOptionsChanged = true;
        }
    }
}
