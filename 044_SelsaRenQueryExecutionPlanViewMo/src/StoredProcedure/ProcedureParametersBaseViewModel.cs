namespace SelsaRen.QueryExecutionPlan.ViewModel.StoredProcedure
{
    /// <summary>
    /// Shared bindable fields for a procedure line entry. Each setter raises a notification even
    /// when the value is unchanged. The string names must match the property names, or bound views
    /// stop updating.
    /// </summary>
    public class ProcedureParametersBaseViewModel : ViewModelBase
    {
        private int m_lineNumber;

        /// <summary>
        /// Gets or sets the line number.
        /// </summary>
        /// <value>
        /// The line number.
        /// </value>
        public int LineNumber
        {
            get { return m_lineNumber; }
            set
            {
                m_lineNumber = value;
                RaisePropertyChanged("LineNumber");
            }
        }

        private string m_objectName;

        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>
        /// The name of the object.
        /// </value>
        public string ObjectName
        {
            get { return m_objectName; }
            set
            {
                m_objectName = value;
                RaisePropertyChanged("ObjectName");
            }
        }

        private string m_parameterName;

        /// <summary>
        /// Gets or sets the name of the parameter.
        /// </summary>
        /// <value>
        /// The name of the parameter.
        /// </value>
        public string ParameterName
        {
            get { return m_parameterName; }
            set
            {
                m_parameterName = value;
                RaisePropertyChanged("ParameterName");
            }
        }

        private string m_schemaName;

        /// <summary>
        /// Gets or sets the name of the schema.
        /// </summary>
        /// <value>
        /// The name of the schema.
        /// </value>
        public string SchemaName
        {
            get { return m_schemaName; }
            set
            {
                m_schemaName = value;
                RaisePropertyChanged("SchemaName");
            }
        }

        private string m_text;

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                RaisePropertyChanged("Text");
            }
        }

    }
}
